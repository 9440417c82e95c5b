/*
 * Checks whether a product is listed under the machine's Uninstall registry key, and removes it by
 * running msiexec silently, reporting the result as a bool. The two static methods are independent
 * of each other; Program calls IsInstall first and calls Uninstall only when it returns true.
 */
using Microsoft.Win32;
using System.Diagnostics;

namespace UninstallTool
{
    /// <summary>
    /// 指定产品是否安装
    /// </summary>
    public class ProductInstall
    {
        /// <summary>
        /// 是否安装
        /// </summary>
        /// <param name="productCode"></param>
        /// <returns></returns>
        public static bool IsInstall(string productCode)
        {
            string uninstallKeyPath = @"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
            using (RegistryKey registry = Registry.LocalMachine.OpenSubKey(uninstallKeyPath))
            {
                // The product code must match a subkey name exactly, including case and braces,
                // because the comparison is ordinal; for example "{ABC}" does not match "{abc}".
                foreach (string val in registry.GetSubKeyNames())
                {
                    if (val == productCode)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 卸载
        /// </summary>
        /// <param name="productCode"></param>
        public static bool Uninstall(string productCode)
        {
            try
            {
                int exitCode = -1;
                using (Process process = new Process())
                {
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.FileName = "msiexec";
                    // For code {X} this builds /x "{X}" /quiet /norestart, which removes with no
                    // UI and without rebooting on its own, so a needed reboot shows up only in the
                    // exit code.
                    process.StartInfo.Arguments = "/x \"" + productCode + "\" /quiet /norestart";
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.RedirectStandardError = true;
                    process.StartInfo.RedirectStandardInput = true;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.Start();
                    // Blocks with no timeout until msiexec finishes, so that ExitCode can be read.
                    process.WaitForExit();
                    exitCode = process.ExitCode;
                    process.Close();
                }
                // Exit code 0 counts as success, and so does 3010: removed, with a reboot needed
                // for files that were still in use.
                if (exitCode == 0 || exitCode == 3010)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch 
            {
                // Any failure to start or run msiexec gives false, the same answer as an exit code
                // other than 0 or 3010.
                return false;
            }
        }
    }
}
