/*
 * Translates between the two names stored on each line of the shared-project config file, written
 * as first|second. The file is read once, lazily, into a static list that both lookups scan.
 * Matching ignores case, and when no line matches, the input is returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using EvdaRen.SystemBase;

namespace EvdaRen.DataExchange
{
    class PrjAliasNameHelper
    {
        
        /// <summary>
        /// Holds the cached lines once filled. They are never reloaded, so later edits to the file
        /// are not seen while the process runs.
        /// </summary>
        static List<string> configLines = null;

        /// <summary>
        /// 配置文件行
        /// </summary>
        static List<string> ConfigLines 
        {
            get
            {
                if (configLines == null)
                {
                    configLines = new List<string>();
                    string confPath = AppSettingXml.ShareProjPath;
                    // A missing file leaves an empty list, so both lookups then just return their
                    // input.
                    if (File.Exists(confPath))
                        configLines = File.ReadAllLines(confPath).ToList<string>();
                }

                return configLines;
            }
        }

        /// <summary>
        /// 根据英文名称取得别名
        /// </summary>
        /// <param name="engName"></param>
        /// <returns></returns>
        public static string AliasNameByEng(string engName)
        {
            string alias = "";

            foreach (string lineStr in ConfigLines)
            {
                string engNamec = "";
                string aliasNamec = "";

                try
                {
                    // A line without a '|' throws on index 1 and is skipped, and text after a
                    // second '|' is ignored. For example, proj1|Alias gives first proj1 and second
                    // Alias.
                    engNamec = lineStr.Split(new char[] { '|' })[0];
                    aliasNamec = lineStr.Split(new char[] { '|' })[1];
                }
                catch { continue; }
                
                // Only the config side is trimmed. engName is compared as given, so leading or
                // trailing spaces in it prevent a match.
                if(engName.ToUpper() == engNamec.Trim().ToUpper())
                {
                    alias = aliasNamec;
                    break;
                }
            }

            // A matching line whose second part is empty also falls back to engName, the same as
            // no match.
            return alias == "" ? engName : alias;
        }

        /// <summary>
        /// 根据中文名称取得别名
        /// </summary>
        /// <param name="chnName"></param>
        /// <returns></returns>
        public static string AliasNameByChn(string chnName)
        {
            string alias = "";

            foreach (string lineStr in ConfigLines)
            {
                string engNamec = "";
                string aliasNamec = "";

                try
                {
                    engNamec = lineStr.Split(new char[] { '|' })[0];
                    aliasNamec = lineStr.Split(new char[] { '|' })[1];
                }
                catch { continue; }

                // This is the reverse lookup: it matches the second field and returns the first
                // field untrimmed.
                if (chnName.ToUpper() == aliasNamec.Trim().ToUpper())
                {
                    alias = engNamec;
                    break;
                }
            }

            return alias == "" ? chnName : alias;
        }
    }
}
