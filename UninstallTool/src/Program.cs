/*
 * Removes a product whose installer product code is given as the first argument, and cleans up the
 * Windows service that runs from this program's own directory. When the product is installed, Main
 * finds that service by comparing service executable directories with its own. If the service is
 * absent, Main reinstalls it from a known executable; otherwise it stops the service and waits,
 * and then runs the silent msiexec removal. Whether or not the product was installed, Main then
 * looks the service up again and deletes any that remains with sc delete. Each failure becomes an
 * exception whose message is printed, and the program waits for a key before it exits.
 */
using System;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;

namespace UninstallTool
{
    class Program
    {
        /// <summary>
        /// Sends one command line to a hidden cmd.exe through standard input and closes the handle
        /// without waiting, so true only means the process started and the line was written, not
        /// that the command succeeded.
        /// </summary>
        static bool ExeCmd(string cmdstr)
        {
            try
            {
                using (Process process = new Process())
                {
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.FileName = "cmd.exe";
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.RedirectStandardError = true;
                    process.StartInfo.RedirectStandardInput = true;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.Start();
                    process.StandardInput.WriteLine(cmdstr);
                    process.Close();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        static bool ComparePaths(string path1, string path2)
        {
            // Trailing separators are removed so that a base directory such as C:\App\ and a
            // service directory C:\App compare equal; the comparison then ignores case, so c:\app
            // matches as well.
            path1 = path1.TrimEnd('\\').TrimEnd('/');
            path2 = path2.TrimEnd('\\').TrimEnd('/');
            return Path.GetFullPath(path1).Equals(Path.GetFullPath(path2), StringComparison.OrdinalIgnoreCase);
        }
        static string GetServicePath(string path)
        {
            try
            {
                // Returns null when the folder has no executables, when none has a name in the
                // fixed list, or when the folder cannot be read; the first listed match in
                // GetFiles order wins.
                var files = Directory.GetFiles(path, "*.exe");
                if (files == null || files.Length == 0)
                {
                    return null;
                }
                foreach (var item in files)
                {
                    var fileName = Path.GetFileNameWithoutExtension(item).ToLower();
                    Console.WriteLine(Path.GetExtension(item).ToLower());
                    // Keeps only files whose extension is exactly .exe, because the *.exe search
                    // pattern can also return files with longer extensions.
                    if (Path.GetExtension(item).ToLower() != ".exe")
                    {
                        continue;
                    }
                    if (fileName == "SystemTemperatureMonitoring".ToLower())
                    {
                        return item;
                    }
                    if (fileName == "OBVEREX-CTM".ToLower())
                    {
                        return item;
                    }
                    if (fileName == "JalriRenData".ToLower())
                    {
                        return item;
                    }
                    if (fileName == "OBVEREX-TDM".ToLower())
                    {
                        return item;
                    }
                    if (fileName == "OBVEREX Monitoring".ToLower())
                    {
                        return item;
                    }
                    if (fileName == "HardwareData".ToLower())
                    {
                        return item;
                    }
                    if (fileName == "MatrixSereen X-Astra-Green2 Service".ToLower())
                    {
                        return item;
                    }
                }
                return null;
            }
            catch 
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the first installed service whose executable lies in the given directory;
        /// services whose registry entry cannot be read are skipped by the empty catch.
        /// </summary>
        static ServiceController GetService(string path)
        {
            var services = ServicesHelp.GetService();
            foreach (var item in services)
            {
                try
                {
                    if (ComparePaths(ServicesHelp.GetServiceFilePath(item.ServiceName), path))
                    {
                        return item;
                    }
                }
                catch (Exception)
                {
                }
            }
            return null;
        }
        static void DeleayDeleteFile(string fileName, int delaySecond = 1)
        {
            // A separate cmd process deletes the file after waiting delaySecond seconds, running
            // in the file's own folder so the delete can happen after this process exits; for
            // C:\App\tool.exe and 1 it runs cmd /c timeout /t 1 && DEL /f "tool.exe" in C:\App.
            fileName = Path.GetFullPath(fileName);
            var dir = Path.GetDirectoryName(fileName);
            var fileOrDirName = Path.GetFileName(fileName);
            var args = string.Format("/c timeout /t {0} && DEL /f \"{1}\" ", delaySecond, fileOrDirName);
            ProcessStartInfo Info = new ProcessStartInfo
            {
                Verb = "runas",//以管理员身份运行
                FileName = "cmd",
                UseShellExecute = false,
                Arguments = args,
                WorkingDirectory = dir
            };
            // Starts cmd and returns at once, without waiting for it or checking its result.
            Process.Start(Info);
        }
        static void Main(string[] args)
        {
            var appPath = AppDomain.CurrentDomain.BaseDirectory;
            // With no product code argument the program exits without printing anything.
            if (args == null || args.Length == 0)
            {
                return;
            }
            var guid = args[0];
            try
            {
                Console.WriteLine("正在卸载软件...");
                ServiceController service = null;
                if (ProductInstall.IsInstall(guid))
                {
                    // appPath ends with a separator, which ComparePaths trims before matching it
                    // against service directories.
                    service = GetService(appPath);
                    if (service == null)
                    {
                        //服务不存在
                        //重新加载服务
                        if (!ServicesHelp.Install(GetServicePath(appPath)))
                        {
                            throw new Exception("软件不服务存在,重新加载失败");
                        }
                    }
                    else if (service.Status != ServiceControllerStatus.Stopped && service.Status != ServiceControllerStatus.StopPending)
                    {
                        service.Stop();
                    }
                    // Stop only sends the request, so the uninstall waits until the service has
                    // stopped and let go of its files.
                    service?.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                    //卸载软件
                    if (!ProductInstall.Uninstall(guid))
                    {
                        throw new Exception("卸载失败");
                    }

                }
                // The lookup is repeated after msiexec because the removal may already have
                // deleted the service; it also runs when the product was not installed, so a
                // leftover service is still deleted.
                service = GetService(appPath);
                //删除服务

                if (service != null)
                {
                    // sc delete goes through ExeCmd, so failure here means only that cmd could not
                    // be started; the result of the delete itself is not checked.
                    if (!ExeCmd("sc delete \"" + service.ServiceName + "\""))
                    {
                        throw new Exception("软件服务异常,请重试");
                    }
                }
                Console.WriteLine("卸载完成");
                Console.WriteLine("按任意键退出");
                Console.ReadKey();
            }
            catch (Exception ex)
            {
                // Errors from any step, including a timeout while waiting for the stop, are shown
                // with their message, and the program still waits for a key.
                Console.WriteLine("卸载失败:" + ex.Message);
                Console.WriteLine("按任意键退出");
                Console.ReadKey();
            }

        }

    }
}
