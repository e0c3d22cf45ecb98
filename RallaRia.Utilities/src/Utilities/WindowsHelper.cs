using System.Runtime.InteropServices;
using System.Diagnostics;
using RallaRia.Diagnostics;

namespace RallaRia.Utilities
{
    /// <summary>
    /// The class provides static function for Win32 operation windows.
    /// </summary>
    public sealed class WindowsHelper
    {
        /// <summary>
        /// SW_RESTORE is the ShowWindow command that restores a minimized window. WM_SYSCOMMAND
        /// with SC_CLOSE asks a window to close as if Close were chosen from its system menu, so
        /// the window may still prompt or refuse.
        /// </summary>
        const int SW_RESTORE = 9;
        const int WM_SYSCOMMAND = 0x0112;
        const int SC_CLOSE = 0xF060;


        private WindowsHelper()
        {
        }

        #region Win32 Low level Functions
        /// <summary>
        /// Show window api
        /// </summary>
        /// <param name="hWnd"> handle to window </param>
        /// <param name="nCmdShow"></param>
        /// <returns> If the window was previously visible, the return value is nonzero 
        /// If the  window was previously hidden, the return value is zero</returns>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool ShowWindowAsync(int hWnd, int nCmdShow);

        /// <summary>
        /// Determines whether the window is minimized
        /// </summary>
        /// <param name="hWnd"></param>
        /// <returns> true if the window is minimized, flase if the window is not minimized</returns>
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        private static extern bool IsIconic(int hWnd);

        [DllImport("USER32.DLL", SetLastError = true)]
        private static extern uint SetForegroundWindow(int hwnd);

        [DllImport("USER32.DLL", SetLastError = true)]
        static extern int FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        static extern int SendMessage(int hWnd,	 // handle to destination window
            uint Msg, // message
            int wParam,  // first message parameter
            int lParam   // second message parameter
            );
        #endregion

        #region Private utility methods
        /// <summary>
        /// A null class name matches windows of any class. The title must match exactly, and only
        /// the first window found is used.
        /// </summary>
        private static int FindWindow(string windowName)
        {
            return FindWindow(null, windowName);
        }

        #endregion

        #region Public functions

        /// <summary>
        /// Activates the window of which title is passed in.
        /// </summary>
        /// <param name="windowName"> Name of the window to activated </param>
        public static void ActivateWindow(string windowName)
        {
            int hWnd = FindWindow(windowName);

            // Handles are held as int here, and only a positive value is treated as found.
            if (hWnd > 0)
            {
                // The window is restored only when minimized, so a maximized window keeps its
                // state.
                if (IsIconic(hWnd))
                {
                    // The async call returns without waiting for the other window's thread.
                    ShowWindowAsync(hWnd, SW_RESTORE);
                }
                SetForegroundWindow(hWnd);
            }
            else
            {
                Instrumentation.Log(TraceLevel.Info, 
                    "Couldn't find window handle for the specified window name.");
            }

        }

        /// <summary>
        /// Close the window has the specifed name if one exists
        /// </summary>
        /// <param name="windowName"> Name of the window to close</param>
        public static void CloseWindow(string windowName)
        {
            // FindWindow returns zero when no window has this title, and then nothing is sent.
            int hWnd = FindWindow(null, windowName);
            if (hWnd != 0)
                SendMessage(hWnd, WM_SYSCOMMAND, SC_CLOSE, 0);

        }


        /// <summary>
        /// Determines if the specified windows is currently running. 
        /// </summary>
        /// <param name="windowName"> Name of the window </param>
        /// <returns> true if the window exists otherwise returns false.</returns>
        public static bool IsRunning(string windowName)
        {
            // A window counts as running when any window has exactly this title.
            return (0 != FindWindow(windowName));
        }
        #endregion
    }
}
