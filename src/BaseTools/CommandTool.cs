/*
 * Queues command text on a document through SendStringToExecute, with the document activated and
 * no echo. The text runs only after the current command returns, and the array overload queues its
 * strings in the order given.
 */
using Autodesk.AutoCAD.ApplicationServices;

namespace BaseTools
{
    /// <summary>
    /// 向命令行发送命令
    /// </summary>
    public class CommandTool
    {
        /// <summary>
        /// 按原样发送命令文字，结尾的空格或换行由调用者给出
        /// </summary>
        public static void SendCommand(Document doc, string command)
        {
            doc.SendStringToExecute(command, true, false, false);
        }

        /// <summary>
        /// 依次发送多段命令文字
        /// </summary>
        public static void SendCommand(Document doc, string[] commands)
        {
            foreach (string command in commands)
            {
                SendCommand(doc, command);
            }
        }
    }
}
