/*
 * Provides two network checks: an ICMP ping reduced to a bool, and a clock read from the Date
 * header of a web server's HTTP response. Both catch all exceptions, so callers never see network
 * errors. The ping reports false and the time lookup falls back to the local clock.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;


namespace EvdaRen.DataExchange
{
    public class NetWorkHelper
    {
        /// <summary>
        /// 使用Ping程序集提供的功能测试域名或ip
        /// </summary>
        /// <param name="strIpOrDName">ip或者域名地址</param>
        /// <returns>true成功；false失败</returns>
        public static bool PingIpOrDomainName(string strIpOrDName)
        {
            try
            {
                Ping objPingSender = new Ping();
                PingOptions objPinOptions = new PingOptions();
                objPinOptions.DontFragment = true;
                string data = "";
                byte[] buffer = Encoding.UTF8.GetBytes(data);
                // The timeout is in milliseconds. The ping carries an empty payload with
                // DontFragment set.
                int intTimeout = 120;
                PingReply objPinReply = objPingSender.Send(strIpOrDName, intTimeout, buffer, objPinOptions);
                // Only the Success status counts. Timeouts, unreachable hosts, and any exception
                // (such as a name that can't be resolved) all give false.
                string strInfo = objPinReply.Status.ToString();
                if (strInfo == "Success") return true;
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 获取网络时间
        /// </summary>
        /// <returns></returns>
        public static DateTime GetNetDateTime()
        {
            string webUrl = "https://www.baidu.com/";// 网站地址

            WebRequest wr = null;
            WebResponse ws = null;
            WebHeaderCollection webHeaderCollection = null;
            try
            {
                wr = WebRequest.Create(webUrl);
                // If the request fails within 3000 ms, the response has no Date header, or the
                // header can't be parsed, DateTime.Now is returned. The result therefore can't
                // tell network time from local time.
                wr.Timeout = 3000;
                wr.Credentials = CredentialCache.DefaultCredentials;
                ws = wr.GetResponse();
                webHeaderCollection = ws.Headers;
                foreach (string s in webHeaderCollection.AllKeys)
                {
                    if (s == "Date")
                    {
                        string strDate = webHeaderCollection[s];
                        // The header value is parsed with Convert.ToDateTime under the current
                        // culture. A parse failure goes to the catch and yields DateTime.Now.
                        return Convert.ToDateTime(strDate);
                    }
                }

                return DateTime.Now;

            }
            catch (Exception)
            {
                return DateTime.Now;
            }
            finally
            {
                // 关闭连接和流
                if (wr != null)
                {
                    wr.Abort();
                }
                if (ws != null)
                {
                    ws.Close();
                }
                if (webHeaderCollection != null)
                {
                    webHeaderCollection.Clear();
                }
            }
        }
    }
}
