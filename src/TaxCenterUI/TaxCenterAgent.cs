/*
 * Exposes one shared agent that sets the calling thread's culture and then hands launch and
 * notification requests to the TaxCenterController it owns.
 */
using System;
using System.Xml.XPath;
using System.Globalization;
using System.Threading;

namespace TaxCenterUI
{
    public sealed class TaxCenterAgent
    {
        private TaxCenterController m_controller = new TaxCenterController();
        /// <summary>
        /// Created during type initialisation; GetInstance returns this one object, and the private
        /// constructor prevents any other.
        /// </summary>
        private static TaxCenterAgent m_instance = new TaxCenterAgent();

        private TaxCenterAgent()
        {
        }

        public static TaxCenterAgent GetInstance()
        {
            return m_instance;
        }

        public IntPtr LaunchUI(string strMetaData)
        {
            // Set the culture to be English-United Kingdom to ensure
            // correct date formatting
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-GB");
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");

            Intuit.FenriVex.UI.InterOpUtils.Operations.Manager.DBG_ASSERT_MSG(!string.IsNullOrEmpty(strMetaData), "Meta data parameter is empty");
            
            // Returns the form handle from the controller, or IntPtr.Zero when the launch failed.
            return m_controller.LaunchTaxCenter(strMetaData);
        }

        public int HandleNotification(string message)
        {
            return m_controller.HandleNotification(message);
        }
        
    }
}
