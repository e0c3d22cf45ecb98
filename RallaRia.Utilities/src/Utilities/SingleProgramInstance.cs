/*
 * Detects whether this process is the only running instance by creating a named mutex, requested
 * as initially owned, whose name joins the assembly name and the window name. IsSingleInstance
 * reports whether this process got ownership of it. RaiseOtherProcess passes the window name to
 * WindowsHelper to activate a window. Dispose releases the mutex only while it is owned.
 */
using System;
using System.Threading;
using System.Reflection;


namespace RallaRia.Utilities
{
    public class SingleProgramInstance : IDisposable
    {
        private Mutex _processSync;
        private bool _owned;
        private string _assemblyName = string.Empty;
        private string _windowName = string.Empty;

        public SingleProgramInstance(string windowName)
        {
            _assemblyName = Assembly.GetEntryAssembly().GetName().Name;
            _windowName = windowName;
            // The out flag is true only when this call created the mutex, so a later process using
            // the same name sees false.
            _processSync = new Mutex(true, _assemblyName + windowName, out _owned);
        }

        public SingleProgramInstance(string windowName, string assemblyName)
        {
            _windowName = windowName;
            _assemblyName = assemblyName;

            // Only an exact empty string falls back to the entry assembly name; null does not.
            if (assemblyName == string.Empty)
            {
                _assemblyName = Assembly.GetEntryAssembly().GetName().Name;
            }

            _processSync = new Mutex(true, _assemblyName + windowName, out _owned);
        }

        ~SingleProgramInstance()
        {
            Dispose(false);
        }

        public bool IsSingleInstance
        {
            get { return _owned; }
        }

        public void RaiseOtherProcess()
        {
            WindowsHelper.ActivateWindow(_windowName);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_owned)
            {
                // The finalizer path releases nothing. Only Dispose(true) releases the mutex and
                // clears _owned, so a second Dispose call does nothing.
                if (disposing)
                {
                    if (!_processSync.SafeWaitHandle.IsInvalid)
                    {
                        _processSync.ReleaseMutex();
                        _owned = false;
                    }
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
