using System;
using System.Runtime.InteropServices;

namespace RallaRia.EIC.Tools.Util
{
    /// <summary>
    /// The user32 calls the window messaging helpers use.
    /// </summary>
    public static class Win32APIs
    {
        public const int WM_COPYDATA = 0x004A;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
    }
}
