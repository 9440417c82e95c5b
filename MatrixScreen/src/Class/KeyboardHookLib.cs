/*
 * Delivers the key-down and key-up messages of this program's windows to one handler, through a
 * Windows Forms message filter (it runs on Mono too). The handler may set handle to swallow the key.
 * When the handler belongs to a control or form, the hook is uninstalled when that is disposed.
 */
using System;
using System.Windows.Forms;

namespace MatrixScreen.Class
{
    public class KeyboardHookLib : IMessageFilter
    {
        /// <summary>
        /// 按键信息
        /// </summary>
        public class HookStruct
        {
            public int vkCode;
        }
        public delegate void ProcessKeyHandle(HookStruct hookStruct, int wParam, out bool handle);

        private ProcessKeyHandle _handler;

        /// <summary>
        /// 安装钩子
        /// </summary>
        public void InstallHook(ProcessKeyHandle handler)
        {
            _handler = handler;
            Application.AddMessageFilter(this);
            Control owner = handler.Target as Control;
            if (owner != null)
            {
                owner.Disposed += (sender, e) => UninstallHook();
            }
        }

        /// <summary>
        /// 卸载钩子
        /// </summary>
        public void UninstallHook()
        {
            Application.RemoveMessageFilter(this);
            _handler = null;
        }

        public bool PreFilterMessage(ref Message m)
        {
            // WM_KEYDOWN, WM_KEYUP, WM_SYSKEYDOWN, WM_SYSKEYUP; wParam is the virtual key code.
            if (_handler == null || m.Msg < 0x0100 || m.Msg > 0x0105 || m.Msg == 0x0102 || m.Msg == 0x0103)
            {
                return false;
            }
            bool handle;
            _handler(new HookStruct { vkCode = (int)m.WParam.ToInt64() }, m.Msg, out handle);
            return handle;
        }
    }
}
