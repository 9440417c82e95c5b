/*
 * Start with the user's session: a value under the current user's Run key in the registry, holding
 * the program's path (Mono emulates the registry). Failures read as "not registered".
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MatrixScreen.Class
{
    public static class RunWhenStart
    {
        const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        const string ValueName = "MatrixScreen";

        public static bool IsRunStart()
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RunKey))
                {
                    return key != null && string.Equals(key.GetValue(ValueName) as string, Application.ExecutablePath, StringComparison.OrdinalIgnoreCase);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 设置或取消开机启动，返回设置后的状态
        /// </summary>
        public static bool RunStart(bool isRun)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RunKey))
                {
                    if (isRun)
                    {
                        key.SetValue(ValueName, Application.ExecutablePath);
                    }
                    else
                    {
                        key.DeleteValue(ValueName, false);
                    }
                }
            }
            catch (Exception)
            {
            }
            return IsRunStart();
        }
    }
}
