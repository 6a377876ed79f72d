// Stand-in for the maker's interop library: loading the host's native library, on dlopen/dlsym.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Intuit.FenriVex.UI.InterOpUtils
{
    public static class NativeMethods
    {
        private const int RTLD_NOW = 2;

        [DllImport("libdl.so.2", EntryPoint = "dlopen")]
        private static extern IntPtr dlopen(string fileName, int flags);

        [DllImport("libdl.so.2", EntryPoint = "dlsym")]
        private static extern IntPtr dlsym(IntPtr handle, string symbol);

        /// <summary>
        /// Loads the library from the program's folder first, then from the loader's search path.
        /// IntPtr.Zero when it cannot be loaded.
        /// </summary>
        public static IntPtr LoadLibrary(string fileName)
        {
            string local = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            IntPtr handle = File.Exists(local) ? dlopen(local, RTLD_NOW) : IntPtr.Zero;
            if (IntPtr.Zero == handle)
            {
                handle = dlopen(fileName, RTLD_NOW);
            }
            return handle;
        }

        public static IntPtr GetProcAddress(IntPtr library, string procName)
        {
            return dlsym(library, procName);
        }
    }

    /// <summary>
    /// The host fills element 0 with the XML it returns.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int GetData(int widgetId,
        [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(InOutStringArrayMarshaler))] string[] data);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int ExecuteCommand(int widgetId, int commandId, string args);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int SetPreferences(int widgetId, string prefs);

    /// <summary>
    /// Passes a string array as char*[] and copies what the native side leaves in it back into
    /// the same managed array after the call. A string the native side puts in the array is taken
    /// over and freed here.
    /// </summary>
    public sealed class InOutStringArrayMarshaler : ICustomMarshaler
    {
        private static readonly InOutStringArrayMarshaler m_Instance = new InOutStringArrayMarshaler();
        private readonly System.Collections.Generic.Dictionary<IntPtr, string[]> m_Pending =
            new System.Collections.Generic.Dictionary<IntPtr, string[]>();
        private readonly System.Collections.Generic.Dictionary<IntPtr, IntPtr[]> m_Passed =
            new System.Collections.Generic.Dictionary<IntPtr, IntPtr[]>();

        public static ICustomMarshaler GetInstance(string cookie)
        {
            return m_Instance;
        }

        public IntPtr MarshalManagedToNative(object managedObj)
        {
            string[] strings = managedObj as string[];
            if (null == strings)
            {
                return IntPtr.Zero;
            }
            IntPtr native = Marshal.AllocHGlobal(IntPtr.Size * (strings.Length + 1));
            IntPtr[] passed = new IntPtr[strings.Length + 1];
            for (int i = 0; i < strings.Length; i++)
            {
                passed[i] = (null != strings[i]) ? Marshal.StringToHGlobalAnsi(strings[i]) : IntPtr.Zero;
            }
            for (int i = 0; i < passed.Length; i++)
            {
                Marshal.WriteIntPtr(native, i * IntPtr.Size, passed[i]);
            }
            lock (m_Pending)
            {
                m_Pending[native] = strings;
                m_Passed[native] = passed;
            }
            return native;
        }

        public void CleanUpNativeData(IntPtr pNativeData)
        {
            string[] strings;
            IntPtr[] passed;
            lock (m_Pending)
            {
                if (!m_Pending.TryGetValue(pNativeData, out strings))
                {
                    return;
                }
                passed = m_Passed[pNativeData];
                m_Pending.Remove(pNativeData);
                m_Passed.Remove(pNativeData);
            }
            for (int i = 0; i < strings.Length; i++)
            {
                IntPtr element = Marshal.ReadIntPtr(pNativeData, i * IntPtr.Size);
                strings[i] = (IntPtr.Zero == element) ? null : Marshal.PtrToStringAnsi(element);
                if (element != passed[i])
                {
                    Marshal.FreeHGlobal(passed[i]);
                }
                Marshal.FreeHGlobal(element);
            }
            Marshal.FreeHGlobal(pNativeData);
        }

        public object MarshalNativeToManaged(IntPtr pNativeData)
        {
            return null;
        }

        public void CleanUpManagedData(object managedObj)
        {
        }

        public int GetNativeDataSize()
        {
            return -1;
        }
    }
}
