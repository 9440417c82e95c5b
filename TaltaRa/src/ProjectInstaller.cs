/*
 * Registers the executable as a Windows service when an installer utility finds this class through
 * RunInstaller(true). The process installer runs the service under LocalSystem, and the service
 * installer sets the name and automatic start.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace TaltaRa
{
    /// <summary>
    /// 服务安装程序: installs the exe as the service the client's StartService looks for.
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private ServiceProcessInstaller serviceProcessInstaller;
        private ServiceInstaller serviceInstaller;

        public ProjectInstaller()
        {
            serviceProcessInstaller = new ServiceProcessInstaller();
            serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
            serviceInstaller = new ServiceInstaller();
            // A lookup by service name succeeds only with this exact spelling.
            serviceInstaller.ServiceName = "MatrixSereen X-Astra-Green2 Service";
            serviceInstaller.StartType = ServiceStartMode.Automatic;
            Installers.AddRange(new Installer[] { serviceProcessInstaller, serviceInstaller });
        }
    }
}
