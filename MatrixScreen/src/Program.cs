/*
 * Runs the desktop client as a single instance. It connects to the local hardware service and
 * makes sure that service is installed and running, relaunching itself elevated if the current
 * user is not an administrator. It then turns the service's JSON hardware reports into live values
 * that the animation code reads. Three Windows Forms timers, created before the message loop
 * starts, poll the service's run data, watch for changes in the connected devices and report
 * screen orientation to the main window. Settings are read straight into private fields at
 * startup, while the property setters write changes to the INI file and notify the dependent code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MatrixScreen.From;
using System.Runtime.InteropServices;
using System.Reflection;
using MatrixScreen.Class;
using System.IO;
using CydaTro;
using MIVEVOHelpLib;
using Newtonsoft.Json.Linq;
using System.Drawing;
using System.Security.Principal;
using System.ServiceProcess;
using System.Diagnostics;
using CydaTro.Animation;
using UninstallTool;

namespace MatrixScreen
{
    /// <summary>
    /// Holds all process-wide state as static members, so the timers, the hardware callback and the
    /// main window share one copy of the settings and readings.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Backing field for HihtWarning. It starts false and is not loaded from the INI file in
        /// Main, so each run starts with it off until the setter is called.
        /// </summary>
        static bool _hihtWarning = false;

        /// <summary>
        /// Also names the language INI file through languagePath, so it must match a file name in
        /// the application folder.
        /// </summary>
        static string _language = "English";
        static int _temperatureMode = 0;
        /// <summary>
        /// Main fills this directly from RunWhenStart.IsRunStart(), bypassing the setter so that
        /// startup registration is not touched while the program launches.
        /// </summary>
        static bool _isRunStart = false;

        /// <summary>
        /// Public threshold with a default of 80. Nothing in this class changes it.
        /// </summary>
        public static float hihtWarningVal = 80f;
        [DllImport("kernel32.dll")]
        private static extern int GetTickCount();

        static float cpuTemp = 0;
        /// <summary>
        /// Kept in a static field and created only once, so every call builds the tray icon from
        /// the same 32×32 bitmap.
        /// </summary>
        static Bitmap bmp = null;
        static Icon emptyIcon = null;
        /// <summary>
        /// Reflects whatever RunWhenStart.RunStart reports rather than the requested value, so
        /// reading it after a set tells whether the change took effect.
        /// </summary>
        public static bool IsRunStart
        {
            get
            {
                return _isRunStart;
            }
            set
            {
                // Setting the current value does nothing, which avoids repeated
                // startup-registration calls.
                if (_isRunStart == value)
                {
                    return;
                }
                _isRunStart = RunWhenStart.RunStart(value);
            }
        }

        /// <summary>
        /// The setter persists a new language, reloads the AngleInfo texts and tells the main
        /// window to refresh. Setting the current value again skips all three steps.
        /// </summary>
        public static string language
        {
            set
            {
                if (_language == value)
                {
                    return;
                }

                // Assigned before the INI write and the reload, so languagePath already points to
                // the new language file when AngleInfo.Loadlanguage runs.
                _language = value;
                ReadWriteINI.WriteIniData("config", "Language", _language, ReadWriteINI.DefaultPath);
                MatrixScreen.MyControls.AnimationDownCtl.AngleInfo.Loadlanguage();

                // The window may not exist yet (frm is null before Application.Run), and then only
                // the stored setting and AngleInfo change.
                if (frm != null)
                {
                    frm.LanguageChanged();
                }
            }
            get { return _language; }
        }

        public static int TemperatureMode
        {
            // A new mode is saved to the INI file as its decimal text and then passed to the
            // hardware service with 0 as the second argument. An unchanged value returns early
            // without contacting the service.
            set
            {
                if (_temperatureMode == value)
                {
                    return;
                }
                _temperatureMode = value;
                ReadWriteINI.WriteIniData("config", "TemperatureMode", _temperatureMode.ToString(), ReadWriteINI.DefaultPath);
                HardwareData.Instance.SetTemperatureMode(_temperatureMode, 0);
            }
            get { return _temperatureMode; }
        }
        public static string languagePath
        {
            // Builds the path from the application folder and the language name. For example,
            // "English" gives <BaseDirectory>\English.ini.
            get
            {
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.Format(@"{0}.ini", _language));
            }
        }

        public static bool HihtWarning
        {
            // Persists the flag as bool.ToString() text ("True" or "False") only when the value
            // actually changes.
            set
            {
                if (_hihtWarning == value)
                {
                    return;
                }
                _hihtWarning = value;
                ReadWriteINI.WriteIniData("config", "HihtWarning", _hihtWarning.ToString(), ReadWriteINI.DefaultPath);
            }
            get { return _hihtWarning; }
        }
        /// <summary>
        /// 更新路径文件
        /// </summary>
        /// <param name="path"></param>
        private static void UpdateAnimation(string path)
        {
            // Reads every .ani file under path with LoadFile_Back and saves it back to the same
            // file, rewriting each one in place. A file that loads as null is left alone. Any
            // exception stops the loop silently, so the files after it are not processed.
            try
            {
                AnimationFrame frame;
                foreach (FileInfo file in GlobalClass.GetDirectoryFiles(path, "*.ani"))
                {
                    frame = AnimationFrame.LoadFile_Back(file.FullName);
                    if (frame != null)
                    {
                        frame.Save(file.FullName);
                    }
                }
            }
            catch (Exception)
            {

            }

        }


        /// <summary>
        /// Builds the JSON request body. For example, one product with No 2 and RotationAngle 90,
        /// mode 1 and fileName "a.ani" give
        /// {"products":[{"No":2,"RotationAngle":90}],"mode":1,"animationName":"a.ani","light":…,"speed":…,"color":…}.
        /// An empty array gives an empty "products" list, while a null array throws from the
        /// foreach.
        /// </summary>
        public static JObject GetDodwnData(ProductInfo[] products, int mode, int light, int speed, int color, string fileName)
        {
            JObject data = new JObject();
            JArray productArray = new JArray();
            JObject productObject;

            foreach (var t in products)
            {
                productObject = new JObject();
                productObject.Add("No", t.No);
                productObject.Add("RotationAngle", t.RotationAngle);
                productArray.Add(productObject);
            }
            data.Add("products", productArray);
            data.Add("mode", mode);
            data.Add("animationName", fileName);
            data.Add("light", light);
            data.Add("speed", speed);
            data.Add("color", color);

            return data;
        }

        /// <summary>
        /// 寻找已经打开的此程序的进程 找到返回该进程否则返回NULL
        /// </summary>
        /// <returns></returns>
        public static Process RunningInstance()
        {
            //获取当前进程
            Process currentProcess = Process.GetCurrentProcess();
            // Only processes with the same name as this one are candidates. The first match whose
            // Id differs is returned, provided that the executing assembly's location, with '/'
            // turned into '\', equals that process's main-module path.
            foreach (Process process in Process.GetProcessesByName(currentProcess.ProcessName))
            {
                string fileName;
                try
                {
                    fileName = process.MainModule.FileName;
                }
                catch
                {
                    // Another user's process cannot be read without rights, so it is not this copy.
                    continue;
                }
                /*
                 * 检测是否需要唤醒已经存在的程序的主窗口
                 * 条件：
                 * 1. 发现新的进程的 id 与当前进程的 Id 不同
                 * 2. 新的进程名称为当前文件的名称
                */

                if (process.Id != currentProcess.Id
                    &&
                        Assembly.GetExecutingAssembly().Location.Replace("/", "\\") ==
                        fileName
                    /* 比较完整路径适配多用户 上一行仅比较进程名 
                     * Assembly.GetExecutingAssembly().Location 为获取启动文件的完整路径
                     * fileName 为找到的进程的启动文件的完整路径
                     * 替换的作用为统一路径的切分符号统一
                     * */)
                {
                    //如果发现同名的进程 且该进程非当前进程 则返回之
                    return process;
                }
            }
            //默认返回Null
            return null;
        }

        /// <summary>
        /// 显示运行中程序的窗体 当 out 参数 process 有值时
        /// </summary>
        /// <param name="process"></param>
        private static void HandleRunningInstance(Process process, string windowName)
        {
            //Process.MainWindowHandle在某些情况下会返回null 因此采用其他方法枚举窗口标题来获取窗口句柄
            IntPtr MainWindowHandle;
            // Any failure while finding or activating the window is swallowed, and Main still
            // returns afterwards, so the second copy always exits.
            try
            {
                // When the process reports no main window handle, the handle is looked up by
                // process name and window title instead.
                if (process.MainWindowHandle == IntPtr.Zero)
                {
                    MainWindowHandle = MatrixScreen.Class.ProessMessage.GetProcessHandle(process.ProcessName, windowName);
                }
                else
                {
                    MainWindowHandle = process.MainWindowHandle;
                }
                // The window is restored first and then brought to the front, so a minimised
                // instance becomes visible before it gets focus.
                MatrixScreen.Class.ProessMessage.ShowWindowAsync(MainWindowHandle, 1);
                MatrixScreen.Class.ProessMessage.SetForegroundWindow(MainWindowHandle);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 空图标
        /// </summary>
        public static Icon EmptyIcon
        {
            get { return emptyIcon; }
        }

        public static float CpuTemp
        {
            get
            {
                return cpuTemp;
            }
        }
        /// <summary>
        /// Set by the using block in Main. It stays null until the form is constructed, and the
        /// timers and setters check for that before calling the form.
        /// </summary>
        static frmMain frm = null;
        public static frmMain MainWindow
        {
            get { return frm; }
        }

        /// <summary>
        /// 创建托盘的空图标
        /// </summary>
        private static void CreatEmptyIcon()
        {
            try
            {
                // Creates the icon at most once. Later calls return immediately and keep the
                // existing icon.
                if (emptyIcon != null)
                {
                    return;
                }
                if (bmp == null)
                {
                    bmp = new Bitmap(32, 32);
                }
                //创建空图标
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    // Clearing to Color.Transparent leaves every pixel fully transparent, which
                    // gives an icon that shows nothing.
                    g.Clear(Color.Transparent);
                }
                emptyIcon = Icon.FromHandle(bmp.GetHicon());

            }
            catch
            {
            }
        }

        /// <summary>
        /// The three timers are created lazily, each behind a null check, so calling their setup
        /// methods again does not add a second Tick handler.
        /// </summary>
        static System.Windows.Forms.Timer timerCheckOnlineDevice = null;
        static System.Windows.Forms.Timer timerRunData = null;
        static System.Windows.Forms.Timer timeGetDevices = null;
        /// <summary>
        /// Snapshot of the device-info bytes from the previous tick. The next tick compares against
        /// it, and it is null until the first tick has run.
        /// </summary>
        static byte[] _deviceInfo = null;
        /// <summary>
        /// Invoked on the UI thread by the device-watch timer, at most once per tick, when the
        /// device bytes change. It stays null unless a subscriber assigns it.
        /// </summary>
        public static Action CheckOnlineDevice_Update = null;
        /// <summary>
        /// One dictionary per device found on the first tick, with the keys "no", "width" and
        /// "height" holding decimal strings.
        /// </summary>
        public static List<Dictionary<string, string>> listdevice = new List<Dictionary<string, string>>();
        /// <summary>
        /// Returns true only once the service answers CheckService. Returning false means Main must
        /// quit, either because an elevated copy was launched or because the service could not be
        /// reached.
        /// </summary>
        public static bool StartService()
        {
            try
            {
                string ServiceName = "MatrixSereen X-Astra-Green2 Service";
                // A service that already responds needs no elevation and no control, so the quick
                // 100 check comes first.
                if (HardwareData.Instance.CheckService(100))
                {
                    return true;
                }

                // Installing and starting the service needs administrator rights. Without them,
                // the program starts itself again with the "runas" verb and this copy gives up
                // with false.
                if (!new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator))
                {
                    ProcessStartInfo processInfo = new ProcessStartInfo
                    {
                        UseShellExecute = true,
                        WorkingDirectory = Environment.CurrentDirectory,
                        FileName = Application.ExecutablePath,
                        Verb = "runas"
                    };
                    Process.Start(processInfo);
                    return false;
                }

                ServiceController sc = ServicesHelp.GetService(ServiceName);
                // A missing service is installed from the executable in the application folder and
                // then looked up again. A failed install throws, and the catch below shows the
                // message and returns false.
                if (sc == null)
                {
                    if (!ServicesHelp.Install(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MatrixSereen X-Astra-Green2 Service.exe")))
                    {
                        throw new Exception("软件不服务存在,重新加载失败");
                    }

                    sc = ServicesHelp.GetService(ServiceName);
                }

                // A service that is still stopping cannot be started, so this polls every 10 ms,
                // calling Refresh to update Status, until the stop completes.
                while (sc.Status == ServiceControllerStatus.StopPending)
                {
                    Thread.Sleep(10);
                    sc.Refresh();
                }

                // Start is called only when the service is neither starting nor running, so an
                // already running service is not started twice.
                if (sc.Status != ServiceControllerStatus.StartPending && sc.Status != ServiceControllerStatus.Running)
                {
                    sc.Start();
                }
                // Waits out StartPending by taking a fresh controller from ServicesHelp every 10
                // ms instead of refreshing the old one.
                while (sc.Status == ServiceControllerStatus.StartPending)
                {
                    Thread.Sleep(10);
                    sc = ServicesHelp.GetService(ServiceName);
                }
                int currTicks = Environment.TickCount;

                // Even with the service running, it may not answer at once, so CheckService is
                // retried for up to 5000 ms with 50 ms pauses (about 100 tries) before giving up.
                while (Environment.TickCount - currTicks < 5000)
                {
                    if (HardwareData.Instance.CheckService(100))
                    {
                        return true;
                    }
                    Thread.Sleep(50);
                }
                return false;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }

        }
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>

        [STAThread]
        static void Main()
        {
            try
            {
                // These must run before any window is created, because
                // SetCompatibleTextRenderingDefault throws once a form exists.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                //检测程序是否运行 true 为 运行中的程序 且返回其进程信息
                var process = RunningInstance();
                // When another copy is found, its window is shown and focused and this copy exits
                // before it touches the service or the settings.
                if (process != null)
                {
                    HandleRunningInstance(process, "MatrixScreen");
                    return;
                }

                int defaultPort = DllWrapperHelp.localPort;
                // The configured localPort is parsed from the INI file, with
                // DllWrapperHelp.localPort as the default.
                if (int.TryParse(ReadWriteINI.ReadIniData("config", "localPort", defaultPort.ToString(), ReadWriteINI.DefaultPath), out defaultPort))
                {
                    HardwareData.Instance.hostPort = defaultPort;
                }
                HardwareData.Instance.hostIP = "127.0.0.1";
                // Subscribed before Init and before any data request, so every reply from the
                // service reaches CallBack_Recv.
                HardwareData.Instance.callBack += CallBack_Recv;
                // When the local channel cannot be set up, it is released again and startup stops,
                // since nothing else works without it.
                if (!HardwareData.Instance.Init(0))
                {
                    HardwareData.Instance.Release();
                    MessageBox.Show("本地通信初始化失败");
                    return;
                }
                if (!StartService())
                {
                    HardwareData.Instance.Release();
                    return;
                }
                // The settings go straight into the fields rather than through the setters, so
                // loading them neither writes the INI file back nor calls the services.
                _isRunStart = RunWhenStart.IsRunStart();
                _language = ReadWriteINI.ReadIniData("config", "Language", _language, ReadWriteINI.DefaultPath);
                // A missing or non-numeric TemperatureMode entry leaves the mode at 0.
                if (!int.TryParse(ReadWriteINI.ReadIniData("config", "TemperatureMode", "", ReadWriteINI.DefaultPath), out _temperatureMode))
                {
                    TemperatureMode = 0;
                }
                // The default device and group names come from the language file, so languagePath
                // must be resolved after _language has been read.
                ProductInfo.defDeviceName = ReadWriteINI.ReadIniData("Product", "deviceName", ProductInfo.defDeviceName, languagePath);
                ProductGroup.groupName = ReadWriteINI.ReadIniData("Product", "groupName", ProductGroup.groupName, languagePath);
                FromHelp.LoadPrivateFontCollection(AppDomain.CurrentDomain.BaseDirectory + @"Font\");

                string parentPath = Path.GetDirectoryName(ProductInfo.DefaultPath);
                if (!Directory.Exists(parentPath))
                {
                    GlobalClass.CreatDirectory(parentPath);
                }
                // With no product file yet, each product returned by GetAllProduct is saved to
                // create one. Otherwise GetAllProduct is only called to load the existing data.
                if (!File.Exists(ProductInfo.DefaultPath))
                {
                    var tree = ProductInfo.GetAllProduct();
                    foreach (var item in tree)
                    {
                        item.Save();
                    }
                }
                else
                {
                    ProductInfo.GetAllProduct();
                }

                // Hardware data is requested once here, and after that the run-data timer asks for
                // fresh readings every second.
                HardwareData.Instance.GetHardwareData(0);
                GetRunData();
                GetCheckOnlineDevice();
                GetDevices();
                CreatEmptyIcon();

                #region 异常处理
                /*
                  * 1.MainForm（主窗体）未 new出来
                    2.Dispose()之后，再去调用Application.Run() 异常
                    3.Form被Dispose()之后，再进用Show()方法，弹出异常
                */
                //创建消息循环
                try
                {
                    // Captures the current thread's synchronization context for AnimationRealtime,
                    // on the UI thread and before the message loop starts.
                    AnimationRealtime.synchronization = SynchronizationContext.Current;
                    // The using block disposes the form once Application.Run returns, while frm
                    // keeps pointing at the disposed form afterwards.
                    using (frm = new frmMain())
                    {
                        Application.Run(frm);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                #endregion
                // Runs even when the form throws, because the inner catch shows the error, so the
                // service channel is released on every normal exit path.
                HardwareData.Instance.Release();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Starts a 500 ms UI timer that compares the device-info bytes with the previous snapshot
        /// and raises CheckOnlineDevice_Update when they differ.
        /// </summary>
        private static void GetCheckOnlineDevice()
        {
            if (timerCheckOnlineDevice == null)
            {
                // The window builds its strip from this first buffer, since the timer's first tick
                // only takes the snapshot and raises no update.
                DeviceHelp.Instance.deviceInfo = HardwareData.Instance.GetDeviceInfo(200) ?? DeviceHelp.Instance.deviceInfo;
                timerCheckOnlineDevice = new System.Windows.Forms.Timer();
                timerCheckOnlineDevice.Interval = 500;

                timerCheckOnlineDevice.Tick += (object sender, EventArgs e) =>
                {
                    try
                    {
                        // The client never opens the device: the online buffer is the service's,
                        // and the last one stays when a reply is late.
                        DeviceHelp.Instance.deviceInfo = HardwareData.Instance.GetDeviceInfo(200) ?? DeviceHelp.Instance.deviceInfo;
                        var data = DeviceHelp.Instance.deviceInfo;
                        bool isRefresh = false;
                        // Only the first tick fills listdevice, with every index from 0 to 13
                        // whose state is set. That tick never raises the update, because there is
                        // no snapshot to compare with yet.
                        if (_deviceInfo == null)
                        {
                            Dictionary<string, string> dic = null;
                            for (int i = 0; i < 14; i++)
                            {
                                if (DeviceInfoHelp.GetDeviceState(data, i))
                                {
                                    dic = new Dictionary<string, string>();
                                    dic.Add("no", i.ToString());
                                    dic.Add("width", DeviceInfoHelp.GetDeviceWidth(data, i).ToString());
                                    dic.Add("height", DeviceInfoHelp.GetDeviceHeight(data, i).ToString());
                                    listdevice.Add(dic);
                                }
                            }
                        }
                        //检测是否更新 刷新设备
                        if (_deviceInfo != null)
                        {
                            // A difference in either of the first two bytes counts as a change
                            // without checking the individual devices.
                            if (_deviceInfo[0] != data[0] || _deviceInfo[1] != data[1])
                            {
                                isRefresh = true;
                            }
                            else
                            {
                                // Otherwise each of the 14 slots is compared by state, then width,
                                // then height, and the loop stops at the first difference. For
                                // example, slot 3 going from width 32 to width 64 sets isRefresh
                                // and ends the loop.
                                for (int i = 0; i < 14; i++)
                                {
                                    if (DeviceInfoHelp.GetDeviceState(_deviceInfo, i) != DeviceInfoHelp.GetDeviceState(data, i))
                                    {
                                        isRefresh = true;
                                        break;
                                    }
                                    else if (DeviceInfoHelp.GetDeviceWidth(_deviceInfo, i) != DeviceInfoHelp.GetDeviceWidth(data, i))
                                    {
                                        isRefresh = true;
                                        break;
                                    }
                                    else if (DeviceInfoHelp.GetDeviceHeight(_deviceInfo, i) != DeviceInfoHelp.GetDeviceHeight(data, i))
                                    {
                                        isRefresh = true;
                                        break;
                                    }
                                }
                            }
                            if (isRefresh)
                            {
                                if (CheckOnlineDevice_Update != null)
                                {
                                    CheckOnlineDevice_Update();
                                }
                            }
                        }

                        // Stored on every successful tick, so the next comparison is always
                        // against the most recent data.
                        _deviceInfo = data;

                    }
                    catch
                    {

                    }
                };

                timerCheckOnlineDevice.Enabled = true;
            }
        }
        /// <summary>
        /// Starts a 1 s UI timer that checks screens 0 and 1 and passes two orientation flags to
        /// the main window.
        /// </summary>
        private static void GetDevices()
        {

            if (timeGetDevices == null)
            {
                timeGetDevices = new System.Windows.Forms.Timer();
                timeGetDevices.Interval = 1000;
                timeGetDevices.Tick += (object sender, EventArgs e) =>
                {
                    try
                    {
                        DeviceHelp.Instance.pDeviceInfo = HardwareData.Instance.GetDeviceInfo2(200) ?? DeviceHelp.Instance.pDeviceInfo;
                        var data = DeviceHelp.Instance.pDeviceInfo;
                        bool isVTranform = false;//竖换横
                        bool isHTranform = false;//横换竖
                        #region 设备数量发生改变
                        int type = 0;
                        int width = 0;
                        int height = 0;
                        byte[] uuid = null;
                        // Both screens are checked and the flags are only ever set, never cleared,
                        // so one screen can set isVTranform and the other isHTranform in the same
                        // tick.
                        for (int i = 0; i < 2; i++)
                        {
                            if (DeviceInfoHelp.GetScreenPixel(data, i, out type, out width, out height, out uuid))
                            {
                                // isVTranform needs a width of exactly 100 with a height of 8,
                                // and isHTranform needs a width of exactly 24 with a height of
                                // 24. Any other combination leaves both flags false.
                                if (width == 100 && height == 8)
                                {
                                    isVTranform = true;
                                }
                                else if (width == 24 && height == 24)
                                {
                                    isHTranform = true;
                                }
                            }
                        }
                        // The flags are sent on every tick, including both false, so the window
                        // always gets the current state.
                        if (frm != null)
                        {
                            frm.SetNewProductState(isHTranform, isVTranform);
                        }
                        #endregion

                    }
                    catch
                    {

                    }
                };
                timeGetDevices.Enabled = true;
            }
        }

        /// <summary>
        /// Starts a 1 s UI timer that asks the service for run data. The reply arrives later
        /// through CallBack_Recv, not from this call.
        /// </summary>
        private static void GetRunData()
        {
            if (timerRunData == null)
            {
                timerRunData = new System.Windows.Forms.Timer();
                timerRunData.Interval = 1000;
                timerRunData.Tick += (object sender, EventArgs e) =>
                {
                    try
                    {
                        HardwareData.Instance.GetRunData(0);
                    }
                    catch
                    {

                    }
                };

                timerRunData.Enabled = true;
            }
        }

        /// <summary>
        /// Raw JSON text of the latest run-data message, or an empty string when the message had no
        /// data.
        /// </summary>
        public static string runDataTxt { get; private set; }
        public static string staticDataTxt { get; private set; }

        /// <summary>
        /// Handles both hardware message types by parsing their JSON arrays into AnimationRealtime
        /// values. Any parse failure or missing key ends the handler in the catch and skips the
        /// rest of that message.
        /// </summary>
        private static void CallBack_Recv(ICombination command)
        {
            try
            {
                if (command.Cmd == CommandNo.CMD_HardwareData_Static)
                {
                    if (command.Data != null)
                    {
                        staticDataTxt = Encoding.UTF8.GetString(command.Data);
                    }
                    else
                    {
                        // Empty data becomes "", which JArray.Parse rejects, so the message ends
                        // in the catch with no values changed.
                        staticDataTxt = "";
                    }

                    JArray array = JArray.Parse(staticDataTxt);
                    HardwareDataInfo.DataItem item = null;
                    foreach (JObject jo in array)
                    {
                        item = HardwareDataInfo.DataItem.ToHardwareDataItem(jo.ToString());
                        if (item.DataType == HardwareDataInfo.DataType.CPU)
                        {
                            continue;
                        }
                        if (item.DataType == HardwareDataInfo.DataType.Motherboard)
                        {
                            continue;
                        }
                        if (item.DataType == HardwareDataInfo.DataType.MEM)
                        {
                            continue;
                        }
                        if (item.DataType == HardwareDataInfo.DataType.GPU)
                        {
                            continue;
                        }
                        //ramSize
                        if (item.DataType == HardwareDataInfo.DataType.RAM)
                        {
                            float ram = 0;
                            if (item.Size > 0)
                            {
                                foreach (Dictionary<string, object> pro in item)
                                {
                                    ram += float.Parse(pro["Capacity"].ToString());
                                }
                            }
                            AnimationRealtime.ramSize = ram;
                            continue;
                        }
                        if (item.DataType == HardwareDataInfo.DataType.Fan)
                        {
                            continue;
                        }

                    }
                }
                else if (command.Cmd == CommandNo.CMD_HardwareData_Run)
                {
                    if (command.Data != null)
                    {
                        runDataTxt = Encoding.UTF8.GetString(command.Data);
                    }
                    else
                    {
                        runDataTxt = "";
                    }
                    JArray array = JArray.Parse(runDataTxt);
                    float clock;//频率
                    float load;//负载
                    float temperature;//温度
                    HardwareDataInfo.DataItem item = null;
                    foreach (JObject jo in array)
                    {
                        item = HardwareDataInfo.DataItem.ToHardwareDataItem(jo.ToString());
                        //cpuClock
                        //cpuLoad
                        //cpuTemp
                        if (item.DataType == HardwareDataInfo.DataType.CPU)
                        {
                            foreach (Dictionary<string, object> pro in item)
                            {
                                // Only the entry whose name is exactly "packge" supplies the CPU
                                // clock, load and temperature. If no entry matches, the previous
                                // values stay.
                                if (pro["name"].ToString() == "packge")
                                {
                                    clock = float.Parse(pro["clock"].ToString());
                                    load = float.Parse(pro["load"].ToString());
                                    temperature = float.Parse(pro["temperature"].ToString());
                                    AnimationRealtime.cpuClock = clock;
                                    AnimationRealtime.cpuLoad = load;
                                    AnimationRealtime.cpuTemp = temperature;
                                    cpuTemp = temperature;
                                    break;
                                }
                            }
                            continue;
                        }
                        if (item.DataType == HardwareDataInfo.DataType.Motherboard)
                        {
                            continue;
                        }
                        //gpuClock
                        //gpuLoad
                        //gpuTemp
                        if (item.DataType == HardwareDataInfo.DataType.GPU)
                        {
                            // Only the first GPU entry is read, so any further GPUs are ignored.
                            if (item.Size > 0)
                            {
                                clock = float.Parse(item[0]["clock"].ToString());
                                load = float.Parse(item[0]["load"].ToString());
                                temperature = float.Parse(item[0]["temperature"].ToString());
                                AnimationRealtime.gpuClock = clock;
                                AnimationRealtime.gpuLoad = load;
                                AnimationRealtime.gpuTemp = temperature;
                            }
                            continue;
                        }
                        //ramUseSiize
                        if (item.DataType == HardwareDataInfo.DataType.RAM)
                        {
                            // "Memory" is read as a percentage of ramSize. For example, 25 with
                            // ramSize 16384 gives 4096. Until static data has set ramSize, the
                            // step is skipped and the used size keeps its old value.
                            if (item.Size > 0 && AnimationRealtime.ramSize != 0)
                            {
                                load = float.Parse(item[0]["Memory"].ToString());

                                AnimationRealtime.ramUseSiize = load / 100f * AnimationRealtime.ramSize;
                            }
                            continue;
                        }
                        if (item.DataType == HardwareDataInfo.DataType.MEM)
                        {
                            continue;
                        }
                        if (item.DataType == HardwareDataInfo.DataType.Fan)
                        {
                            // The fan value is the highest speed that parses. For example, "1200",
                            // "n/a" and "900" give 1200. With no entries it becomes 0.
                            float max = 0;
                            if (item.Size > 0)
                            {
                                float outSpeed = 0;
                                foreach (Dictionary<string, object> pro in item)
                                {
                                    if (float.TryParse(pro["speed"].ToString(), out outSpeed))
                                    {
                                        max = Math.Max(outSpeed, max);
                                    }
                                }
                            }

                            AnimationRealtime.fanRPM = max;
                        }
                    }
                }
            }
            catch
            {

            }
        }
    }
}
