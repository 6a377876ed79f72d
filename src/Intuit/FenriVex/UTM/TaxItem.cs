using System;
using Intuit.FenriVex.TaxCenter.UI.Properties;
using Intuit.FenriVex.UI.InterOpUtils;

namespace Intuit.FenriVex.UTM
{
    /// <summary>
    /// A tax rate that an agency collects or pays, reported on one group line of the agency's
    /// return.
    /// </summary>
    class TaxItem
    {
        private String m_Name = "";
        private String m_Description = "";
        private Double m_Rate = 0.0;
        private bool m_RateIsPercent = true;
        private Int16 m_ReturnLineID = SalesTaxReturnLine.INVALID_LINE_ID;
        private SalesTaxAgency m_Agency = null;
        private SalesTaxReturnLine.SalesTaxLineType m_TaxType = SalesTaxReturnLine.SalesTaxLineType.None;
        private bool m_IsHidden = false;
        private int m_ExportableID;

        public TaxItem()
        {
        }

        /// <summary>
        /// A new item for the tax's sales or purchases side, named after the tax.
        /// </summary>
        public TaxItem(String taxName, SalesTaxReturnLine.SalesTaxLineType taxType, SalesTaxAgency agency)
        {
            m_Name = TaxItemNameFromTaxName(taxName, taxType);
            m_Description = TaxItemDescriptionFromTaxDescription(taxName, taxType);
            m_TaxType = taxType;
            m_Agency = agency;
        }

        #region Properties

        public String Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public String Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public Double Rate
        {
            get { return m_Rate; }
            set { m_Rate = value; }
        }

        public bool RateIsPercent
        {
            get { return m_RateIsPercent; }
            set { m_RateIsPercent = value; }
        }

        public String RateAsDisplayString
        {
            get
            {
                return RateIsPercent ? Util.Double2PercentString(Rate, false) : Util.Double2CurrencyString(Rate, false);
            }
        }

        /// <summary>
        /// Id of the group line on the agency's return.
        /// </summary>
        public Int16 ReturnLineID
        {
            get { return m_ReturnLineID; }
            set { m_ReturnLineID = value; }
        }

        public SalesTaxAgency Agency
        {
            get { return m_Agency; }
            set { m_Agency = value; }
        }

        public SalesTaxReturnLine.SalesTaxLineType TaxType
        {
            get { return m_TaxType; }
            set { m_TaxType = value; }
        }

        public bool IsHidden
        {
            get { return m_IsHidden; }
            set { m_IsHidden = value; }
        }

        public int ExportableID
        {
            get { return m_ExportableID; }
            set { m_ExportableID = value; }
        }

        #endregion Properties

        #region Public Methods

        public virtual bool IsTaxGroup()
        {
            return false;
        }

        public bool IsTaxOnSales()
        {
            return SalesTaxReturnLine.IsTaxOnSalesLineType(TaxType);
        }

        public bool IsTaxOnPurchases()
        {
            return SalesTaxReturnLine.IsTaxOnPurchasesLineType(TaxType);
        }

        /// <summary>
        /// Copy of this item; the agency is shared, not cloned.
        /// </summary>
        public TaxItem Clone()
        {
            return (TaxItem)MemberwiseClone();
        }

        /// <summary>
        /// The sales side keeps the tax's name; the purchases side gets the purchases form of it,
        /// so that the two items of one tax have different names.
        /// </summary>
        public static string TaxItemNameFromTaxName(string taxName, SalesTaxReturnLine.SalesTaxLineType lineType)
        {
            return SalesTaxReturnLine.IsTaxOnPurchasesLineType(lineType)
                ? String.Format(Resources.TAX_ON_PURCHASES_ITEM_FORMAT, taxName)
                : taxName;
        }

        public static string TaxItemDescriptionFromTaxDescription(string taxDescription, SalesTaxReturnLine.SalesTaxLineType lineType)
        {
            return SalesTaxReturnLine.IsTaxOnPurchasesLineType(lineType)
                ? String.Format(Resources.TAX_ON_PURCHASES_ITEM_FORMAT, taxDescription)
                : taxDescription;
        }

        public override string ToString()
        {
            return Name;
        }

        #endregion Public Methods
    }
}
