using System;
using System.Collections.Generic;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;

namespace Tellenix.Valranix.FrameworkExtensions
{
    /// <summary>
    /// Utility class to get an external function from a native library (dll)
    /// and wrap it in a delegate type
    /// </summary>
    public abstract class AbstractNativeLibraryWrapper : IDisposable
    {
        /// <summary>
        /// One entry a load, so a library loaded several times has a FreeLibrary for each load.
        /// </summary>
        private readonly List<IntPtr> listOfLibrariesHandleToFree = new List<IntPtr>();
        #region Native library loading API on Windows
        [DllImport("Kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr LoadLibraryEx(string path, IntPtr hFile, uint dwFlags);

        [DllImport("Kernel32.dll", SetLastError = true)]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool FreeLibrary(IntPtr hModule);
        #endregion
        #region IDisposable Support
        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The real Dispose method designed to be overridden
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected virtual void Dispose(bool disposing)
        {
            // A second call returns here, so no handle is freed twice.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
            }

            // This runs whether or not disposing is true, since the handles are unmanaged. Zero
            // handles and successfully freed handles leave the list. A handle whose FreeLibrary
            // returns false stays in it.
            listOfLibrariesHandleToFree.RemoveAll(libHandle => (libHandle == IntPtr.Zero || FreeLibrary(libHandle)));

            disposed = true;
        }
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractNativeLibraryWrapper"/> class.
        /// </summary>
        protected AbstractNativeLibraryWrapper(){}
        /// <summary>
        /// Loads the function.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dllPath">Absolute path to the native library (dll on Windows)</param>
        /// <param name="functionName">Function name.</param>
        /// <returns>The function converted into a C# delegate type, and an error message if it failed</returns>
        protected ValueTuple<T, string> LoadFunction<T>(string dllPath, string functionName) where T : Delegate
        {
            try
            {
                var libHandle = LoadLibraryEx(dllPath, IntPtr.Zero, 0x00001100);
                if (libHandle == IntPtr.Zero)
                {
                    // GetLastWin32Error is meaningful only because the import sets SetLastError,
                    // and it must be read before any other native call.
                    return new ValueTuple<T, string>(default(T), string.Format("Cannot load library from {0} with error {1}", dllPath, Marshal.GetLastWin32Error()));
                }

                // The handle is recorded before the function lookup, so Dispose still frees the
                // library when GetProcAddress or the delegate conversion fails.
                listOfLibrariesHandleToFree.Add(libHandle); // remember to unload the library when desired

                var functionHandle = GetProcAddress(libHandle, functionName);
                if (functionHandle == IntPtr.Zero)
                {
                    return new ValueTuple<T, string>(default(T), string.Format("Cannot GetProcAddress function {0} with error {1}", functionName, Marshal.GetLastWin32Error()));
                }

                if (!(Marshal.GetDelegateForFunctionPointer(functionHandle, typeof(T)) is T func))
                {
                    return new ValueTuple<T, string>(default(T), "Cannot convert the function pointer " + functionName + " from " + dllPath);
                }
                return new ValueTuple<T, string>(func, "");
            }
            catch (Exception e)
            {
                // Failures never throw out of this method. Callers check the message, which is
                // empty only on success, or the null delegate.
                return new ValueTuple<T, string>(default(T), "Exception thrown during external DLL loading: " + e.Message);
            }
        }

    }
}
