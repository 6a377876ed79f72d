/*
 * Describes one tax return form: its id, description, default line ids, and its return lines and
 * group lines, each stored by Int16 id. Sorted dictionaries make enumeration run in ascending id
 * order. GetReturnLineDisplayName labels a line with this return's prefix, not the line's own
 * LinePrefix, and falls back to a placeholder resource.
 */
using System;
using Properties = Intuit.FenriVex.TaxCenter.UI.Properties;
using System.Collections.Generic;

namespace Intuit.FenriVex.UTM
{
    class SalesTaxReturn
    {
        #region Attributes

        public const Int16 DEFAULT_RETURN_ID = 0;
        public const Int16 INVALID_RETURN_ID = -1;

        /// <summary>
        /// A new return starts with INVALID_RETURN_ID (-1) until an id is assigned.
        /// </summary>
        private Int16 m_Id = INVALID_RETURN_ID;
        private String m_Description = "";
        private Int16 m_DefaultSalesTaxLineId = SalesTaxReturnLine.INVALID_LINE_ID;
        private Int16 m_DefaultPurchaseTaxLineId = SalesTaxReturnLine.INVALID_LINE_ID;

        private SortedDictionary<Int16, SalesTaxReturnLine> m_TaxLines = new SortedDictionary<Int16, SalesTaxReturnLine>();
        private SortedDictionary<Int16, SalesTaxReturnGroupLine> m_GroupLines = new SortedDictionary<Int16, SalesTaxReturnGroupLine>();

        /// <summary>
        /// Starts from the resource default prefix and feeds GetReturnLineDisplayName.
        /// </summary>
        private String m_LinePrefix = Properties.Resources.TAX_RETURN_LINE_DEFAULT_PREFIX;

        #endregion Attributes

        public SalesTaxReturn()
        {
        }

        #region Properties

        public Int16 Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        public String Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public Int16 DefaultSalesTaxLineId
        {
            // The getter is private, so outside code can set the default line ids but only this
            // class can read them; both start as INVALID_LINE_ID.
            private get { return m_DefaultSalesTaxLineId; }
            set { m_DefaultSalesTaxLineId = value; }
        }

        public Int16 DefaultPurchaseTaxLineId
        {
            private get { return m_DefaultPurchaseTaxLineId; }
            set { m_DefaultPurchaseTaxLineId = value; }
        }

        public SortedDictionary<Int16, SalesTaxReturnLine> TaxLines
        {
            get { return m_TaxLines; }
            set { m_TaxLines = value; }
        }

        public SortedDictionary<Int16, SalesTaxReturnGroupLine> GroupLines
        {
            get { return m_GroupLines; }
            set { m_GroupLines = value; }
        }

        public String LinePrefix
        {
            get { return m_LinePrefix; }
            set { m_LinePrefix = value; }
        }

        #endregion Properties


        #region Public Methods

        public string GetReturnLineDisplayName(SalesTaxReturnLine returnLine)
        {
            // A null line or a line with empty Line text returns this placeholder instead of a
            // formatted name.
            string DisplayName = Properties.Resources.TAX_ITEM_LINE_MISSING_PLACEHOLDER;

            if (returnLine != null && !String.IsNullOrEmpty(returnLine.Line))
                DisplayName = String.Format(Properties.Resources.RETURN_LINE_DISPLAY_NAME_FORMAT, LinePrefix, returnLine.Line);

            return DisplayName;
        }

        #endregion
    }
}
