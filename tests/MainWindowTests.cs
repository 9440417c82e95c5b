/*
 * Runs the real client window against a live service. The service starts in one AppDomain, and
 * then each client job runs in a fresh domain of its own. All of them share a temporary folder
 * holding the device list, the device log and product.ini. A job follows Program.Main's steps
 * through reflection, shows frmMain and drives its controls. It then waits, pumping messages,
 * until the window or the device log shows the expected effect. Since every client domain starts
 * fresh, a later job sees only what an earlier job persisted. Failures inside a domain come back
 * as text and are rethrown here.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CydaTro;
using MIVEVOHelpLib;
using MatrixScreen.Class;
using MatrixScreen.From;
using MatrixScreen.MyControls;
using Xunit;

namespace MatrixScreen.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// Program's helpers are private statics, so every reflection lookup on Program uses these
        /// flags.
        /// </summary>
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Static;
        /// <summary>
        /// Program is not public, so it is looked up by name in frmMain's assembly.
        /// </summary>
        static readonly Type Program = typeof(frmMain).Assembly.GetType("MatrixScreen.Program");

        /// <summary>
        /// Starts the service on two 8×28 units and a 100×8 screen, then runs each job in a fresh
        /// start of the client (its own AppDomain), so later jobs see the settings after a restart.
        /// Returns what onService, run last in the service, leaves as "result".
        /// </summary>
        static string Run(CrossAppDomainDelegate onService, params CrossAppDomainDelegate[] jobs)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            // Units 0 and 1 are 28 by 8, and screen 0 is 100 by 8.
            File.WriteAllText(Path.Combine(dir, "devices.txt"), "unit 0 28 8\nunit 1 28 8\nscreen 0 100 8 0A0B0C0D\n");
            // Environment variables are process-wide, so the service and every client domain see
            // these paths.
            Environment.SetEnvironmentVariable("MATRIXCOMM_DEVICES", Path.Combine(dir, "devices.txt"));
            // The device layer writes its commands to this log, and UntilLogged reads it.
            Environment.SetEnvironmentVariable("MATRIXCOMM_LOG", Path.Combine(dir, "log.txt"));
            // The service domain is given port 0 because it reports its own port once started.
            AppDomain service = Domain("service", dir, 0);
            try
            {
                service.DoCallBack(ClientTests.StartService);
                int port = (int)service.GetData("port");
                foreach (var job in jobs)
                {
                    AppDomain client = Domain("client", dir, port);
                    try
                    {
                        client.SetData("job", job);
                        client.DoCallBack(RunJob);
                        // The job's error text is rethrown in the test's domain as an xunit
                        // failure.
                        if (client.GetData("error") != null) throw new Xunit.Sdk.XunitException((string)client.GetData("error"));
                    }
                    finally
                    {
                        AppDomain.Unload(client);
                    }
                }
                // onService runs after every client job, so it sees the service's state once all
                // jobs are done.
                if (onService != null) service.DoCallBack(onService);
                return (string)service.GetData("result");
            }
            finally
            {
                // Stopping, unloading and deleting happen even when a job fails, so no service
                // outlives its test.
                service.DoCallBack(ClientTests.StopService);
                AppDomain.Unload(service);
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Runs the job and keeps its failure as text, since xunit's exceptions don't cross domains.
        /// </summary>
        static void RunJob()
        {
            try
            {
                ((CrossAppDomainDelegate)AppDomain.CurrentDomain.GetData("job"))();
            }
            catch (Exception e)
            {
                // The failure crosses domains as a plain string, which any domain can read.
                AppDomain.CurrentDomain.SetData("error", e.ToString());
            }
        }

        static AppDomain Domain(string name, string dir, int port)
        {
            AppDomain domain = AppDomain.CreateDomain(name, null, AppDomain.CurrentDomain.SetupInformation);
            domain.SetData("dir", dir);
            domain.SetData("port", port);
            // The lambda runs inside the new domain and points its ProductInfo at the shared
            // product.ini in the run's folder, so settings persist from one client start to the
            // next.
            domain.DoCallBack(() => ProductInfo.DefaultPath = Path.Combine((string)AppDomain.CurrentDomain.GetData("dir"), "product.ini"));
            return domain;
        }

        /// <summary>
        /// Program.Main's steps after the service answers, up to the shown window.
        /// </summary>
        static frmMain StartClient()
        {
            HardwareData.Instance.hostPort = (int)AppDomain.CurrentDomain.GetData("port");
            // CallBack_Recv is Program's private receive handler; it is attached before Init, so
            // replies are handled as in the running program.
            HardwareData.Instance.callBack += (UdpUtil.ActiveEvent)Delegate.CreateDelegate(typeof(UdpUtil.ActiveEvent), Program.GetMethod("CallBack_Recv", Hidden));
            Assert.True(HardwareData.Instance.Init(0));
            FromHelp.LoadPrivateFontCollection(AppDomain.CurrentDomain.BaseDirectory + @"Font\");
            HardwareData.Instance.GetHardwareData(0);
            // Each step is a private static of Program, invoked in the order listed.
            foreach (string step in new[] { "GetRunData", "GetCheckOnlineDevice", "GetDevices", "CreatEmptyIcon" })
            {
                Program.GetMethod(step, Hidden).Invoke(null, null);
            }
            frmMain frm = new frmMain();
            // The window is also stored in Program's private frm field, as Program.Main would
            // leave it.
            Program.GetField("frm", Hidden).SetValue(null, frm);
            frm.Show();
            return frm;
        }

        static void Until(Func<bool> done)
        {
            // Polls for up to 8 seconds, pumping messages between checks, then asserts, so a
            // timeout fails on the unmet condition.
            for (int end = Environment.TickCount + 8000; !done() && Environment.TickCount < end;)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        static T Find<T>(Control root, string name) where T : Control
        {
            // Searches the whole control tree, takes the first match, and throws if there is none.
            return (T)root.Controls.Find(name, true)[0];
        }

        static void Click(Control c)
        {
            // OnClick is protected, so it is invoked through reflection with a left-button click
            // at (5, 5).
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
        }

        static MyDevice[] Tiles(frmMain frm)
        {
            // Only visible tiles count, so hidden MyDevice controls left in the strip are ignored.
            return Find<DeviceControl>(frm, "deviceControl1").Controls.OfType<MyDevice>().Where(m => m.Visible).ToArray();
        }

        static void SelectFirstUnit(frmMain frm)
        {
            // Two tiles, one for each unit in devices.txt, show that the client has listed both
            // units.
            Until(() => Tiles(frm).Length == 2);
            Click(Tiles(frm)[0]);
        }

        /// <summary>
        /// Waits for a line starting so in the device stand-in's log.
        /// </summary>
        static void UntilLogged(string line)
        {
            string log = Path.Combine((string)AppDomain.CurrentDomain.GetData("dir"), "log.txt");
            // The whole log is reread on each poll, so lines written after the wait began are
            // found.
            Until(() => File.ReadAllLines(log).Any(l => l.StartsWith(line)));
        }

        static void GroupTheTwoUnits()
        {
            frmMain frm = StartClient();
            Until(() => Tiles(frm).Length == 2);
            foreach (MyDevice tile in Tiles(frm))
            {
                // Both tiles are marked selected so the group button takes both units.
                tile.SelectState = true;
            }
            Click(Find<MyButton>(frm, "btnGroup"));
            Until(() => Tiles(frm).Length == 1 && Tiles(frm)[0].Products.Length == 2);
        }

        static void UngroupThem()
        {
            frmMain frm = StartClient();
            // The previous job persisted the group, so this fresh start should find a single tile
            // holding two products.
            Until(() => Tiles(frm).Length == 1 && Tiles(frm)[0].Products.Length == 2);
            Click(Tiles(frm)[0]);
            Click(Find<MyButton>(frm, "btnUngroup"));
            Until(() => Tiles(frm).Length == 2);
        }

        static void TwoTilesAgain()
        {
            frmMain frm = StartClient();
            // A third fresh start must again show one product per tile, proving the ungrouping was
            // saved as well.
            Until(() => Tiles(frm).Length == 2 && Tiles(frm).All(t => t.Products.Length == 1));
        }

        [Fact]
        public void TwoUnitsGroupAndUngroupAcrossRestarts()
        {
            Run(null, GroupTheTwoUnits, UngroupThem, TwoTilesAgain);
        }

        static void FanCurve()
        {
            frmMain frm = StartClient();
            SelectFirstUnit(frm);
            FanControl fan = Find<FanControl>(frm, "fanControl1");
            // The fan control is expected to be enabled once a unit is selected.
            Assert.True(fan.Enabled);
            // Game mode: a flat curve at its slider's 100 %.
            fan.FanMode = 1;
            // The trailing space stops "100" from matching the start of a longer number.
            UntilLogged("SetFanSpeed 1 100 ");
        }

        [Fact]
        public void FanCurveReachesTheSelectedUnit()
        {
            Run(null, FanCurve);
        }

        static void Light()
        {
            frmMain frm = StartClient();
            SelectFirstUnit(frm);
            Find<ARGBLight>(frm, "argbLight1").ledMode = 3;
            UntilLogged("SetLedMode 1 11:03");
        }

        [Fact]
        public void LightReachesTheSelectedUnit()
        {
            Run(null, Light);
        }

        static void LightSpeedOfTheClickedUnit()
        {
            frmMain frm = StartClient();
            Until(() => Tiles(frm).Length == 2);
            // The product is taken before the click, and its speed of 4 is set directly rather
            // than through the control.
            ProductInfo product = Tiles(frm)[0].Products[0];
            product.Speed = 4;
            Click(Tiles(frm)[0]);
            // Changing orientation must save to the clicked unit's product without overwriting
            // that product's speed with the control's own value.
            Find<ARGBLight>(frm, "argbLight1").orientation = 1;
            Assert.Equal(1, product.Orientation);
            Assert.Equal(4, product.Speed);
        }

        [Fact]
        public void LightEditorKeepsTheClickedUnitsSpeed()
        {
            Run(null, LightSpeedOfTheClickedUnit);
        }

        static void NoReply()
        {
            frmMain frm = StartClient();
            MyButton cooler = Find<MyButton>(frm, "btnCooler");
            Until(() => Tiles(frm).Length == 2 && cooler.Visible);
            // A UdpClient bound to port 0 gets a free port, and since nothing reads from it,
            // requests sent there get no reply.
            using (var silent = new UdpClient(0))
            {
                // Repointing hostPort sends the client's next requests to the silent socket.
                HardwareData.Instance.hostPort = ((IPEndPoint)silent.Client.LocalEndPoint).Port;
                int end = Environment.TickCount + 2500;
                // Waits 2.5 seconds, longer than the client's 500 ms and 1 s timers, so several
                // requests go unanswered.
                Until(() => Environment.TickCount > end);
                // The window must keep both tiles and the cooler button instead of clearing them.
                Assert.True(Tiles(frm).Length == 2 && cooler.Visible);
            }
        }

        [Fact]
        public void WindowKeepsTheUnitsAndScreenWhenTheServiceIsSilent()
        {
            Run(null, NoReply);
        }

        static void ScreenProgram()
        {
            frmMain frm = StartClient();
            SelectFirstUnit(frm);
            AnimationDownCtl ctl = Find<AnimationDownCtl>(frm, "animationDownCtl1");
            Find<MyRadioButton>(ctl, "myRadioButton2").Checked = true;
            // Mode and LedColor are set after the second radio button is checked, and together
            // they produce the single display command awaited below.
            ctl.Mode = 20;
            ctl.LedColor = 1;
            // light 15, speed 7, angle 0, colour 1, mode 20 (CPU temperature)
            UntilLogged("SetDisplayInfo 1 10:0f07000114");
        }

        [Fact]
        public void ScreenProgramReachesTheSelectedUnit()
        {
            Run(null, ScreenProgram);
        }

        static void Language()
        {
            frmMain frm = StartClient();
            // The controls are looked up once, so the same instances are checked after the switch.
            ComboBox language = Find<ComboBox>(frm, "comboLanguage");
            FanControl fan = Find<FanControl>(frm, "fanControl1");
            Control light = Find<ARGBLight>(frm, "argbLight1"), screen = Find<AnimationDownCtl>(frm, "animationDownCtl1");
            Assert.Equal("Devices", Find<MyButton>(frm, "btnDevices").Text);
            try
            {
                // Selecting an item changes the texts at once, on the main window and inside the
                // fan, light and screen controls, including combo items.
                language.SelectedItem = "Chinese";
                Assert.Equal("设备", Find<MyButton>(frm, "btnDevices").Text);
                Assert.Equal("静音模式", Find<MyRadioButton>(fan, "myRadioButton1").tText);
                Assert.Equal("呼吸模式", Find<MyCombox>(light, "myCombox1").Items[0].ToString());
                Assert.Equal("红", Find<MyCombox>(screen, "myCombox2").Items[1].ToString());
            }
            finally
            {
                // English is selected again even when an assertion fails.
                language.SelectedItem = "English";
            }
        }

        [Fact]
        public void ChoosingALanguageTurnsTheWindowsTexts()
        {
            Run(null, Language);
        }

        static void CoolerMode()
        {
            frmMain frm = StartClient();
            MyButton button = Find<MyButton>(frm, "btnCooler");
            // The cooler button appears only after the client has learned of the screen.
            Until(() => button.Visible);
            Click(button);
            AnimationDownCtl ctl = Find<AnimationDownCtl>(frm, "animationDownCtl2");
            Assert.True(ctl.Visible);
            // Col 100 matches the screen width from devices.txt.
            Assert.Equal(100, ctl.Col);
            // Creating the config folder first lets the control write its ini file there.
            Directory.CreateDirectory(Path.GetDirectoryName(new ProductCooler(100, 8, new byte[4]).ConfigPath));
            Find<MyRadioButton>(ctl, "myRadioButton2").Checked = true;
            ctl.Mode = 23;
            ctl.LedColor = 2;
            // The mode written to the cooler's config ini reads back as the string "23".
            Assert.Equal("23", ReadWriteINI.ReadIniData("config", "Mode", "", new ProductCooler(100, 8, new byte[4]).ConfigPath));
        }

        static void CoolerModeOnService()
        {
            // productCoolers is a private static of DllWrapperHelp in the service domain, read
            // through reflection.
            var cooler = ((ProductCooler[])typeof(DllWrapperHelp).GetField("productCoolers", Hidden).GetValue(null))[0];
            AppDomain.CurrentDomain.SetData("result", cooler.Mode + "," + cooler.LedColor);
        }

        [Fact]
        public void NewScreenPageChangesWhatTheServicePlays()
        {
            // The cooler's config path comes from the screen's size and bytes, not from the run's
            // temporary folder, so its previous content is saved and put back afterwards.
            string ini = new ProductCooler(100, 8, new byte[4]).ConfigPath;
            string saved = File.Exists(ini) ? File.ReadAllText(ini) : null;
            try
            {
                // "23,2" shows that the service's cooler now holds the mode and colour chosen in
                // the client.
                Assert.Equal("23,2", Run(CoolerModeOnService, CoolerMode));
            }
            finally
            {
                // A file that did not exist before is deleted rather than left behind.
                if (saved == null) File.Delete(ini); else File.WriteAllText(ini, saved);
            }
        }

        static void HardwarePage()
        {
            frmMain frm = StartClient();
            Click(Find<MyButton>(frm, "btnHardware"));
            // The hardware page is created by the click and found by name in the window's control
            // tree.
            frmyjxx page = frm.Controls.Find("frmyjxx", true).OfType<frmyjxx>().Single();
            Label cpu = Find<Label>(page, "la_cpu1");
            // A reading that contains "MHz" shows live CPU data has reached the page.
            Until(() => cpu.Text.Contains("MHz"));
            Click(Find<MyButton>(frm, "btnDevices"));
            // Switching to the devices page must dispose the hardware page.
            Assert.True(page.IsDisposed);
        }

        [Fact]
        public void HardwarePageShowsLiveCpuReadings()
        {
            Run(null, HardwarePage);
        }

        static void Editor()
        {
            frmMain frm = StartClient();
            // Clicking label4 inside the first screen control opens the editor, which the window
            // exposes as frmedit.
            Click(Find<Label>(Find<AnimationDownCtl>(frm, "animationDownCtl1"), "label4"));
            Assert.True(frm.frmedit.Visible);
            frm.frmedit.Close();
        }

        [Fact]
        public void EditorOpensFromTheEditLabel()
        {
            Run(null, Editor);
        }

        static void Warning()
        {
            frmMain frm = StartClient();
            CheckBox warning = Find<CheckBox>(frm, "checkWarning");
            warning.Checked = true;
            // notifyIcon1 is private to frmMain, so it is read through reflection.
            NotifyIcon icon = (NotifyIcon)typeof(frmMain).GetField("notifyIcon1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
            // This machine's sensors may give no temperature, so the run data's is stood in for.
            FieldInfo cpuTemp = Program.GetField("cpuTemp", Hidden);
            // cpuTemp is set again on every poll in case the client's own readings overwrite it.
            // The blink is seen when the tray icon equals Program's EmptyIcon.
            Until(() => { cpuTemp.SetValue(null, 90f); return icon.Icon == Program.GetProperty("EmptyIcon").GetValue(null); });
            warning.Checked = false;
            // With the warning turned off, the tray icon must settle back on the window's own
            // icon.
            Until(() => icon.Icon == frm.Icon);
        }

        [Fact]
        public void HighTemperatureWarningBlinksTheTrayIcon()
        {
            Run(null, Warning);
        }

        /// <summary>
        /// Program.Main itself, with config.ini's localPort (the service's) and the client's own
        /// default set to another port, where only the status query is answered.
        /// </summary>
        static void MainOnTheConfiguredPort()
        {
            using (var other = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                // The client's default port is pointed at this socket, so only the port from
                // config.ini reaches the real service.
                DllWrapperHelp.localPort = ((IPEndPoint)other.Client.LocalEndPoint).Port;
                // BeginReceive is called once, so this socket answers a single status query with
                // "true" and never reads anything after it.
                other.BeginReceive(ar =>
                {
                    // If the socket is disposed when the test ends, the completing EndReceive
                    // throws ObjectDisposedException, which is swallowed.
                    try
                    {
                        IPEndPoint from = null;
                        other.EndReceive(ar, ref from);
                        byte[] reply = Combination.ToBytes(new Combination(CommandNo.IF_DEVICE_STATUS_READ, CommandDirection.Response, Encoding.UTF8.GetBytes("true")));
                        other.Send(reply, reply.Length, from);
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                }, null);
                // tiles stays -1 unless the timer sees the window, and end caps the wait at 8
                // seconds.
                int tiles = -1, end = Environment.TickCount + 8000;
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                // The timer ticks on Main's message loop every 100 ms, waiting for the shown
                // window to have two tiles or for the deadline. It then closes the window so Main
                // returns.
                timer.Tick += (sender, e) =>
                {
                    frmMain frm = (frmMain)Program.GetProperty("MainWindow").GetValue(null);
                    if (frm != null && frm.Visible && (Tiles(frm).Length == 2 || Environment.TickCount > end))
                    {
                        tiles = Tiles(frm).Length;
                        timer.Stop();
                        frm.Close();
                    }
                };
                timer.Start();
                // Main runs its message loop on this thread and returns once the window closes.
                Program.GetMethod("Main", Hidden).Invoke(null, null);
                // Two tiles mean the device list came from the service on the configured port.
                Assert.Equal(2, tiles);
            }
        }

        [Fact]
        public void MainLinksToTheServiceOnTheConfiguredPort()
        {
            Run(null, MainOnTheConfiguredPort);
        }

        static void PlugAThirdUnit()
        {
            // The new unit is appended to the device file while the service keeps running.
            File.AppendAllText(Path.Combine((string)AppDomain.CurrentDomain.GetData("dir"), "devices.txt"), "unit 2 28 8\n");
            HardwareData.Instance.hostPort = (int)AppDomain.CurrentDomain.GetData("port");
            Assert.True(HardwareData.Instance.Init(0));
            // GetDeviceInfo(200) is polled until it reports unit 2's state as true.
            Until(() => HardwareData.Instance.GetDeviceInfo(200).GetDeviceState(2));
            // Release unlinks this client before its domain is unloaded.
            HardwareData.Instance.Release();
        }

        static void UngroupWithASingleTileSelected()
        {
            frmMain frm = StartClient();
            DeviceControl strip = Find<DeviceControl>(frm, "deviceControl1");
            // Three tiles are units 0 to 2 from the extended device file.
            Until(() => Tiles(frm).Length == 3);
            Tiles(frm)[0].SelectState = Tiles(frm)[1].SelectState = true;
            // AddGroup names the new group with ProductGroup.groupName and merges the two selected
            // tiles into one.
            strip.AddGroup(ProductGroup.groupName);
            Assert.Equal(2, Tiles(frm).Length);
            // The group tile and the third unit's own tile.
            foreach (MyDevice tile in Tiles(frm))
            {
                tile.SelectState = true;
            }
            // With every tile selected, including the single-unit tile, RemoveGroup must still
            // reload the strip back to three tiles.
            strip.RemoveGroup();
            Assert.Equal(3, Tiles(frm).Length);
        }

        [Fact]
        public void UngroupingWithASingleUnitSelectedReloadsTheStrip()
        {
            Run(null, PlugAThirdUnit, UngroupWithASingleTileSelected);
        }

        /// <summary>
        /// The device file is rewritten before StartClient, so the fresh client reads unit 1 at its
        /// new size.
        /// </summary>
        static void SaveInTheEditor()
        {
            // Unit 1 turns 16x8: its height alone matches the 8x28 editor.
            File.WriteAllText(Environment.GetEnvironmentVariable("MATRIXCOMM_DEVICES"), "unit 0 28 8\nunit 1 16 8\nscreen 0 100 8 0A0B0C0D\n");
            StartClient();
            // Waits until the client has picked up unit 1's new width of 16.
            Until(() => DeviceHelp.Instance.GetDeviceWidth(1) == 16);
            using (frmEdit edit = new frmEdit())
            {
                edit.SetMode(8, 28);
                // _lastfileBar is the editor's private file bar, whose Text names the animation
                // being edited.
                FileBar bar = (FileBar)typeof(frmEdit).GetField("_lastfileBar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(edit);
                foreach (ProductInfo product in new[] { ProductInfo.Find(0), ProductInfo.Find(1) })
                {
                    product.AnimationType = 1;
                    // Both units are set to play that animation, so the save has two candidate
                    // units.
                    product.AnimationName = bar.Text;
                }
                // la_save_Click is the editor's private save handler, called directly.
                typeof(frmEdit).GetMethod("la_save_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(edit, new object[] { null, EventArgs.Empty });
                // Channel mask 1: unit 0 alone.
                UntilLogged("DownloadResources 1 28 8 ");
            }
        }

        [Fact]
        public void SavedAnimationReachesOnlyUnitsOfItsSize()
        {
            Run(null, SaveInTheEditor);
        }
    }
}
