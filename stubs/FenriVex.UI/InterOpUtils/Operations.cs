// Stand-in for the maker's interop library: asserts and error logging, written to standard error.
using System;
using System.Globalization;

namespace Intuit.FenriVex.UI.InterOpUtils
{
    /// <summary>
    /// Asserts and error reports used across the plug-in.
    /// </summary>
    public interface IOperationsManager
    {
        void DBG_ASSERT(bool condition);
        void DBG_ASSERT_MSG(bool condition, string format, params object[] args);
        bool VERIFY(bool condition);
        bool VERIFY_MSG(bool condition, string format, params object[] args);
        void SEVERE_ERROR_MSG(string format, params object[] args);
        void DBG_SEVERE_ERROR_MSG(string format, params object[] args);
        void WARNING_MSG(string format, params object[] args);
    }

    public static class Operations
    {
        private static readonly IOperationsManager m_Manager = new StandardErrorManager();

        public static IOperationsManager Manager
        {
            get { return m_Manager; }
        }

        /// <summary>
        /// Writes every failed check and every error to standard error; checks return their
        /// condition so callers can branch on them.
        /// </summary>
        private class StandardErrorManager : IOperationsManager
        {
            public void DBG_ASSERT(bool condition)
            {
                Check(condition, "ASSERT", "Assertion failed", null);
            }

            public void DBG_ASSERT_MSG(bool condition, string format, params object[] args)
            {
                Check(condition, "ASSERT", format, args);
            }

            public bool VERIFY(bool condition)
            {
                return Check(condition, "VERIFY", "Verification failed", null);
            }

            public bool VERIFY_MSG(bool condition, string format, params object[] args)
            {
                return Check(condition, "VERIFY", format, args);
            }

            public void SEVERE_ERROR_MSG(string format, params object[] args)
            {
                Write("SEVERE", format, args);
            }

            public void DBG_SEVERE_ERROR_MSG(string format, params object[] args)
            {
                Write("SEVERE", format, args);
            }

            public void WARNING_MSG(string format, params object[] args)
            {
                Write("WARNING", format, args);
            }

            private static bool Check(bool condition, string kind, string format, object[] args)
            {
                if (!condition)
                {
                    Write(kind, format, args);
                }
                return condition;
            }

            private static void Write(string kind, string format, object[] args)
            {
                string message = (null == args || 0 == args.Length)
                    ? format
                    : string.Format(CultureInfo.InvariantCulture, format, args);
                Console.Error.WriteLine("[{0}] {1}", kind, message);
            }
        }
    }
}
