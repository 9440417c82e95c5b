/*
 * Runs the hardware service inside the test process against a device described by a temporary
 * file, and checks its UDP commands end to end. ServiceFixture writes that file, points
 * MATRIXCOMM_DEVICES and MATRIXCOMM_LOG at temporary files, starts the service and connects
 * HardwareData to the port it took. xUnit shares one fixture across every test in ServiceTests.
 * Each test sends requests through HardwareData or as a raw UDP datagram, then checks the reply or
 * waits in the device log for the call it expects, reading only lines written since that test
 * began. Two tests start a second AppDomain so that state kept per domain starts fresh.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using CydaTro;
using MIVEVOHelpLib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MatrixScreen.Tests
{
    /// <summary>
    /// The service as TaltaRa starts it, in this process, on the device stand-in with two 28x8 units
    /// and a 100x8 screen.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        /// <summary>
        /// Public so that tests can read the device log; Dispose deletes it.
        /// </summary>
        public readonly string LogPath = Path.GetTempFileName();
        private readonly string _devicesPath = Path.GetTempFileName();
        private readonly CydaTroHelp _service = new CydaTroHelp();

        public ServiceFixture()
        {
            // Declares units 0 and 1, each 28 wide and 8 high, and screen 0 at 100x8 with id bytes
            // 0A 0B 0C 0D, which DeviceInfoReturnsTheUnitsAndTheScreen reads back.
            File.WriteAllText(_devicesPath, "unit 0 28 8\nunit 1 28 8\nscreen 0 100 8 0A0B0C0D\n");
            // Both variables are set before Start, so the service started next sees them.
            Environment.SetEnvironmentVariable("MATRIXCOMM_DEVICES", _devicesPath);
            Environment.SetEnvironmentVariable("MATRIXCOMM_LOG", LogPath);
            Assert.True(_service.Start("test"));
            // The port is read from DllWrapperHelp.localPort only after Start. Init's result is
            // asserted, so a failure here stops every test in the class.
            HardwareData.Instance.hostPort = DllWrapperHelp.localPort;
            Assert.True(HardwareData.Instance.Init(0));
        }

        public void Dispose()
        {
            // The client is released before the service it talks to is stopped.
            HardwareData.Instance.Release();
            _service.Stop();
            File.Delete(LogPath);
            File.Delete(_devicesPath);
        }
    }

    public class ServiceTests : IClassFixture<ServiceFixture>
    {
        private readonly ServiceFixture _fixture;
        private readonly long _logStart;

        public ServiceTests(ServiceFixture fixture)
        {
            _fixture = fixture;
            // The log's length at construction marks where this test's lines begin. xUnit builds a
            // new ServiceTests for each test, so lines from earlier tests are skipped.
            _logStart = new FileInfo(fixture.LogPath).Length;
        }

        /// <summary>
        /// Waits up to ten seconds for a device log line, written since the test began, that starts
        /// with prefix.
        /// </summary>
        private string WaitLog(string prefix)
        {
            // 100 tries with a 100 ms sleep between them give the ten seconds.
            for (int i = 0; i < 100; i++)
            {
                // The file is reopened on every try so that newly appended lines are seen.
                // FileShare.ReadWrite lets the open succeed while another handle has the file open
                // for writing.
                using (var stream = new FileStream(_fixture.LogPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    stream.Seek(_logStart, SeekOrigin.Begin);
                    // Only the first matching line is returned, so a prefix shared by several
                    // calls yields the earliest one.
                    string line = new StreamReader(stream).ReadToEnd().Split('\n').FirstOrDefault(l => l.StartsWith(prefix));
                    if (line != null)
                    {
                        return line;
                    }
                }
                Thread.Sleep(100);
            }
            throw new Exception("no device call " + prefix);
        }

        /// <summary>
        /// Sends a command HardwareData has no sender for, as the layout in Combination.cs says.
        /// </summary>
        private static byte[] Send(CommandNo cmd, string data)
        {
            // Binding to port 0 on loopback lets the OS pick a free port to receive the reply on.
            using (var client = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                // Receive throws after two seconds without a reply, which fails the test instead
                // of hanging it.
                client.Client.ReceiveTimeout = 2000;
                byte[] bytes = Combination.ToBytes(new Combination(cmd, CommandDirection.Request, Encoding.UTF8.GetBytes(data)));
                client.Send(bytes, bytes.Length, new IPEndPoint(IPAddress.Loopback, DllWrapperHelp.localPort));
                IPEndPoint from = null;
                byte[] reply = client.Receive(ref from);
                // Only the reply's Data is returned. Callers compare it with new byte[1], a single
                // zero byte.
                return Combination.Parse(reply, reply.Length, from).Data;
            }
        }

        [Fact]
        public void StatusAndRunDataCarryThisMachinesProcessor()
        {
            Assert.True(HardwareData.Instance.CheckService(1000));
            JArray run = JArray.Parse(Encoding.UTF8.GetString(HardwareData.Instance.GetRunData(1000).Data));
            // Each array element is parsed into a DataItem. Exactly one must be CPU_Run, and
            // within it exactly one entry must be named packge.
            var cpu = run.Select(j => HardwareDataInfo.DataItem.ToHardwareDataItem(j.ToString()))
                .Single(i => i.DataType == HardwareDataInfo.DataType.CPU_Run);
            var packge = cpu.Single(d => d["name"].ToString() == "packge");
            Assert.True(float.Parse(packge["clock"].ToString()) > 0);
            Assert.InRange(float.Parse(packge["load"].ToString()), 0, 100);
            // Static data comes from WMI, which Mono lacks: an empty list, but an answer.
            var replies = new List<CommandNo>();
            // The callback may run on another thread, so the list is locked.
            UdpUtil.ActiveEvent recv = command => { lock (replies) replies.Add(command.Cmd); };
            HardwareData.Instance.callBack += recv;
            HardwareData.Instance.GetHardwareData(0);
            HardwareData.Instance.GetHardwareData((int)CommandNo.运行数据);
            // Polls every 20 ms, for at most five seconds, until two replies have arrived.
            for (int end = Environment.TickCount + 5000; replies.Count < 2 && Environment.TickCount < end;)
            {
                Thread.Sleep(20);
            }
            // The handler is removed before asserting so that it stays off the shared instance for
            // later tests even when an assert fails.
            HardwareData.Instance.callBack -= recv;
            Assert.Contains(CommandNo.静态数据, replies);
            Assert.Contains(CommandNo.运行数据, replies);
        }

        [Fact]
        public void DeviceInfoReturnsTheUnitsAndTheScreen()
        {
            byte[] units = HardwareData.Instance.GetDeviceInfo(1000);
            Assert.Equal(115, units.Length);
            // Units 0 and 1 exist and index 2 does not, matching the two unit lines the fixture
            // wrote.
            Assert.True(units.GetDeviceState(0) && units.GetDeviceState(1) && !units.GetDeviceState(2));
            Assert.Equal(28, units.GetDeviceWidth(1));
            byte[] screens = HardwareData.Instance.GetDeviceInfo2(1000);
            Assert.True(screens.GetScreenPixel(0, out int type, out int width, out int height, out byte[] uuid));
            Assert.Equal(new[] { 100, 8 }, new[] { width, height });
            Assert.Equal(new byte[] { 0x0A, 0x0B, 0x0C, 0x0D }, uuid);
        }

        [Fact]
        public void ASubscriberThatWaitsHoldsUpNoReply()
        {
            // As frmyjxx's, whose Invoke waits for the UI thread while a timer there waits for a reply.
            var release = new ManualResetEvent(false);
            // The handler blocks until release is set, so every callback raised during the test
            // blocks.
            UdpUtil.ActiveEvent wait = command => release.WaitOne();
            HardwareData.Instance.callBack += wait;
            try
            {
                // Both calls must still get their replies within one second while a handler is
                // blocked.
                Assert.NotNull(HardwareData.Instance.GetDeviceInfo(1000));
                Assert.NotNull(HardwareData.Instance.GetDeviceInfo(1000));
            }
            finally
            {
                // The handler is removed before release is set, so no new callback can block after
                // the blocked ones resume.
                HardwareData.Instance.callBack -= wait;
                release.Set();
            }
        }

        private static string SaveAni(int rows, int cols, Color color, string path)
        {
            // Builds a single frame of rows x cols pixels, all in one color. The directory is
            // created first because path may name one that does not exist yet.
            var ani = new AnimationFrame(rows, cols);
            ani.AddFrame(Enumerable.Range(0, rows).Select(r => Enumerable.Repeat(color, cols).ToArray()).ToArray());
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            Assert.True(ani.Save(path));
            return path;
        }

        [Fact]
        public void ScreenInfoSetsAPresetOrDownloadsAnAniPerRotationThenRestarts()
        {
            string json = "{\"products\":[{\"No\":0,\"RotationAngle\":0},{\"No\":1,\"RotationAngle\":1}],\"mode\":4,\"animationName\":\"\",\"light\":10,\"speed\":3,\"color\":1}";
            Assert.True(HardwareData.Instance.DownloadResources(json, 1000));
            // Products No 0 and 1 appear in the log as devices 1 and 2.
            Assert.StartsWith("SetDisplayInfo 1 10:0a030001", WaitLog("SetDisplayInfo 1 "));
            Assert.StartsWith("SetDisplayInfo 2 10:0a030101", WaitLog("SetDisplayInfo 2 "));
            WaitLog("SetDisplayRestart 65535");

            string ani = SaveAni(8, 28, Color.Red, Path.GetTempFileName());
            // The same products are switched to mode 1 and name the saved file.
            // JsonConvert.ToString quotes and escapes the path.
            json = json.Replace("\"mode\":4", "\"mode\":1").Replace("\"animationName\":\"\"", "\"animationName\":" + JsonConvert.ToString(ani));
            Assert.True(HardwareData.Instance.DownloadResources(json, 1000));
            // 672 is 28 x 8 x 3 for the 8-row, 28-column frame.
            Assert.StartsWith("DownloadResources 1 28 8 672 672:ff0000ff0000", WaitLog("DownloadResources 1 "));
            WaitLog("DownloadResources 2 ");
            File.Delete(ani);
        }

        [Fact]
        public void FanCurveChangesTheHeartbeatsSpeed()
        {
            // Devices 0 and 1 appear as 1 and 2 in the log, both at speed 37, a value passed among
            // the curve arguments.
            Assert.True(HardwareData.Instance.SetFanCurve(new[] { 0, 1 }, 0, 30, 37, 70, 37, 1000));
            WaitLog("SetFanSpeed 1 37 ");
            WaitLog("SetFanSpeed 2 37 ");
        }

        [Fact]
        public void LedRingModeReachesTheChannels()
        {
            byte[] mode = DeviceHelp.GetLedMode(2, 9, 5, 0, Color.Red, Color.Blue);
            // Channel 3 shows up as the first argument in the log.
            Assert.True(HardwareData.Instance.SetLedRingMode(3, mode, 1000));
            Assert.StartsWith("SetLedMode 3 11:020905ff00000000ff0000", WaitLog("SetLedMode "));
        }

        [Fact]
        public void ProductUpdateSwitchesWhatTheScreenPlays()
        {
            // Saved under the local path for 8x100 animations, so the name servicetest in the
            // request can find it.
            string ani = SaveAni(8, 100, Color.Lime, Path.Combine(AnimationFrame.GetLocalPath(8, 100), "servicetest.ani"));
            try
            {
                Assert.True(HardwareData.Instance.ProductUpdate("{\"name\":\"fanPro\",\"AnimationName\":\"servicetest\",\"Mode\":1,\"RotationAngle\":0,\"LedColor\":1}"));
                // 2400 is 100 x 8 x 3 for the 8-row, 100-column frame.
                WaitLog("DirPlayOneFrame 1 2400 2400:00ff0000ff00");
            }
            finally
            {
                File.Delete(ani);
            }
        }

        [Fact]
        public void TemperatureModeIsTaken()
        {
            Assert.True(HardwareData.Instance.SetTemperatureMode(1, 1000));
            Assert.Equal(1, DllWrapperHelp.temperatureMode);
            // The mode is set back to 0 so that later tests on the shared service see mode 0.
            Assert.True(HardwareData.Instance.SetTemperatureMode(0, 1000));
        }

        [Fact]
        public void MalformedPayloadsGetTheErrorReplyAndTheServiceKeepsAnswering()
        {
            // Without products the request gets the error reply, and DownloadResources returns
            // false.
            Assert.False(HardwareData.Instance.DownloadResources("{\"mode\":4}", 1000));
            // ProductUpdate still returns true for text that isn't JSON. The CheckService call
            // that follows shows the service keeps answering.
            Assert.True(HardwareData.Instance.ProductUpdate("not json"));
            Assert.True(HardwareData.Instance.CheckService(1000));
        }

        [Fact]
        public void ChannelCommandsReachTheDevice()
        {
            // The data goes as UTF-8 text, with several values separated by commas.
            Assert.Equal(new byte[1], Send(CommandNo.IF_REFRESH_TIME_WRITE, "3"));
            WaitLog("SelectDevice 3 ");
            Assert.Equal(new byte[1], Send(CommandNo.IF_DEVICE_START_WRITE, "3"));
            WaitLog("SetDisplayRestart 3 ");
            byte[] info = Send(CommandNo.IF_SET_ALL_CHANNEL_INFO_READ, "1");
            // The reply is 21 bytes, the same length the device log records.
            Assert.Equal(21, info.Length);
            WaitLog("GetChannelInfo 1 21:");
            // The device's answer for unit 1: its width, 28.
            Assert.Equal(28, info[7]);
            // Ten zero bytes, base64 encoded, go as the display info for channel 2.
            Assert.Equal(new byte[1], Send(CommandNo.IF_DEVIE_SET_ALL_DISPLAY_INFO, "2," + Convert.ToBase64String(new byte[10])));
            WaitLog("SetDisplayInfo 2 10:00");
            // The arguments 1,1 and 0,1 show up in the log as flow modes 2 and 0.
            Assert.Equal(new byte[1], Send(CommandNo.IF_SET_ALL_CHANNEL_CONNECT_OR_DISCONNECT, "1,1"));
            WaitLog("SetFlowMode 2 ");
            Assert.Equal(new byte[1], Send(CommandNo.IF_SET_ALL_CHANNEL_CONNECT_OR_DISCONNECT, "0,1"));
            WaitLog("SetFlowMode 0 ");
        }

        [Fact]
        public void ASecondServiceCannotTakeThePort()
        {
            // Another domain has its own UdpUtil, as another process would.
            AppDomain other = AppDomain.CreateDomain("other", null, AppDomain.CurrentDomain.SetupInformation);
            // The port number and the bind result cross the domain boundary through SetData and
            // GetData.
            other.SetData("port", DllWrapperHelp.localPort);
            // The bind is tried on the port that this domain's service already holds.
            other.DoCallBack(() => AppDomain.CurrentDomain.SetData("bound", UdpUtil.Singleton.Bind((int)AppDomain.CurrentDomain.GetData("port"))));
            Assert.False((bool)other.GetData("bound"));
            AppDomain.Unload(other);
            // The failed bind leaves the service in this domain answering.
            Assert.True(HardwareData.Instance.CheckService(1000));
        }

        [Fact]
        public void DataItemJsonRoundTrip()
        {
            // Built with DataType 内存 but expected back as RAM.
            var item = new HardwareDataInfo.DataItem(HardwareDataInfo.DataType.内存, new List<Dictionary<string, object>>
            {
                new Dictionary<string, object> { { "Manufacturer", "A" }, { "Capacity", 8589934592 } },
                new Dictionary<string, object> { { "Manufacturer", "B" }, { "Capacity", 4294967296 } }
            });
            var back = HardwareDataInfo.DataItem.ToHardwareDataItem(item.ToJson().ToString());
            Assert.Equal(HardwareDataInfo.DataType.RAM, back.DataType);
            Assert.Equal(2, back.Size);
            Assert.Equal("B", back[1]["Manufacturer"]);
            // Assert.Equal compares as object here, so Capacity must come back as a long and not
            // as another numeric type.
            Assert.Equal(8589934592L, back.First()["Capacity"]);
        }

        [Fact]
        public void ADownloadWaitsForTheDeviceCommandInProgress()
        {
            // Held as a heartbeat command holds it while it talks to the device.
            var mutex = (Mutex)typeof(DeviceHelp).GetField("_mutex", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(DeviceHelp.Instance);
            var held = new ManualResetEvent(false);
            var release = new ManualResetEvent(false);
            // A Mutex can only be released by the thread that owns it, so one dedicated thread
            // both takes and releases it.
            var holder = new Thread(() => { mutex.WaitOne(); held.Set(); release.WaitOne(); mutex.ReleaseMutex(); });
            holder.Start();
            held.WaitOne();
            bool done = false;
            var download = new Thread(() => done = DeviceHelp.Instance.DownloadResources(1, 28, 8, new byte[672]));
            download.Start();
            try
            {
                // The download must still be blocked after 500 ms.
                Assert.False(download.Join(500));
            }
            finally
            {
                // Released in finally so that the holder thread ends and the download finishes
                // even if the assert fails.
                release.Set();
                download.Join();
            }
            Assert.True(done);
            WaitLog("DownloadResources 1 28 8 672 ");
        }

        static void ReadFans()
        {
            var reader = new CydaTro.JalriRen();
            Assert.True(reader.Start());
            var fans = reader.GetFanSpeed();
            reader.Stop();
            // The fans become a string of name=speed pairs, or "null", so the result can be read
            // back from the calling domain.
            AppDomain.CurrentDomain.SetData("result", fans == null ? "null" : string.Join(",", fans.Select(f => f["name"] + "=" + f["speed"])));
        }

        [Fact]
        public void AFanHeaderWithoutAReadingLeavesTheOtherFans()
        {
            string sys = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string chip = Path.Combine(sys, "class", "hwmon", "hwmon0");
            Directory.CreateDirectory(chip);
            File.WriteAllText(Path.Combine(chip, "name"), "nct6775\n");
            File.WriteAllText(Path.Combine(chip, "fan1_input"), "1200\n");
            // An unconnected header: the file is there, its reading is not.
            File.WriteAllText(Path.Combine(chip, "fan2_input"), "");
            // The sensor library reads JALRIREN_SYS once per domain, so the reader runs in its own.
            Environment.SetEnvironmentVariable("JALRIREN_SYS", sys);
            AppDomain domain = AppDomain.CreateDomain("fans", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(ReadFans);
                // Only Fan #1 is listed: the empty fan2_input is left out and does not stop fan 1
                // from being read.
                Assert.Equal("Fan #1=1200", domain.GetData("result"));
            }
            finally
            {
                AppDomain.Unload(domain);
                // The variable is cleared so that domains created later do not read the temporary
                // tree.
                Environment.SetEnvironmentVariable("JALRIREN_SYS", null);
                Directory.Delete(sys, true);
            }
        }
    }
}
