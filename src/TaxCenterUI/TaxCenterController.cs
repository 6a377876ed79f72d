using System;
using System.Windows.Forms;
using Intuit.FenriVex.UI.CustomControls;
using System.Drawing;

using System.Xml;
using System.Xml.XPath;
using Intuit.FenriVex.UI.InterOpUtils;

namespace TaxCenterUI
{
    class TaxCenterController
    {
        #region Enum:

        public enum RequestId
        {
            // Message Ids are represented as an enumeration.  
            // Requests coming from widgets have IDs less than 3000
            // First 3 digits represent widget ID
            // Last 3 digits represent event ID
            // Ids coming in from Dashboard are represented as 5001 and above
            // The ID -1 is reserved for sending messages to all widgets

            ALL_WIDGETS = -1,
            /// <summary>
            /// Only REFRESH and RESIZE are handled in ProcessMsg. Casting any other id succeeds,
            /// but the message is logged as unrecognised.
            /// </summary>
            TAX_ACCOUNTS_ID = 1000,
            TAX_SETUP_ID = 2000,

            REFRESH = 5001,
            RESIZE = 5002,
        }

        /// <summary>
        /// Command ids that the controller's widgets send to the host through ExecuteCommand.
        /// </summary>
        internal static class ControllerCommands
        {
            public const int eLaunchOnlineExperience = 101;
            public const int eLaunchSalesTaxCodeEditor = 102;
            public const int eLaunchTaxItemEditor = 103;
        }
        #endregion Enum:
        #region Widget Specific Section:

        /// <summary>
        /// Both stay 0 until ProcessMetadata reads control_size. Until then the scroll bar check
        /// never turns scrolling on.
        /// </summary>
        int m_minCtrlWidth = 0;   // Min width for controls (needed to determine if 
        int m_minCtrlHeight = 0;  // scroll bar should be shown

        TaxCenterUIForm m_dashboardForm = null;
        
        internal IntPtr LaunchTaxCenter(string metadataXml)
        {
            IntPtr refControl = IntPtr.Zero;
            try
            {
                // Every launch creates a new form and replaces the previous reference.
                Initialize();

                ProcessMetadata(metadataXml);
                // Return Form Handle to Widget Host
                refControl = m_dashboardForm.Handle;
            }
            catch (Exception e)
            {
                Operations.Manager.SEVERE_ERROR_MSG("Exception: {0}", e.ToString());
                return IntPtr.Zero;
            }

            return refControl;
        }

        #region Private Methods

        private void Initialize()
        {
            // Create an instance of the form that will contain the controls
            m_dashboardForm = new TaxCenterUIForm();
        }

        private void ProcessMetadata(string strMetadata)
        {
            // Parse Meta data XPath.
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities in host-supplied XML are not fetched.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(strMetadata);
            XPathNavigator xNav = xmlDoc.CreateNavigator();

            // First find the size requirements as provided by the caller.
            XPathNavigator xNavAvailableSpace = xNav.SelectSingleNode("/metadata/form_size");
            // A missing form_size node or attribute makes SelectSingleNode return null. The
            // resulting exception makes LaunchTaxCenter return IntPtr.Zero.
            int nWidth = Convert.ToInt32(xNavAvailableSpace.SelectSingleNode("./@width").ValueAsInt);
            int nHeight = Convert.ToInt32(xNavAvailableSpace.SelectSingleNode("./@height").ValueAsInt);
            m_dashboardForm.BackColor =
                DrawingUtil.GetColor(Intuit.FenriVex.TaxCenter.UI.Properties.Resources.FORM_BK_COLOR);

            // Now store the required minimum widths for controls on the form.
            XPathNavigator xNavWidgetSize = xNav.SelectSingleNode("/metadata/control_size");
            m_minCtrlWidth = Convert.ToInt32(xNavWidgetSize.SelectSingleNode("./@min_width").ValueAsInt);
            m_minCtrlHeight = Convert.ToInt32(xNavWidgetSize.SelectSingleNode("./@min_height").ValueAsInt);

            // Get a list of all the widgets and initialise the widgets.
            XPathNodeIterator xNavItr = xNav.Select("/metadata/widget");
            // SetDashboardSize turns AutoScroll off, so it must run before the minimum-size check
            // below, which may turn it back on.
            SetDashboardSize(nWidth, nHeight);

            while (xNavItr.MoveNext())
            {
                string strWidgetType = xNavItr.Current.SelectSingleNode("./@type").Value;
                int nWidgetId = xNavItr.Current.SelectSingleNode("./@id").ValueAsInt;
                m_dashboardForm.InitializeWidgets(strWidgetType, nWidgetId, xNavItr.Current);
            }
            // Either dimension below its minimum turns scrolling on. For example, a width of 400
            // with min_width 600 scrolls even if the height fits.
            if ((nWidth < m_minCtrlWidth) ||
                (nHeight < m_minCtrlHeight))
            {
                // This will turn on display of scroll bars.
                m_dashboardForm.AutoScroll = true;
            }
        }

        private void ParseMessageXml(string messageXml)
        {
            // Parse Meta data XPath.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(messageXml);
            XPathNavigator xNav = xmlDoc.CreateNavigator();

            // Get a list of all the messages and process them in a loop.
            XPathNodeIterator xNavItr = xNav.Select("/dashboard/msg");
            while (xNavItr.MoveNext())
            {
                // Every msg node needs both id and widgetid. A missing attribute throws, and
                // HandleNotification returns -1. Messages already processed before it stay
                // applied.
                int msgId = xNavItr.Current.SelectSingleNode("./@id").ValueAsInt;
                int widgetId = xNavItr.Current.SelectSingleNode("./@widgetid").ValueAsInt;
                ProcessMsg(msgId, widgetId, xNavItr.Current);
            }
        }

        private void ProcessMsg(int msgId, int widgetId, XPathNavigator argsNode)
        {
            RequestId reqId = (RequestId)msgId;

            switch (reqId)
            {

                case RequestId.REFRESH:
                    CustomMessageFilter mf = null;
                    try
                    {
                        // Overriding the Message Filter becasue this
                        // invalidates the entire form after calling refresh
                        // from the background.
                        mf = new CustomMessageFilter(m_dashboardForm.Handle);
                        // While the widget refreshes, the filter limits which queued messages the
                        // form sees. The finally block removes it even if RefreshWidget throws.
                        Application.AddMessageFilter(mf);
                        m_dashboardForm.RefreshWidget(widgetId); 
                    }
                    finally
                    {
                        // Remove Filter
                        if (null != mf)
                        {
                            Application.RemoveMessageFilter(mf);
                        }
                    }
                    break;
                case RequestId.RESIZE:
                    ResizeForm(argsNode);
                    break;
                default:
                    Operations.Manager.SEVERE_ERROR_MSG("Message of type [{0}] not recognised and can not be processed.", msgId);
                    break;
            }


        }

        private void ResizeForm(XPathNavigator argsNode)
        {
            XPathNodeIterator xNavItr = argsNode.Select("./args/size");
            // Only the first args/size node is read. Any further size nodes are ignored.
            xNavItr.MoveNext();
            int nWidth = xNavItr.Current.SelectSingleNode("./@width").ValueAsInt;
            int nHeight = xNavItr.Current.SelectSingleNode("./@height").ValueAsInt;

            // As in ProcessMetadata, the size is reset with scrolling off before the minimum check
            // may turn it back on.
            SetDashboardSize(nWidth, nHeight);
            if ((nWidth < m_minCtrlWidth) ||
                (nHeight < m_minCtrlHeight))
            {
                // This will turn on display of scroll bars.
                m_dashboardForm.AutoScroll = true;
            }
            // Refresh repaints the form immediately so the new size and scroll state show at once.
            m_dashboardForm.Refresh();
        }

        // This method resizes the form and hence the widget to the height and width
        // provided as the parameters, resets its location to the top left corner
        // and turns off scrolling.

        private void SetDashboardSize(int width, int height)
        {
            m_dashboardForm.Location = new Point(0, 0);
            m_dashboardForm.Height = height;
            m_dashboardForm.Width = width;
            m_dashboardForm.AutoScroll = false;
        }

        #endregion private methods
        #endregion widget specific section

        #region Misc internal methods

        internal int HandleNotification(string messageXml)
        {
            try
            {
                ParseMessageXml(messageXml);
                // 0 means every message was processed. -1 means an exception stopped processing
                // partway.
                return 0;
            }
            catch (Exception e)
            {
                Operations.Manager.SEVERE_ERROR_MSG("Exception: {0}", e.ToString());
                return -1;
            }
        }
        #endregion

        #region Static Interface Methods Implementations:

        #region Public Methods:


        internal static string GetData(int widgetId)
        {
            string dataXml = null;
            // The proxy's return value is ignored, and only the XML string is passed back.
            QBDataRetrieverProxy.GetData(widgetId, out dataXml);
            return dataXml;
        }

        internal static int ExecuteCommand(int widgetId, int linkId, string args)
        {
            return QBDataRetrieverProxy.ExecuteCommand(widgetId, linkId, args);
        }

        internal static int SetPreferences(int widgetId, string prefs)
        {
            return QBDataRetrieverProxy.SetPreferences(widgetId, prefs);
        }

        #endregion

        #endregion

    }


}
