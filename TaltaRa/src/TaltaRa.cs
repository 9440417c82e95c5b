using System;
using System.ComponentModel;
using System.IO;
using System.ServiceProcess;

using CydaTro;

namespace TaltaRa
{
    public class TaltaRa : ServiceBase
    {
        private string serverName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
        private CydaTroHelp mivevo = null;
        private IContainer components = null;

        public TaltaRa()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                if (mivevo == null)
                {
                    mivevo = new CydaTroHelp();
                    // The port must be set before Start.
                    mivevo.localPort = 8891;
                    if (!mivevo.Start(serverName))
                        throw new Exception("初始化失败");
                }
            }
            catch (Exception ex)
            {
                // Logging is switched on and pointed at a path only here, just before the failure
                // entry is written.
                Log.IsLog = true;
                Log.LogPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt");
                Log.WriteLog(string.Format("{0}.{1}:\r\n\t{2}", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.ToString()));
                // Rethrowing after logging makes OnStart fail, so the service does not report a
                // running state.
                throw ex;
            }
        }

        protected override void OnStop()
        {
            // Any error from Stop is discarded so shutdown always completes.
            try
            {
                if (mivevo != null)
                {
                    mivevo.Stop();
                }
            }
            catch
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            this.ServiceName = "Service1";
        }
    }
}
