/*
 * Runs the Windows net use command as a hidden child process, either to open a connection to a
 * remote host's share root (Connect) or to remove it (DisConnect). Both methods build the argument
 * string and redirect the standard streams. They then close input, poll until the process exits,
 * treat any text on standard error as failure, and pass that text to ErrorLog. The process is
 * closed and disposed in finally, and the caller only sees the bool result.
 */
using System;
using System.Diagnostics;

namespace EvdaRen.DataExchange
{
    public class FileServerConn
    {
        /// <summary>
        /// 断开net use连接
        /// </summary>
        public static bool DisConnect(string remoteHost)
        {
            #region 1、启动线程执行net use命令
            bool flag = true;  //用于判断是否执行成功
            Process p = new Process();
            p.StartInfo.FileName = "net.exe";
            // For remoteHost host1 this gives use \\host1 /delete. The doubled backslashes in the
            // literal become the two leading backslashes of a UNC name.
            p.StartInfo.Arguments = "use \\\\" + remoteHost + " /delete";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;


            try
            {
                //启动线程
                p.Start();

                // Standard input is closed right away, so a prompt from net.exe reads end of input
                // instead of waiting on the redirected stream.
                p.StandardInput.Close();

                // Waits in one-second steps until net.exe exits. There is no overall limit, so the
                // caller blocks for as long as the command runs.
                while (!p.HasExited)
                {
                    p.WaitForExit(1000);
                }

                string output = p.StandardError.ReadToEnd();

                // Success is judged only by standard error being empty. The exit code and standard
                // output are not looked at.
                if (output != "")
                {

                    flag = false;
                    ErrorLog.Message = "释放服务器的远程连接发生错误！错误详情：" + output;
                    ErrorLog.WriteMessageToLog();
                }

                p.StandardError.Close();
            }
            catch (Exception e)
            {
                // Exceptions from starting or reading the process are logged with the same prefix
                // as command errors and also give false.
                ErrorLog.Message = "释放服务器的远程连接发生错误！错误详情：" + e.Message;
                ErrorLog.WriteMessageToLog();
                flag = false;

            }
            finally
            {
                p.Close();
                p.Dispose();
            }
            return flag;
            #endregion
        }

        /// <summary>
        /// 连接服务器
        /// </summary>
        /// <param name="remoteHost">服务器ip</param>
        /// <param name="userName">访问服务器的用户名</param>
        /// <param name="passWord">服务器密码</param>
        /// <returns>是否成功连接服务器</returns>
        public static bool Connect(string remoteHost, string userName, string passWord)
        {
            bool flag = true;  //用于判断是否执行成功
            Process p = new Process();
            p.StartInfo.FileName = "net.exe";
            // The argument order is host, password, then /user:name, for example use \\host1 pw
            // /user:admin. Values are inserted unquoted, so a value containing spaces splits into
            // separate arguments.
            p.StartInfo.Arguments = "use \\\\" + remoteHost + " " + passWord + " /user:" + userName;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;


            try
            {
                //启动线程
                p.Start();

                p.StandardInput.Close();

                while (!p.HasExited)
                {
                    p.WaitForExit(1000);
                }

                string output = p.StandardError.ReadToEnd();

                if (output != "")
                {

                    flag = false;
                    ErrorLog.Message = "连接远程服务器发生错误！错误详情：" + output;
                    ErrorLog.WriteMessageToLog();
                }

                p.StandardError.Close();
            }
            catch (Exception e)
            {
                ErrorLog.Message = "连接远程服务器发生错误！错误详情：" + e.Message;
                ErrorLog.WriteMessageToLog();
                flag = false;
            }
            finally
            {
                p.Close();
                p.Dispose();
            }
            return flag;
        }
    }
}
