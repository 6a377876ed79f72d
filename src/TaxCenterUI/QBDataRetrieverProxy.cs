/*
 * Binds three exports of TaxCenter.dll to delegates and forwards widget calls to them; the library
 * is loaded once, by the static constructor. Initialize resolves GetData first and binds
 * SetPreferences and ExecuteCommand only when GetData was found. ExecuteCommand and SetPreferences
 * return whatever the native function returns, while GetData always reports 1.
 */
using System;
using System.Runtime.InteropServices;

using Intuit.FenriVex.UI.InterOpUtils;

namespace TaxCenterUI
{
    static class QBDataRetrieverProxy
    {
        /// <summary>
        /// These are the delegates for the native exports; each stays null when its export is not
        /// bound.
        /// </summary>
        private static GetData m_pFuncGetData = null;
        private static ExecuteCommand m_pFuncExecCmd = null;
        private static SetPreferences m_pFuncSetPrefs = null;

        /// <summary>
        /// Holds the module handle from LoadLibrary; a non-zero value keeps Initialize from loading
        /// the library a second time.
        /// </summary>
        private static IntPtr m_pTaxCenterDll = IntPtr.Zero;

        /// <summary>
        /// Runs once, before the first use of any member, so binding happens before any call;
        /// Initialize's result is discarded.
        /// </summary>
        static QBDataRetrieverProxy()
        {
            Initialize();
        }

        #region Internal Methods:
        internal static int GetData(int widgetId, out string dataXml)
        {
            dataXml = string.Empty;
            // A one-element array lets the native function hand back a string in element 0, which
            // becomes dataXml.
            string[] tmpstring = new string[1];
            m_pFuncGetData(widgetId, tmpstring);
            dataXml = tmpstring[0];
            // The native function's own result is not read, so callers always get 1.
            return 1;
        }

        internal static int ExecuteCommand(int widgetId, int commandId,
                                           string strArgs)
        {
            return m_pFuncExecCmd(widgetId, commandId, strArgs);
        }

        internal static int SetPreferences(int widgetId, string strPrefs)
        {
            return m_pFuncSetPrefs(widgetId, strPrefs);
        }

        #endregion

        #region Private Methods:

        private static bool Initialize()
        {
            bool blnInit = false;
            if (IntPtr.Zero == m_pTaxCenterDll)
            {
                m_pTaxCenterDll = NativeMethods.LoadLibrary("TaxCenter.dll");
                if (m_pTaxCenterDll != IntPtr.Zero)
                {
                    IntPtr pFunc = NativeMethods.GetProcAddress(m_pTaxCenterDll, 
                                                            "GetData");
                    if (pFunc != IntPtr.Zero)
                    {
                        m_pFuncGetData = (GetData)Marshal.GetDelegateForFunctionPointer(pFunc, 
                                                            typeof(GetData));
                        blnInit = true;
                    }

                    pFunc = NativeMethods.GetProcAddress(m_pTaxCenterDll, 
                                                            "SetPreferences");
                    if (pFunc != IntPtr.Zero)
                    {
                        // Binding depends on blnInit, so without GetData this delegate stays null
                        // even when the export exists.
                        if (blnInit)
                        {
                            m_pFuncSetPrefs = (SetPreferences)Marshal.GetDelegateForFunctionPointer(pFunc, 
                                                            typeof(SetPreferences));
                            blnInit = true;
                        }
                    }

                    pFunc = NativeMethods.GetProcAddress(m_pTaxCenterDll, 
                                                            "ExecuteCommand");
                    if (pFunc != IntPtr.Zero)
                    {
                        if (blnInit)
                        {
                            m_pFuncExecCmd = (ExecuteCommand)Marshal.GetDelegateForFunctionPointer(pFunc,
                                                            typeof(ExecuteCommand));
                            blnInit = true;
                        }
                    }
                }
            }
            // This is true only when GetData was resolved; the other two exports never change it.
            return blnInit;
        }
        #endregion
    }
}
