/*
 * What the service runs: Start hands the UDP port to DllWrapperHelp and initialises it with the
 * "MIVEVO" sensor reader (JalriRen); Stop releases it again.
 */
namespace CydaTro
{
    public class CydaTroHelp
    {
        /// <summary>
        /// UDP监听端口, set before Start
        /// </summary>
        public int localPort = DllWrapperHelp.localPort;

        /// <param name="serverName">服务名称,用于日志</param>
        public bool Start(string serverName)
        {
            DllWrapperHelp.localPort = localPort;
            bool ret = DllWrapperHelp.Init("MIVEVO");
            Log.WriteLog(string.Format("{0} {1}", serverName, ret ? "启动" : "启动失败"));
            return ret;
        }

        public void Stop()
        {
            DllWrapperHelp.Release();
        }
    }
}
