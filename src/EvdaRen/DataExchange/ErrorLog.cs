/*
 * Keeps one shared log path and message in static fields and uses them to append to, read or
 * shrink that file. Callers set FilePath and Message first. WriteMessageToLog then appends one
 * framed entry stamped with the current time. ReadErrorLog returns the whole text, and
 * ClearErrorLog empties the file only once it has grown past a size limit.
 */
using System;
using System.IO;

namespace EvdaRen.DataExchange
{
    public static class ErrorLog
    {
        //Property to set File Path   
        private static string strFilePath = "";

        public static string FilePath
        {
            get { return strFilePath; }

            set { strFilePath = value; }
        }

        //Property to set Log Message   
        private static string strMessage;

        public static string Message
        {
            get { return strMessage; }

            set { strMessage = value; }
        }

        //Method to Write Error Log   
        public static Boolean WriteMessageToLog()
        {
            FileStream objFilestream;
            StreamWriter objStreamWriter;
            if (!File.Exists(strFilePath))
            {
                FileStream fs = new FileStream(strFilePath, FileMode.Create);
                fs.Close();
            }
            // Append starts writing at the end of the file, so each call adds an entry after the
            // earlier ones and overwrites nothing.
            objFilestream = new FileStream(strFilePath, FileMode.Append);
            objStreamWriter = new StreamWriter(objFilestream);
            objStreamWriter.WriteLine("==================================================================================================");
            objStreamWriter.WriteLine("错误信息：" + strMessage);
            objStreamWriter.WriteLine("时间：" + DateTime.Now);
            objStreamWriter.WriteLine("==================================================================================================");
            // Closing the writer before the stream flushes its buffered text into the file; the
            // true result only means no exception escaped.
            objStreamWriter.Close();
            objFilestream.Close();
            return true;
        }


        //Method to Read Error Logs   
        public static string ReadErrorLog()
        {
            if (!File.Exists(strFilePath))
            {
                // A missing file gives an empty string rather than an exception.
                return "";
            }
            FileStream objFilestream = new FileStream(strFilePath, FileMode.Open);
            StreamReader objStreamReader = new StreamReader(objFilestream);
            string content = objStreamReader.ReadToEnd();
            objStreamReader.Close();
            objFilestream.Close();
            return content;
        }

        public static bool ClearErrorLog()
        {
            if (!File.Exists(strFilePath))
            {
                // false means no file existed at the path, so nothing was checked.
                return false;
            }
            FileStream objFilestream = new FileStream(strFilePath, FileMode.OpenOrCreate);
            // Only a file longer than 1110000 bytes is emptied, by reopening it with
            // FileMode.Create; smaller files stay intact and the method still returns true.
            if (objFilestream.Length >1110000)
            {
                objFilestream.Close();
                objFilestream = new FileStream(strFilePath, FileMode.Create);
            }
            objFilestream.Close();
            return true;
        }
    }
}
