/*
 * Installs a low-level keyboard hook for all threads on the desktop and filters keys in
 * MyHookProc. Returning 1 swallows a key; any other key is passed to the next hook through
 * CallNextHookEx. SetHook stores the handle in hHook, which UnHook releases, and Windows calls
 * whatever procedure was passed to SetHook.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;

namespace MatrixScreen.Class
{
    /// <summary>
    /// 钩子类，全局捕获键盘事件（按键），屏蔽输入事件
    /// </summary>
    public class HookKey
    {
        /// <summary>
        /// Stays 0 until SetHook succeeds; UnHook releases this handle and leaves the value in
        /// place.
        /// </summary>
        public int hHook = 0;
        /// <summary>
        /// A delegate given to SetHook must stay referenced, here or elsewhere, while the hook is
        /// installed. Native code holds only a function pointer, and the garbage collector can
        /// reclaim an unreferenced delegate.
        /// </summary>
        public HookProc keyBoardHookProcedure;
        public delegate int HookProc(int code, int wParam, IntPtr lParam);
        //结构声明
        [StructLayout(LayoutKind.Sequential)]
        public class KeyBoardHookStruct
        {
            /// <summary>
            /// MyHookProc reads only VkCode, the first field.
            /// </summary>
            public int VkCode { get; set; }
            public int Time { get; set; }
            public int DwExtraInfo { get; set; }
        }
        //API声明
        [DllImport("user32.dll")]
        public static extern int SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId);
        //这个函数由于钩入当前进程的一个钩子过程将钩子信息传递到当前钩子链中的下一个子程。
        //一个钩子程序可以调用这个函数，也可以不调用。在传递钩子信息到下一个钩子过程之前，函数可以执行任何操作
        //参数idHook指定下一个钩子程序处理事件的钩子。
        //参数nCode Int 型，指定传递给当前钩子子程的钩子代码。下一个钩子程序使用这个代码决定如何处理钩子信息
        //wParam  指定传递的wParam值，下一个钩子程序的当前钩子程序，这个参数的意义依赖于钩子的类型
        //lParam  指定传递给当前钩子程序的lParam值，这个参数的意义依赖于钩子类型。
        [DllImport("user32.dll")]
        public static extern int CallNextHookEx(int idHook, int nCode, int wParam, IntPtr lParam);
        //卸载钩子.
        [DllImport("user32.dll")]
        public static extern bool UnhookWindowsHookEx(int idHook);

        /// <summary>
        /// Low-level hooks need a module handle; SetHook passes the handle of the process's main
        /// module.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]//这个函数获取一个应用程序或动态链接库的模块句柄。该模块必须被调用进程已经载入
        private static extern IntPtr GetModuleHandle(string lpModuleName);
        //安装钩子
        public void SetHook(HookProc lpfn)
        {
            //安装键盘钩子
            hHook = SetWindowsHookEx((int)WH.WH_KEYBOARD_LL, lpfn,
                      GetModuleHandle(Process.GetCurrentProcess().MainModule.ModuleName), 0);
        }

        //解除钩子
        public void UnHook()
        {
            UnhookWindowsHookEx(hHook);
        }

        //信息本身回调函数
        private int MyHookProc(int code, int wParam, IntPtr lParam)
        {
            // lParam points to the key data for this event, which is marshalled into a new
            // instance on every call.
            KeyBoardHookStruct vKeyBoardHookStruct =
                (KeyBoardHookStruct)Marshal.PtrToStructure(lParam, typeof(KeyBoardHookStruct));
            //alt
            if (vKeyBoardHookStruct.VkCode == (int)Keys.LMenu && wParam == (int)WM.KEYDOWN_SYSTEM)
            {
                // Each check pairs a key with a single message type, so only the press is blocked
                // and the release still passes on. The Alt keys arrive as system key-down
                // messages, while Tab and Win arrive as plain key-down.
                return 1;
            }
            //alt
            if (vKeyBoardHookStruct.VkCode == (int)Keys.RMenu && wParam == (int)WM.KEYDOWN_SYSTEM)
            {
                return 1;
            }
            //Tab
            if (vKeyBoardHookStruct.VkCode == (int)Keys.Tab && wParam == (int)WM.KEYDOWN)
            {
                return 1;
            }
            //win
            if (vKeyBoardHookStruct.VkCode == (int)Keys.LWin && wParam == (int)WM.KEYDOWN)
            {
                return 1;
            }
            // Any key that no check matched passes on to the next hook in the chain, together with
            // its result.
            return CallNextHookEx(hHook, code, wParam, lParam);
        }

    }
    /// <summary>
    /// 钩子类型
    /// </summary>
    public enum WH
    {
        WH_KEYBOARD_LL = 13
    }
    /// <summary>
    /// 键盘消息
    /// </summary>
    public enum WM
    {
        KEYDOWN = 0x0100,
        KEYDOWN_SYSTEM = 0x0104
    }
}
