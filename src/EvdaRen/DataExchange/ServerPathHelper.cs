/*
 * Builds the list of shared projects from the config file of name|path lines. It keeps only
 * projects whose folder can be listed and that contain a subfolder named XREF in any letter case.
 * Each line becomes a GTProjectInfo holding the display name, the full path, the last path segment
 * and the parent folder. An error on one line skips that line. Any other error is logged and
 * returns whatever was gathered, so the result is never null. The private helpers below test for a
 * character range and sort folders by creation time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using EvdaRen.Model;
using EvdaRen.SystemBase;
using System.Text.RegularExpressions;

namespace EvdaRen.DataExchange
{
    class ServerPathHelper
    {
        /// <summary>
        /// 获取共享工程文件夹
        /// </summary>
        public static  List<GTProjectInfo> GetServerProjectPath()
        {
            List<GTProjectInfo> projList = new List<GTProjectInfo>();

            try
            {
                string confPath = AppSettingXml.ShareProjPath;
                // A missing config file yields an empty list rather than an error.
                if (!File.Exists(confPath))
                    return projList;

                List<string> lines = File.ReadAllLines(confPath).ToList<string>();

                foreach (string lineStr in lines)
                {
                    GTProjectInfo projInfoTemp = new GTProjectInfo();

                    try
                    {
                        // For example, Proj A|\\host1\share\projA gives PrjName Proj A, PrjEngName
                        // projA and PrjFolder \\host1\share. A line with no '|', or a path with no
                        // parent, throws and is skipped.
                        projInfoTemp.PrjName = lineStr.Split(new char[] { '|' })[0];
                        projInfoTemp.PrjPath = lineStr.Split(new char[] { '|' })[1];
                        projInfoTemp.PrjEngName = Path.GetFileName(projInfoTemp.PrjPath);
                        projInfoTemp.PrjFolder = Directory.GetParent(projInfoTemp.PrjPath).FullName;
                    }
                    catch { continue; }

                    projList.Add(projInfoTemp);
                }

                //过滤是否有访问权限的项目
                projList = projList.Where(s => IsAuthority(s.PrjPath)).ToList();

                //过滤是否含有xref文件夹的项目
                projList = projList.Where(s => IsContainXref(s.PrjPath)).ToList();

                // Both filters touch the file system, so building the list costs one or two
                // directory listings per project.
                return projList;
            }
            catch (Exception ex)
            {
                ErrorLog.Message = "获取共享文件夹中文文件列表发生错误！\n错误信息:" + ex.ToString();
                ErrorLog.WriteMessageToLog();
                return projList;
            }
        }

        /// <summary>
        /// 是否包含xref文件夹
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static bool IsContainXref(string path)
        {
            try
            {
                //获取指定路径下面的所有子文件夹

                string[] subPath = Directory.GetDirectories(path);

                foreach (string p in subPath)
                {
                    // Only the folder's name is compared after upper-casing, so xref, Xref and
                    // XREF all qualify. An error while listing subfolders gives false.
                    if(new DirectoryInfo(p).Name.ToUpper() == "XREF")
                    {
                        string[] files = Directory.GetFiles(p);
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// 判断是否含有中文
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private static bool ContainChinese(string input)
        {
            // True when any character of input falls within the character range in the pattern. A
            // null input makes Regex.IsMatch throw.
            string pattern = "[一-龻]";
            return Regex.IsMatch(input, pattern);
        }
        /// <summary>
        /// 是否有访问权限
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>

        public static bool IsAuthority(string path)
        {
            try
            {
                // Access is probed by listing the folder's files. Any exception, including a
                // missing folder or denied access, counts as no access.
                string[] fileNames = Directory.GetFiles(path);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 根据文件夹的创建时间先后对文件夹进行排序
        /// </summary>
        /// <param name="dirs"></param>
        private static void SortAsFolderCreationTime(ref DirectoryInfo[] dirs)
        {
            // Sorts in place, oldest first. Array.Sort reorders the same array, so the caller sees
            // the new order through its own reference.
            Array.Sort(dirs, (x, y) => x.CreationTime.CompareTo(y.CreationTime));
        }

        private static void SortAsFolderCreationTimeDesc(ref DirectoryInfo[] dirs)
        {
            // Uses the same comparison with the arguments swapped, which puts the newest folder
            // first.
            Array.Sort(dirs, (x, y) => y.CreationTime.CompareTo(x.CreationTime));
        }

    }
    
}
