/*
 * Copies a file into a destination folder by running xcopy.exe as a hidden process. Success is
 * reported from the process exit code.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace EvdaRen.DataExchange
{
    public class XCopyHelper
    {
        /// <summary>
        /// DOS命令批量拷贝
        /// </summary>
        /// <param name="Local_file">资料来源路径</param>
        /// <param name="Copy_file">资料目的地路径</param>
        public bool XCopy(string Local_file, string Copy_file)
        {

            // The destination folder is created before the source is checked, so it exists even
            // when false is returned for a missing source.
            if (!Directory.Exists(Copy_file))
            {
                Directory.CreateDirectory(Copy_file);
            }
            if (!File.Exists(Local_file))
            {
                return false;
            }
            else
            {
                StringBuilder sDosCmd = new StringBuilder();
                sDosCmd.Append("\"");
                sDosCmd.Append(Local_file);
                sDosCmd.Append("\" \"");
                sDosCmd.Append(Copy_file);
                // For C:\a.txt and D:\out this builds "C:\a.txt" "D:\out" /O /X /E /H /k. Both
                // paths are quoted so spaces in them survive. The switches copy ownership, ACL and
                // audit data, subfolders including empty ones, hidden and system files, and keep
                // attributes.
                sDosCmd.Append("\" /O /X /E /H /k ");

                Process p = new Process();
                p.StartInfo.FileName = "xcopy.exe";
                p.StartInfo.Arguments = sDosCmd.ToString();
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardInput = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.CreateNoWindow = true;
                p.Start();
                p.StandardInput.Close();
                // Blocks until xcopy closes its output. Only exit code 0 means the file was copied.
                string strRst = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                bool copied = p.ExitCode == 0;
                p.Dispose();
                // The captured xcopy output only goes to the console and has no effect on the
                // returned value.
                Console.WriteLine(strRst);
                return copied;
            }
        }
    }
}
