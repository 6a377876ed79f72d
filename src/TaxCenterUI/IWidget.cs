using System.Xml.XPath;

namespace TaxCenterUI
{
    /// <summary>
    /// A dashboard widget that the host addresses by id.
    /// </summary>
    internal interface IWidget
    {
        int WidgetId
        {
            get;
            set;
        }

        /// <summary>
        /// Applies the widget's metadata, the preferences it saved last.
        /// </summary>
        void ParseMetaData(XPathNavigator xmlProperties);

        /// <summary>
        /// Shows the current sales tax configuration.
        /// </summary>
        void RefreshData();

        WidgetType GetWidgetType();
    }

    internal enum WidgetType
    {
        eSimpleList,
        eTaxSetup,
    }

    /// <summary>
    /// Command ids that the widgets send to the host through ExecuteCommand.
    /// </summary>
    internal static class WidgetCommandId
    {
        public const int ePayAgency = 1;
        public const int eViewSummaryReport = 2;
        public const int eViewDetailReport = 3;
        public const int eViewExceptionsReport = 4;
        public const int eEditAgency = 5;
        public const int eViewAccount = 6;
        public const int eHelpCommand = 7;
    }
}
