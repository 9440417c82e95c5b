/*
 * A tile that draws exactly like MyDevice; its paint override only wraps the base paint so any
 * exception is swallowed.
 */
using System;
using System.Windows.Forms;
using MatrixScreen.Class;

namespace MatrixScreen.MyControls
{
    /// <summary>
    /// 展示用
    /// </summary>
    public class MyDevicesCollectCtl : MyDevice
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                base.OnPaint(e);

            }
            catch (Exception)
            {
            }
        }
    }
}
