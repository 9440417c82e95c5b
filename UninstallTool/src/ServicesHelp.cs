/*
 * Static helpers for Windows services: installing or uninstalling a service executable through
 * AssemblyInstaller, reading a service's executable path from its registry entry, and finding,
 * starting or stopping services through ServiceController. Most methods catch every exception,
 * print its message, store it in the shared LastException and return false or null, so callers see
 * only a flag. The two path readers do not catch anything, and Start prints its exception but does
 * not record it. Program uses the service list, the path lookup and Install.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.ServiceProcess;
using Microsoft.Win32;
using System.Collections.Generic;

namespace UninstallTool
{


    public class ServicesHelp
    {
        /// <summary>
        /// Holds the exception from the most recent failing call that records one; success does not
        /// clear it, so the value may be left over from an earlier call.
        /// </summary>
        public static Exception LastException { get; private set; }
        public static bool Install(string servicePath)
        {
            try
            {
                // Runs the installers in the given executable in a fresh context; Path.Combine
                // with one argument returns that argument unchanged and throws for null, which is
                // then reported as false.
                using (AssemblyInstaller installer = new AssemblyInstaller())
                {
                    installer.UseNewContext = true;
                    installer.Path = Path.Combine(servicePath);
                    IDictionary savedState = new Hashtable();
                    installer.Install(savedState);
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                LastException = ex;
                return false;
            }

        }
        /// <summary>
        /// 获取服务路径
        /// </summary>
        /// <param name="serviceName"></param>
        /// <returns></returns>
        public static string GetServiceFilePath(string serviceName = "")
        {
            // Returns the folder of the service executable: for ImagePath "C:\App\svc.exe" -k, the
            // quotes are removed, FileInfo sees C:\App\svc.exe -k, and the result is C:\App, so
            // trailing arguments do not change the folder.
            string serviceKeyPath = @"SYSTEM\CurrentControlSet\Services\" + serviceName;
            using (RegistryKey registry = Registry.LocalMachine.OpenSubKey(serviceKeyPath))
            {
                // Quotes are stripped so that FileInfo can parse a quoted ImagePath. If the key or the
                // value is missing, this throws a NullReferenceException.
                return new FileInfo(registry.GetValue("ImagePath").ToString().Replace("\"", string.Empty)).Directory.ToString();
            }
        }
        public static string GetServiceFileFullName(string serviceName = "")
        {
            string serviceKeyPath = @"SYSTEM\CurrentControlSet\Services\" + serviceName;
            using (RegistryKey registry = Registry.LocalMachine.OpenSubKey(serviceKeyPath))
            {
                // Same lookup, but it returns the full file name, in which arguments after the
                // path remain, so "C:\App\svc.exe" -k gives C:\App\svc.exe -k; a missing key or
                // value throws here too.
                return new FileInfo(registry.GetValue("ImagePath").ToString().Replace("\"", string.Empty)).FullName;
            }
        }
        /// <summary>
        /// 卸载
        /// </summary>
        /// <param name="serviceName"></param>
        /// <returns></returns>
        public static bool UnInstall(string serviceName)
        {
            try
            {
                // A service that is not found counts as already removed, and the method returns
                // true.
                ServiceController sc = GetService(serviceName);
                if (sc == null)
                {
                    return true;
                }
                if (sc.Status != ServiceControllerStatus.Stopped && sc.Status != ServiceControllerStatus.StopPending)
                {
                    // Stop only sends the request, and the installer below runs without waiting
                    // for the service to stop.
                    sc.Stop();
                }
                var dir = GetServiceFilePath(serviceName);
                using (AssemblyInstaller installer = new AssemblyInstaller())
                {
                    installer.UseNewContext = true;
                    // Expects the executable to be named after the service and to sit in the
                    // folder read from the registry; for service Svc in C:\App this is
                    // C:\App\Svc.exe.
                    installer.Path = Path.Combine(dir, serviceName + ".exe");
                    installer.Uninstall(null);
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                LastException = ex;
                return false;
            }
        }
        /// <summary>
        /// 是否安装
        /// </summary>
        /// <param name="serviceName"></param>
        /// <returns></returns>
        public static bool IsInstall(string serviceName)
        {
            try
            {
                // GetService catches its own errors and returns null, so a failure to list
                // services also reads as not installed here.
                if (ServicesHelp.GetService(serviceName) != null)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                LastException = ex;
                return false;
            }
        }
        public static ServiceController GetService(string serviceName)
        {
            try
            {
                ServiceController[] services = ServiceController.GetServices();
                foreach (ServiceController service in services)
                {
                    // Both names are lowercased before comparing, so Svc and SVC match; a null
                    // serviceName throws inside the try and yields null.
                    if (service.ServiceName.ToLower() == serviceName.ToLower())
                    {
                        return service;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                LastException = ex;
                return null;
            }

        }
        public static ServiceController[] GetService()
        {
            try
            {
                // Returns null rather than an empty array when the services cannot be listed.
                return ServiceController.GetServices();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                LastException = ex;
                return null;
            }

        }
        /// <summary>
        /// 启动服务
        /// </summary>
        /// <param name="serviceName"></param>
        public static bool Start(string serviceName)
        {
            try
            {
                // The constructor does not check that the service exists; for an unknown service,
                // reading Status throws and the method returns false. A service that is already
                // running or starting is left as it is and counts as success, and Start does not
                // wait for Running.
                using (ServiceController control = new ServiceController(serviceName))
                {
                    if (control.Status != ServiceControllerStatus.StartPending && control.Status != ServiceControllerStatus.Running)
                    {
                        control.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 停止服务
        /// </summary>
        public static bool Stop(string serviceName)
        {
            try
            {
                // Works like Start: a service that is already stopped or stopping is left alone,
                // and true is returned without waiting for Stopped.
                using (ServiceController control = new ServiceController(serviceName))
                {
                    if (control.Status != ServiceControllerStatus.Stopped && control.Status != ServiceControllerStatus.StopPending)
                    {
                        control.Stop();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                LastException = ex;
                return false;
            }
        }
    }
}
