using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RallaRia.Core;
using RallaRia.EIC.Tools.Util;

namespace RallaRia.EIC.Tools.UI
{
    /// <summary>
    /// Provides a single-instance app. Useful if you don't want the user
    /// to start up multiple instances of an app.
    /// </summary>
    public sealed class SingleInstanceApp
    {
        /// <summary>
        /// The name holds the entry assembly's name and version, so only copies with the same name
        /// and version exclude each other.
        /// </summary>
        private const string _formatMutexName = "SingleInstanceMutex-{0}-{1}";
        private static Mutex _singleInstance;

        // You can specify the exact unique string you might want to use here
        private static string UniqueIdentifier
        {
            get
            {
                string name = "";
                string version = "0.0.0.0";
                Assembly assembly = Assembly.GetEntryAssembly();
                if (assembly != null)
                {
                    AssemblyName assemblyName = assembly.GetName();
                    if (assemblyName != null)
                    {
                        name = assemblyName.Name;
                        version = assemblyName.Version.ToString();
                    }
                }

                return String.Format(_formatMutexName, name,
                                     version);
            }
        }

        /// <summary>
        /// Creates your app's window
        /// </summary>
        /// <param name="newFormType">
        /// This parameter MUST be a type of <see cref="Form"/>
        /// </param>
        /// <param name="processName">
        /// This parameter MUST be the file name of your EXE. (Example: notepad++.exe)
        /// </param>
        /// <exception cref="ArgumentNullException">newFormType is null.</exception>
        /// <exception cref="ArgumentException"><paramref name="newFormType"/> is not a <see cref="Form"/>.</exception>
        /// <exception cref="ArgumentNullException">processName is null.</exception>
        public static void ProxyMain(Type newFormType,
            string processName)
        {
            ProxyMain(newFormType, processName, null);
        }

        /// <summary>
        /// Creates your app's window
        /// </summary>
        /// <param name="newFormType">
        /// This parameter MUST be a type of <see cref="Form"/>
        /// </param>
        /// <param name="processName">
        /// This parameter MUST be the file name of your EXE. (Example: notepad++.exe)
        /// </param>
        /// <param name="errorHandler">
        /// The <see cref="ThreadExceptionEventHandler"/> to use for the
        /// <see cref="Application.ThreadException"/> event. A default
        /// will be provided if errorHandler is null.
        /// </param>
        /// <exception cref="ArgumentNullException">newFormType is null.</exception>
        /// <exception cref="ArgumentException">newFormType is not a <see cref="Form"/>.</exception>
        /// <exception cref="ArgumentNullException">processName is null.</exception>
        public static void ProxyMain(Type newFormType,
            string processName,
            ThreadExceptionEventHandler errorHandler)
        {
            // The mutex is held in a static field so it stays referenced while the app runs.
            _singleInstance = new Mutex(false, UniqueIdentifier);

            // A 1 ms wait succeeds only if no other process already owns the mutex, which marks
            // this process as the first instance.
            if (_singleInstance.WaitOne(1, true))
            {
                // First instance
                ConstructorInfo ctor = newFormType.GetConstructor(
                    Type.EmptyTypes);
                var appWindow = (Form) ctor.Invoke(null);

                // A caller-supplied handler replaces the default message-box handler; the two are
                // never both attached.
                if (errorHandler != null)
                {
                    Application.ThreadException += errorHandler;
                }
                else
                {
                    Application.ThreadException += ExceptionHandler;
                }

                // Visual styles are enabled here, before Application.Run shows the form.
                Application.EnableVisualStyles();
                Application.DoEvents();

                // We can now run our real exe
                Application.Run(appWindow);
            }
            else
            {
                var processes = new List<Process>();
                processName = System.IO.Path.GetFileNameWithoutExtension(processName);
                // Processes are matched by name, and the ".vshost" variant also finds a copy
                // running under the Visual Studio hosting process.
                processes.AddRange(Process.GetProcessesByName(processName));
                processes.AddRange(Process.GetProcessesByName(processName +
                                                              ".vshost"));

                // Activate our old window
                foreach (Process p in processes)
                {
                    // Skips the current process so it never messages itself.
                    if (p.Id != Process.GetCurrentProcess().Id)
                    {
                        IntPtr handle = p.MainWindowHandle;

                        var files = new List<string>();
                        string[] args = Environment.GetCommandLineArgs();
                        // args[0] is the program path, so files start at index 1. Only paths that
                        // exist as files are passed on.
                        if (args.Length > 1)
                        {
                            for (int i = 1; i < args.Length; i++)
                            {
                                if (FileSystem.Current.FileExists(args[i]))
                                {
                                    files.Add(args[i]);
                                }
                            }
                        }

                        // With no files the other copy is only activated; otherwise it is sent the
                        // file list.
                        if (files.Count == 0)
                        {
                            UICommon.SendActivateMessage(handle);
                        }
                        else
                        {
                            UICommon.SendOpenFilesMessage(handle, files);
                        }
                    }
                }
            }
        }

        private static void ExceptionHandler(object sender,
            ThreadExceptionEventArgs e)
        {
            MessageBox.Show(e.Exception.Message, "Application Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            Trace.Write(e.Exception);
        }
    }
}
