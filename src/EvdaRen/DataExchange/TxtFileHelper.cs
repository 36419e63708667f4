/*
 * Wraps one text file path for appending lines and reading all lines back. The path can be changed
 * between calls through TxtFilePath.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;


namespace EvdaRen.DataExchange
{
    public class TxtFileHelper
    {
        private string txtFilePath;

        public string TxtFilePath
        {
            get { return txtFilePath; }
            set { txtFilePath = value; }
        }

        public TxtFileHelper(string txtPath)
        {
            this.txtFilePath = txtPath;
        }

        public  void WriteTXT(string text)
        {
            FileStream fs;
            StreamWriter sw;
            // An existing file is appended to. Otherwise FileMode.CreateNew creates the file, and
            // it throws if the file appears between the existence check and the create.
            if (File.Exists(txtFilePath))
            {
                sw = File.AppendText(txtFilePath);
                sw.WriteLine(text);
                sw.Flush();
                sw.Close();
            }
            else
            {
                // The written line ends with the platform newline in both branches, so each call
                // adds exactly one line.
                fs = new FileStream(txtFilePath, FileMode.CreateNew);
                sw = new StreamWriter(fs);
                sw.WriteLine(text);
                sw.Close();
                fs.Close();
            }
        }

        /// <summary>
        /// 按行读取文本文件
        /// </summary>
        /// <returns>文本行数据</returns>
        public  List<string> ReadTXT()
        {
            // A missing file returns null rather than an empty list, so callers must check before
            // iterating. An existing empty file gives an empty list.
            List<String> ls = new List<String>();
            //读取文件
            if (File.Exists(txtFilePath))
            {
                StreamReader SR = new StreamReader(txtFilePath);
                while (!SR.EndOfStream)
                {
                    ls.Add(SR.ReadLine());

                }
                SR.Close();
                return ls;
            }
            return null;
        }
    }
}
