/*
 * Borderless form that shows a list of products in a MyDeviceCollect, four to a page; the
 * DeviceInfoFormPanel embeds it.
 */
using System.Windows.Forms;
using CydaTro;
using MatrixScreen.MyControls;

namespace MatrixScreen.From
{
    public class frmDeviceInfo : Form
    {
        private MyDeviceCollect myDeviceCollect1;

        public frmDeviceInfo()
        {
            myDeviceCollect1 = new MyDeviceCollect();
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            ClientSize = myDeviceCollect1.Size;
            Controls.Add(myDeviceCollect1);
        }

        public void SetProductInfos(ProductInfo[] products)
        {
            myDeviceCollect1.SetProductInfos(products);
        }
    }
}
