using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

using Intuit.FenriVex.UI.CustomControls;
using Intuit.FenriVex.UI.InterOpUtils;
using Intuit.FenriVex.UTM;

namespace TaxCenterUI
{
    /// <summary>
    /// Represents the sales tax center form hosting the tax accounts
    /// and tax setup widgets.
    /// </summary>
    internal class TaxCenterUIForm : UserControl
    {
        private const int _VK_TAB = 0x09;
        private const int _VK_SHIFT = 0x10;
        private const int WM_KEYDOWN = 0x100;

        /// <summary>
        /// Key is passed to us from host. Value represents widget control
        /// on the UI form.
        /// </summary>
        private Dictionary<int, IWidget> m_mapId2Widget;

        /// <summary>
        /// Represents application state to display.
        /// </summary>
        private SalesTaxConfiguration          m_SalesTaxConfig;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private TaxAccountsAndPaymentsWidget m_TaxAccountsWidget;
        private TaxSetupWidget m_TaxSetupWidget;

        /// <summary>
        /// Handles Tab itself so focus cycles through the nested widget controls. Backward
        /// traversal happens only when LParam equals _VK_SHIFT; any other LParam moves forward.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            if ((WM_KEYDOWN == msg.Msg) && 
                (_VK_TAB == (int)msg.WParam))
            {
                bool    isForwardTraversal = (_VK_SHIFT != (int)msg.LParam);
                Control activeControl      = Util.FindActiveControl(this);
                
                if (    null != activeControl
                    && SelectNextControl(
                           activeControl, 
                           isForwardTraversal, 
                           /*tabstopOnly =*/true, 
                           /*nested=*/    true, 
                           /*wrap =*/     true))
                {
                     // A non-zero Result marks the key as handled so the base handler below does
                     // not move focus a second time.
                     msg.Result = (System.IntPtr)1;
                }
            }

            // Every other message, and any Tab that found no active control or next control, falls
            // through to default processing.
            if (msg.Result == (System.IntPtr)0) 
            {
                base.WndProc(ref msg);
            }
        }

        public TaxCenterUIForm()
        {
            InitializeComponent();
            // InitializeComponent runs first, so both widgets exist before InitializeWidgets maps
            // ids to them.
            m_mapId2Widget = new Dictionary<int, IWidget>();
        } // end defn TaxCenterUIForm

        /// <summary>
        /// Represents form's copy of SalesTaxConfiguration object. Lazy-load getter.
        /// </summary>
        public SalesTaxConfiguration       SalesTaxConfig
        {
            get
            {
                // Loads only on first access. After that only RefreshWidget(-1) reloads the
                // settings.
                if (null == m_SalesTaxConfig)
                {
                    LoadSalesTaxConfiguration();
                }
                return m_SalesTaxConfig;
            }
            protected set
            {
                m_SalesTaxConfig = value;
            }
        }

        /// <summary>
        /// Represents a very strict, by source, fundtion to
        /// set up widget, assign id and inject metadata.
        /// </summary>
        /// <param name="widgetType">
        /// Represents the capitalized string name of the expected
        /// widget.
        /// </param>
        /// <param name="widgetId">
        /// Represents the id to assign to the widget so at runtime
        /// the widget can be associated with its host js code.
        /// </param>
        /// <param name="xmlWidgetProperties">
        /// Represents encoded metadata used to initialize the widget.
        /// </param>
        public void InitializeWidgets(string widgetType, int widgetId, XPathNavigator xmlWidgetProperties)
        {
            IWidget w = null;
            // Type names match without regard to case, so "List" and "LIST" both select the
            // accounts widget.
            switch (widgetType.ToUpper())
            {
                case "LIST":
                    w = m_TaxAccountsWidget;
                    // Dictionary.Add throws ArgumentException if widgetId is already registered,
                    // so each id can be initialized only once.
                    m_mapId2Widget.Add(widgetId, m_TaxAccountsWidget);
                break;
                case "TAXSETUP":
                    w = m_TaxSetupWidget;
                    m_mapId2Widget.Add(widgetId, m_TaxSetupWidget);
                break;
                default:
                   Operations.Manager.SEVERE_ERROR_MSG(
                       @"Initialization for widget of type [{0}] not implemented",
                       new object[] { widgetType });
                // Unknown types are reported and skipped without registering an id.
                return;
            } // end switch

            w.WidgetId = widgetId;
            // Empty metadata skips parsing, but the widget is still refreshed. Malformed XML
            // throws from LoadXml and is not caught here.
            if (!String.IsNullOrEmpty(xmlWidgetProperties.Value))
            {
                XmlDocument xmlWidgetProps = new XmlDocument();

                xmlWidgetProps.LoadXml(xmlWidgetProperties.Value);
                w.ParseMetaData(xmlWidgetProps.CreateNavigator());
            }                
            w.RefreshData();
        } // end defn InitializeWidgets

        /// <summary>
        /// Represents a targeted update call for the specified widget.
        /// </summary>
        /// <param name="widgetId">
        /// Represents the id of the wiget using the expected host 
        /// encoding scheme. -1 means refresh all id widgets.
        /// </param>
        public void RefreshWidget(Int32 widgetId)
        {
            // Pumps pending messages between refreshes to keep the UI responsive. A handler run
            // here must not add ids while the loop below enumerates the map, or the enumeration
            // throws.
            Application.DoEvents();
            // With -1 the settings are reloaded before any widget refreshes, so widgets read the
            // new configuration. An id that was never registered is ignored.
            if ((int)TaxCenterController.RequestId.ALL_WIDGETS == widgetId)
            {
                LoadSalesTaxConfiguration();                
                foreach (KeyValuePair<Int32,IWidget> p in m_mapId2Widget)
                {
                    p.Value.RefreshData();
                    Application.DoEvents();
                }
            }
            else if (m_mapId2Widget.ContainsKey(widgetId))
            {
                IWidget w = m_mapId2Widget[widgetId];
                w.RefreshData();
                Application.DoEvents();
            } // end if
        } // end defn RefreshWidget

        /// <summary>
        /// Handles decision logic when user resizes the entire 
        /// form and controls. Any algorithm which either increases
        /// or decreases the way controls are arranged, should be
        /// implemented in this function.
        /// </summary>
        private void TaxCenterUIForm_Resize(object sender, EventArgs e)
        {
            // Batches the size and location changes into one layout pass.
            SuspendLayout();
            // Assumption, all widgets should have same minimum width.
            Operations.Manager.DBG_ASSERT_MSG(
                m_TaxAccountsWidget.MinimumSize.Width == m_TaxSetupWidget.MinimumSize.Width,
                "Resize logic assumes widgets have same minimum width; however they do not.");

            // We want widgets to always be oriented vertically stacked,
            // resize of one of them, will resize the other.
            // First, make them the same width as the containing form.
            m_TaxAccountsWidget.Width  = Width - Padding.Horizontal - m_TaxAccountsWidget.Margin.Horizontal;
            // Both widgets share one width, which keeps them stacked flush.
            m_TaxSetupWidget.Width     = m_TaxAccountsWidget.Width;

            // Consider the height: subtract out padding, and margins of the
            // widgets.
            int netHeight = Height - Padding.Vertical - m_TaxAccountsWidget.Margin.Vertical - m_TaxSetupWidget.Margin.Vertical;

            // The top widget takes 40%
            m_TaxAccountsWidget.Height = (netHeight * 4) / 10;
            // The second widget takes the remainder
            m_TaxSetupWidget.Height    = netHeight - m_TaxAccountsWidget.Height;

            // Places the lower widget directly under the upper one, separated by both margins.
            m_TaxSetupWidget.Location = new Point(
                m_TaxSetupWidget.Location.X,
                m_TaxAccountsWidget.Location.Y + 
                m_TaxAccountsWidget.Height     + 
                m_TaxAccountsWidget.Margin.Bottom + m_TaxSetupWidget.Margin.Top);

            ResumeLayout();
        } // end defn TaxCenterUIForm_Resize

        /// <summary>
        /// Loads the SalesTaxConfiguration object from the XML data
        /// provided by the tax center controller.
        /// </summary>
        private void LoadSalesTaxConfiguration()
        {
            // The new object is assigned before parsing. If GetData or parsing fails,
            // SalesTaxConfig holds an empty or partly loaded configuration rather than null, so
            // the lazy getter does not retry.
            m_SalesTaxConfig = new SalesTaxConfiguration();
            // This call is outside the try, so its exceptions reach the caller.
            string ret = TaxCenterController.GetData(-1);

            try
            {
                XmlDocument doc = new XmlDocument();

                doc.LoadXml(ret);
                m_SalesTaxConfig.LoadFromXML(doc);
            }
            catch (Exception e)
            {
                // Parse failures are reported and swallowed; callers still get the object created
                // above.
                Operations.Manager.SEVERE_ERROR_MSG(@"Exception: {0}", new object[]{e.ToString()});
            } // end try - catch
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaxCenterUIForm));
            this.m_TaxAccountsWidget = new TaxCenterUI.TaxAccountsAndPaymentsWidget();
            this.m_TaxSetupWidget = new TaxCenterUI.TaxSetupWidget();
            this.SuspendLayout();
            // 
            // m_TaxAccountsWidget
            // 
            this.m_TaxAccountsWidget.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.m_TaxAccountsWidget, "m_TaxAccountsWidget");
            this.m_TaxAccountsWidget.MinimumSize = new System.Drawing.Size(840, 230);
            this.m_TaxAccountsWidget.Name = "m_TaxAccountsWidget";
            this.m_TaxAccountsWidget.WidgetId = 0;
            // 
            // m_TaxSetupWidget
            // 
            resources.ApplyResources(this.m_TaxSetupWidget, "m_TaxSetupWidget");
            this.m_TaxSetupWidget.BackColor = System.Drawing.Color.White;
            this.m_TaxSetupWidget.MinimumSize = new System.Drawing.Size(840, 280);
            this.m_TaxSetupWidget.Name = "m_TaxSetupWidget";
            this.m_TaxSetupWidget.WidgetId = 0;
            // 
            // TaxCenterUIForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.m_TaxAccountsWidget);
            this.Controls.Add(this.m_TaxSetupWidget);
            this.Name = "TaxCenterUIForm";
            this.Resize += new System.EventHandler(this.TaxCenterUIForm_Resize);
            this.ResumeLayout(false);

        }

        #endregion
    } // end class TaxCenterUIForm
} // end namespace TaxCenterUI
