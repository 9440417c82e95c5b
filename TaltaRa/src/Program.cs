using System.ServiceProcess;

namespace TaltaRa
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        static void Main()
        {
            // Only this one service is hosted; Run blocks until it stops.
            ServiceBase[] ServicesToRun = new ServiceBase[] { new TaltaRa() };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
