/*
 * The main window, titled "MatrixScreen". Here it holds only what other files call: the
 * Singleton, the animation editor it opens modeless (frmedit) and the notices Program sends it.
 * Its contents (the device strip and the panels) come with the full main window.
 */
using System.Windows.Forms;

namespace MatrixScreen.From
{
    public class frmMain : Form
    {
        public static frmMain Singleton { get; private set; }
        /// <summary>
        /// 当前打开的点阵编辑器，关闭后为 null
        /// </summary>
        public frmEdit frmedit;

        public frmMain()
        {
            Singleton = this;
            Text = "MatrixScreen";
            ClientSize = new System.Drawing.Size(1000, 650);
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// 以 row x col 打开点阵编辑器（非模态）
        /// </summary>
        public void ShowFormEdit(int row, int col)
        {
            if (frmedit == null || frmedit.IsDisposed)
            {
                frmedit = new frmEdit();
                frmedit.FormClosed += (sender, e) => frmedit = null;
            }
            frmedit.SetMode(row, col);
            frmedit.Show(this);
            frmedit.Activate();
        }

        /// <summary>
        /// 语言已更改：重新读取界面文字
        /// </summary>
        public void LanguageChanged()
        {
        }

        /// <summary>
        /// 新产品的屏幕方向状态（横换竖、竖换横）
        /// </summary>
        public void SetNewProductState(bool isHTranform, bool isVTranform)
        {
        }
    }
}
