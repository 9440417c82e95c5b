/*
 * Tests the desktop client's settings and controls. Product and group settings are written in one
 * AppDomain and read back in another, as after a restart. The client's device polling runs against
 * a live service, and the run-at-start toggle is set and read back. Several WinForms controls are
 * driven by setting properties or by calling protected and private members through reflection.
 * Each isolated run receives its input through AppDomain data under a name and returns a "result"
 * string, because statics such as ProductInfo.DefaultPath belong to one domain. StartService and
 * StopService are also used by the main-window tests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CydaTro;
using MIVEVOHelpLib;
using MatrixScreen.Class;
using MatrixScreen.From;
using MatrixScreen.MyControls;
using Xunit;

// The service and client tests share this process's singletons (HardwareData, DeviceHelp) and the
// device stand-in's MATRIXCOMM_DEVICES, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MatrixScreen.Tests
{
    public class ClientTests
    {
        /// <summary>
        /// One start of the program in its own AppDomain (own statics, as a new process), e.g. on the
        /// given product.ini, so the product and group lists are read afresh, as after a restart.
        /// </summary>
        static string Run(string name, object value, CrossAppDomainDelegate job)
        {
            // Reusing this domain's setup lets the new domain load the same test and program
            // assemblies.
            AppDomain domain = AppDomain.CreateDomain("run", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData(name, value);
                // DoCallBack runs the static job inside the new domain, where it reads the value
                // back under the same name.
                domain.DoCallBack(job);
                return (string)domain.GetData("result");
            }
            finally
            {
                // Unloading in finally discards the domain's statics even when the job throws, so
                // the next Run starts clean.
                AppDomain.Unload(domain);
            }
        }

        static void ChangeSettings()
        {
            // Setting the path first points every later ProductInfo and ProductGroup call at the
            // temporary file.
            ProductInfo.DefaultPath = (string)AppDomain.CurrentDomain.GetData("ini");
            // Saving every product first writes them all to the new file, so the later read can
            // find each one.
            foreach (var item in ProductInfo.GetAllProduct())
            {
                item.Save();
            }
            ProductInfo p0 = ProductInfo.Find(0);
            p0.Temperature0 = 30;
            p0.Temperature1 = 70;
            p0.Save();
            // After Save, so that only the setters write these.
            ProductGroup group = ProductGroup.AddGroup("G");
            // ShowName and the group changes are expected to persist through their setters alone.
            // p0 is grouped and then ungrouped, so after the restart it must have no group while
            // product 1 keeps group G.
            p0.ShowName = "Name0";
            p0.Group = group;
            p0.Group = null;
            ProductInfo.Find(1).Group = group;
            p0.AnimationType = 1;
            p0.AnimationColor = 3;
            // Moving product 2 to position 0 makes it the first product listed, which ReadSettings
            // reports as its last value.
            ProductInfo.Find(2).SetSort(0);
        }

        static void ReadSettings()
        {
            ProductInfo.DefaultPath = (string)AppDomain.CurrentDomain.GetData("ini");
            ProductInfo p0 = ProductInfo.Find(0);
            // The null-conditional on product 1's group yields an empty field rather than an
            // exception if the group was not kept.
            AppDomain.CurrentDomain.SetData("result", string.Join(",", p0.ShowName, p0.Group == null, ProductInfo.Find(1).Group?.Name,
                p0.Temperature0, p0.Temperature1, p0.AnimationType, p0.AnimationColor, ProductInfo.GetAllProduct()[0].No));
        }

        [Fact]
        public void ProductAndGroupSettingsSurviveARestart()
        {
            string ini = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "-product.ini");
            try
            {
                Run("ini", ini, ChangeSettings);
                // The expected values, in order: the name, p0 without a group, p1's group, the two
                // temperatures, the animation type and colour, and product 2 listed first.
                Assert.Equal("Name0,True,G,30,70,1,3,2", Run("ini", ini, ReadSettings));
            }
            finally
            {
                File.Delete(ini);
            }
        }

        /// <summary>
        /// The service as TaltaRa starts it, in the domain this runs in; its port goes to "port".
        /// </summary>
        internal static void StartService()
        {
            CydaTroHelp service = new CydaTroHelp();
            Assert.True(service.Start("test"));
            // The service object is kept in the domain's data so that StopService, run later on
            // the same domain, can stop it.
            AppDomain.CurrentDomain.SetData("service", service);
            // The port is read after Start, so it is the port the service is actually using.
            AppDomain.CurrentDomain.SetData("port", DllWrapperHelp.localPort);
        }

        internal static void StopService()
        {
            ((CydaTroHelp)AppDomain.CurrentDomain.GetData("service")).Stop();
        }

        /// <summary>
        /// The client as Program runs it: linked to the service's port, its 500 ms and 1 s timers
        /// started, messages pumped until listdevice and the screen buffer are filled.
        /// </summary>
        static void RunClient()
        {
            HardwareData.Instance.hostPort = (int)AppDomain.CurrentDomain.GetData("port");
            HardwareData.Instance.Init(0);
            Type program = typeof(frmMain).Assembly.GetType("MatrixScreen.Program");
            // Both are private static methods of Program, reached through reflection; listdevice
            // is the public static list that the polling fills.
            program.GetMethod("GetCheckOnlineDevice", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            program.GetMethod("GetDevices", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            var listdevice = (List<Dictionary<string, string>>)program.GetField("listdevice").GetValue(null);
            int type, width = 0, height = 0;
            byte[] uuid;
            // Polls for up to 3 seconds, pumping messages so timer ticks and replies are handled,
            // until listdevice holds a unit and screen 1 reports a non-zero width.
            for (int end = Environment.TickCount + 3000; Environment.TickCount < end && (listdevice.Count == 0 || width == 0);)
            {
                Application.DoEvents();
                Thread.Sleep(20);
                DeviceHelp.Instance.pDeviceInfo.GetScreenPixel(1, out type, out width, out height, out uuid);
            }
            HardwareData.Instance.Release();
            // Each unit is written as no:widthxheight, for example "0:28x8".
            AppDomain.CurrentDomain.SetData("result", string.Join(" ", listdevice.Select(d => d["no"] + ":" + d["width"] + "x" + d["height"]))
                + ", row of 3: " + DeviceHelp.Instance.GetScreenRow(3) + ", screen 1: " + width + "x" + height);
        }

        [Fact]
        public void ClientTimersListTheServicesUnitsAndScreens()
        {
            string devices = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "-devices.txt");
            // Each line gives a unit number with width and height, or a screen with number, width,
            // height and a fourth value; the device layer reads this file through
            // MATRIXCOMM_DEVICES.
            File.WriteAllText(devices, "unit 0 28 8\nunit 3 16 16\nscreen 1 100 8 0A0B0C0D\n");
            // The old value is kept so the finally block can restore this process-wide variable.
            string before = Environment.GetEnvironmentVariable("MATRIXCOMM_DEVICES");
            Environment.SetEnvironmentVariable("MATRIXCOMM_DEVICES", devices);
            // Service and client each in their own domain: each has its own DeviceHelp, as two
            // processes would.
            AppDomain service = AppDomain.CreateDomain("service", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                service.DoCallBack(StartService);
                // Expected: units 0 and 3 with their sizes from the file, 16 as unit 3's row, and
                // screen 1 as 100 by 8.
                Assert.Equal("0:28x8 3:16x16, row of 3: 16, screen 1: 100x8", Run("port", service.GetData("port"), RunClient));
            }
            finally
            {
                // The service is stopped before its domain is unloaded, while its objects still
                // exist.
                service.DoCallBack(StopService);
                AppDomain.Unload(service);
                Environment.SetEnvironmentVariable("MATRIXCOMM_DEVICES", before);
                File.Delete(devices);
            }
        }

        [Fact]
        public void RunWhenStartRoundTripsThroughTheRunKey()
        {
            // The current setting is saved so the finally block leaves it as it was.
            bool before = RunWhenStart.IsRunStart();
            try
            {
                // RunStart returns the state it has just set, true after enabling and false after
                // disabling, and IsRunStart reads the same state back.
                Assert.True(RunWhenStart.RunStart(true));
                Assert.True(RunWhenStart.IsRunStart());
                Assert.False(RunWhenStart.RunStart(false));
                Assert.False(RunWhenStart.IsRunStart());
            }
            finally
            {
                RunWhenStart.RunStart(before);
            }
        }

        [Fact]
        public void BackspaceUndoesTheLastStrokeOnlyWhenTypedInTheEditor()
        {
            // Fonts are loaded from the Font folder beside the test binaries before the editor
            // form is built.
            FromHelp.LoadPrivateFontCollection(AppDomain.CurrentDomain.BaseDirectory + @"Font\");
            using (frmEdit frm = new frmEdit())
            using (frmSaveFile save = new frmSaveFile())
            {
                frm.SetMode(8, 28);
                frm.Show();
                Application.DoEvents();
                EditAnimation grid = (EditAnimation)frm.Controls.Find("editAnimation1", true)[0];
                grid.SetGridColor(3, 3, Color.Red);
                // 0x0101 is the Windows WM_KEYUP message, here carrying Backspace as its key code.
                Message up = Message.Create(frm.Handle, 0x0101, (IntPtr)Keys.Back, IntPtr.Zero);
                // The message loop hands every message to the installed filters first.
                Assert.False(Application.FilterMessage(ref up));
                // The key-up sent to the form undid the red stroke, leaving alpha 0. FilterMessage
                // returning false means the message was not swallowed.
                Assert.Equal(0, grid.GetGridColor(3, 3).A);
                // Typed in the save-as box, the key is that box's alone.
                grid.SetGridColor(3, 3, Color.Red);
                // The save box is shown owned by the editor, so the editor's filter is still
                // installed while the text box holds focus.
                save.Show(frm);
                TextBox name = save.Controls.OfType<TextBox>().Single();
                name.Focus();
                Application.DoEvents();
                Assert.True(name.Focused);
                up = Message.Create(name.Handle, 0x0101, (IntPtr)Keys.Back, IntPtr.Zero);
                Application.FilterMessage(ref up);
                // An alpha of 255 shows the stroke survived the Backspace.
                Assert.Equal(255, grid.GetGridColor(3, 3).A);
            }
        }

        [Fact]
        public void DeletingAFrameLoadsTheFrameNowSelected()
        {
            FromHelp.LoadPrivateFontCollection(AppDomain.CurrentDomain.BaseDirectory + @"Font\");
            using (frmEdit frm = new frmEdit())
            {
                frm.SetMode(8, 28);
                frm.Show();
                EditAnimation grid = (EditAnimation)frm.Controls.Find("editAnimation1", true)[0];
                AnimationPic pic = (AnimationPic)frm.Controls.Find("animationPic1", true)[0];
                // Frames 1-4, frame n marked in column n.
                for (int n = 0; n < 4; n++)
                {
                    // The editor starts with one frame, so frames are added only from the second
                    // onward; each frame, once selected, gets its own mark.
                    if (n > 0) pic.AddData(null, n);
                    pic.SelectIndex = n;
                    grid.SetGridColor(0, n, Color.Red);
                }
                pic.SelectIndex = 2;
                // la_remove_Click is the remove label's private click handler, called directly
                // with a null sender.
                typeof(frmEdit).GetMethod("la_remove_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { null, EventArgs.Empty });
                // After deleting frame index 2, the former index 3 slides into the selection, so
                // column 2 reads dark and column 3 lit.
                Assert.Equal(new[] { 0, 255 }, new[] { grid.GetGridColor(0, 2).A, grid.GetGridColor(0, 3).A }.Select(a => (int)a));
            }
        }

        [Fact]
        public void TileComesBackToItsPlaceAfterMinMaxAndNone()
        {
            using (MyDevice tile = new MyDevice())
            {
                tile.Location = new Point(100, 100);
                // Passing through both Min and Max before None checks that the stored location
                // survives two size changes in a row.
                tile.Mode = MyDevice.ShowMode.Min;
                tile.Mode = MyDevice.ShowMode.Max;
                tile.Mode = MyDevice.ShowMode.None;
                Assert.Equal(new Point(100, 100), tile.Location);
            }
        }

        [Fact]
        public void LiftedGroupOfFourDrawsItsFourPictures()
        {
            // These are the same ProductInfo objects other tests use, so their images are painted
            // red here and cleared again in finally.
            ProductInfo[] products = ProductInfo.GetAllProduct().Take(4).ToArray();
            try
            {
                foreach (ProductInfo p in products)
                {
                    using (Graphics g = Graphics.FromImage(p.Image)) g.Clear(Color.Red);
                }
                using (MyDevice tile = new MyDevice())
                using (Bitmap shot = new Bitmap(tile.Width, tile.Height))
                using (Graphics g = Graphics.FromImage(shot))
                {
                    tile.SetProducts(products);
                    tile.Mode = MyDevice.ShowMode.Min;
                    // OnPaint is protected, so it is invoked through reflection to draw into the
                    // bitmap instead of onto the screen.
                    typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tile, new object[] { new PaintEventArgs(g, tile.ClientRectangle) });
                    // The centres of the four cells of the 160 by 123 tile.
                    Assert.All(new[] { new Point(48, 30), new Point(112, 30), new Point(48, 80), new Point(112, 80) },
                        c => Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(c.X, c.Y).ToArgb()));
                }
            }
            finally
            {
                foreach (ProductInfo p in products)
                {
                    using (Graphics g = Graphics.FromImage(p.Image)) g.Clear(Color.Transparent);
                }
            }
        }

        [Fact]
        public void DeviceCollectStaysOnItsPagesWithEightProducts()
        {
            using (MyDeviceCollect collect = new MyDeviceCollect())
            {
                collect.SetProductInfos(ProductInfo.GetAllProduct().Take(8).ToArray());
                // Index 2 is requested with eight products loaded, and the control reports 0
                // afterwards.
                collect.SelectIndex = 2;
                Assert.Equal(0, collect.SelectIndex);
            }
        }

        static void RenameAnimationFile()
        {
            // This runs inside Run's fresh domain, so the device info and product settings set
            // here do not reach other tests.
            string dir = (string)AppDomain.CurrentDomain.GetData("dir");
            ProductInfo.DefaultPath = Path.Combine(dir, "product.ini");
            string file = Path.Combine(dir, "old.ani");
            File.WriteAllText(file, "{}");
            // Unit 0 is 28 by 8 as the row and column, unit 1 only as wide.
            byte[] info = new byte[115];
            info[1] = 3;
            info[7] = 28; info[8] = 8;
            info[15] = 28; info[16] = 16;
            // The byte table replaces the device info that the size lookups read.
            DeviceHelp.Instance.deviceInfo = info;
            // Both units use "old" as their animation, so the rename has two products to consider.
            foreach (int no in new[] { 0, 1 })
            {
                ProductInfo.Find(no).AnimationType = 1;
                ProductInfo.Find(no).AnimationName = "old";
            }
            using (FileBar bar = new FileBar(8, 28))
            {
                bar.LoadFile(file);
                // textBox1 is private and OnKeyPress is protected, so pressing Enter is simulated
                // by invoking OnKeyPress through reflection with '\r'.
                TextBox box = (TextBox)typeof(FileBar).GetField("textBox1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(bar);
                MethodInfo keyPress = typeof(TextBox).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
                // A pasted name that no file can have, then a good one.
                foreach (string name in new[] { "a/b", "new" })
                {
                    box.Text = name;
                    keyPress.Invoke(box, new object[] { new KeyPressEventArgs('\r') });
                }
                AppDomain.CurrentDomain.SetData("result", string.Join(",", bar.Text, File.Exists(Path.Combine(dir, "new.ani")),
                    ProductInfo.Find(0).AnimationName, ProductInfo.Find(1).AnimationName));
            }
        }

        [Fact]
        public void RenamingAnAnimationFileKeepsBadNamesOutAndRenamesItsSizesProducts()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            try
            {
                // "new,True,new,old" means the bar shows the new name, new.ani exists, and unit 0,
                // which matches the 8 by 28 bar, is renamed. Unit 1 keeps "old".
                Assert.Equal("new,True,new,old", Run("dir", dir, RenameAnimationFile));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        static void MoveAGroupToTheEnd()
        {
            ProductInfo.DefaultPath = (string)AppDomain.CurrentDomain.GetData("ini");
            ProductGroup a = ProductGroup.AddGroup("A");
            ProductGroup.AddGroup("B");
            // Position 2 is the used count, as when A is dragged behind the last group.
            a.SetSort(2);
            // The expected list is "B,A": A, moved to the used count, stays listed after B instead
            // of dropping out.
            AppDomain.CurrentDomain.SetData("result", string.Join(",", ProductGroup.GetAllGroup().Select(g => g.Name)));
        }

        [Fact]
        public void AGroupMovedBehindTheLastStaysListed()
        {
            string ini = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "-product.ini");
            try
            {
                Assert.Equal("B,A", Run("ini", ini, MoveAGroupToTheEnd));
            }
            finally
            {
                File.Delete(ini);
            }
        }
    }
}
