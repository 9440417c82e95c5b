using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CydaTro;
using MatrixScreen.Class;
using MatrixScreen.From;
using MatrixScreen.MyControls;
using Xunit;

namespace MatrixScreen.Tests
{
    public class ClientTests
    {
        /// <summary>
        /// One start of the program on the given product.ini, in its own AppDomain so the product
        /// and group lists are read afresh, as after a restart.
        /// </summary>
        static string Run(string ini, CrossAppDomainDelegate job)
        {
            AppDomain domain = AppDomain.CreateDomain("run", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData("ini", ini);
                domain.DoCallBack(job);
                return (string)domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        static void ChangeSettings()
        {
            ProductInfo.DefaultPath = (string)AppDomain.CurrentDomain.GetData("ini");
            foreach (var item in ProductInfo.GetAllProduct())
            {
                item.Save();
            }
            ProductGroup group = ProductGroup.AddGroup("G");
            ProductInfo p0 = ProductInfo.Find(0);
            p0.ShowName = "Name0";
            p0.Group = group;
            p0.Group = null;
            ProductInfo.Find(1).Group = group;
            p0.Temperature0 = 30;
            p0.Temperature1 = 70;
            p0.AnimationType = 1;
            p0.AnimationColor = 3;
            ProductInfo.Find(2).SetSort(0);
            p0.Save();
        }

        static void ReadSettings()
        {
            ProductInfo.DefaultPath = (string)AppDomain.CurrentDomain.GetData("ini");
            ProductInfo p0 = ProductInfo.Find(0);
            AppDomain.CurrentDomain.SetData("result", string.Join(",", p0.ShowName, p0.Group == null, ProductInfo.Find(1).Group?.Name,
                p0.Temperature0, p0.Temperature1, p0.AnimationType, p0.AnimationColor, ProductInfo.GetAllProduct()[0].No));
        }

        [Fact]
        public void ProductAndGroupSettingsSurviveARestart()
        {
            string ini = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "-product.ini");
            try
            {
                Run(ini, ChangeSettings);
                Assert.Equal("Name0,True,G,30,70,1,3,2", Run(ini, ReadSettings));
            }
            finally
            {
                File.Delete(ini);
            }
        }

        [Fact]
        public void RunWhenStartRoundTripsThroughTheRunKey()
        {
            bool before = RunWhenStart.IsRunStart();
            try
            {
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
        public void BackspaceReleasedInTheEditorUndoesTheLastStroke()
        {
            using (frmEdit frm = new frmEdit())
            {
                frm.SetMode(8, 28);
                EditAnimation grid = (EditAnimation)frm.Controls.Find("editAnimation1", true)[0];
                Color before = grid.GetGridColor(0, 0);
                grid.SetGridColor(0, 0, Color.Red);
                frm.Show();
                Message up = Message.Create(frm.Handle, 0x0101, (IntPtr)Keys.Back, IntPtr.Zero);
                // A message through the program's message loop passes the installed filters first.
                Assert.False(Application.FilterMessage(ref up));
                Assert.Equal(before, grid.GetGridColor(0, 0));
            }
        }
    }
}
