using System;
using System.Windows.Forms;

namespace TaxCenterUI
{
    /// <summary>
    /// Custom Message Filter - messages will be filtered to prevent refreshing 
    /// of Dashboard form.
    /// </summary>
    class CustomMessageFilter : IMessageFilter
    {
        private const int WM_PAINT = 0x000F;
        private IntPtr m_filterControl;

        /// <summary>
        /// Constructor, pass the control whose messages need to be filtered.
        /// </summary>
        internal CustomMessageFilter(IntPtr filterControl)
        {
            m_filterControl = filterControl;
        }

        #region IMessageFilter Members
        /// <summary>
        /// Implements IMessageFilter.PreFilterMessage to allow filtering messages.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            // Returning true from PreFilterMessage drops the message. While installed, this filter
            // passes only WM_PAINT messages and messages addressed to m_filterControl.
            bool blnRefresh = (m.Msg == WM_PAINT) || 
                              (m.HWnd == m_filterControl);

            return !blnRefresh;
        }
        #endregion
    }

}
