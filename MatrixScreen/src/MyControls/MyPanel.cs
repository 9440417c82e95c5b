/*
 * A Panel whose wheel and window-procedure overrides pass everything straight to the base Panel.
 */
using System.Windows.Forms;

namespace MatrixScreen.MyControls
{
    public class MyPanel : Panel
    {
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }
    }
}
