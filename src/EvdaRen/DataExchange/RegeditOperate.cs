/*
 * Reads one value from a subkey under the current user's registry hive. It returns null and shows
 * a message box when the subkey can't be opened.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace EvdaRen.DataExchange
{
    public class RegeditOperate
    {
        #region 1、获取注册表信息

        public static RegistryKey GetRoot = Registry.CurrentUser;

        /// <summary>
        /// 读取注册表信息
        /// </summary>
        /// <param name="Subkey">子键（即文件夹位置）</param>
        /// <param name="ValueName">键名</param>
        /// <returns></returns>
        public static Object GetValueData(string Subkey,string ValueName)
        {
            object objReturn = null;
            // OpenSubKey opens the key read-only and returns null for a missing subkey. The using
            // block disposes the key either way.
            using (RegistryKey driver = GetRoot.OpenSubKey(Subkey))
            {
                if (driver != null)

                    objReturn = driver.GetValue(ValueName);

                else
                {

                    MessageBox.Show("注册表出错！请卸载后重新安装！");
                }
            }
            return objReturn;
        }
        #endregion
    }
}
