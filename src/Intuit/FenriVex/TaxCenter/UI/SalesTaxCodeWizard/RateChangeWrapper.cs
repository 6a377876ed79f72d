/*
 * Takes a TaxItem's export ID, name, description, rate and percent flag at construction. Each
 * original value is read-only, and each modified copy starts equal to it and can be set later.
 * HasChanged compares only the rate and the percent flag, so changing only the name or description
 * leaves it false. ModifyTaxRateStep maps its rate boxes to these wrappers and writes
 * ModifiedItemRate in its Step_Validated.
 */
using System;
using Intuit.FenriVex.UTM;

namespace Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard
{
    /// <summary>
    /// A tax item's name, description and rate as they were, and as the change-rate flow leaves
    /// them.
    /// </summary>
    internal class RateChangeWrapper
    {
        /// <summary>
        /// The export ID of the item the wrapper was built from. It has no setter.
        /// </summary>
        private readonly int m_ExportableID;
        private readonly String m_OriginalItemName;
        private readonly String m_OriginalItemDescription;
        private readonly Double m_OriginalItemRate;
        private readonly bool m_OriginalItemRateIsPercent;
        private String m_ModifiedItemName;
        private String m_ModifiedItemDescription;
        private Double m_ModifiedItemRate;
        private bool m_ModifiedItemRateIsPercent;

        public RateChangeWrapper(TaxItem taxItem)
        {
            m_ExportableID = taxItem.ExportableID;
            // Each chained assignment gives both fields the same starting value. So HasChanged is
            // false until a setter changes the rate or the percent flag.
            m_OriginalItemName = m_ModifiedItemName = taxItem.Name;
            m_OriginalItemDescription = m_ModifiedItemDescription = taxItem.Description;
            m_OriginalItemRate = m_ModifiedItemRate = taxItem.Rate;
            m_OriginalItemRateIsPercent = m_ModifiedItemRateIsPercent = taxItem.RateIsPercent;
        }

        public int ExportableID
        {
            get { return m_ExportableID; }
        }

        public String OriginalItemName
        {
            get { return m_OriginalItemName; }
        }

        public String ModifiedItemName
        {
            get { return m_ModifiedItemName; }
            set { m_ModifiedItemName = value; }
        }

        public String OriginalItemDescription
        {
            get { return m_OriginalItemDescription; }
        }

        public String ModifiedItemDescription
        {
            get { return m_ModifiedItemDescription; }
            set { m_ModifiedItemDescription = value; }
        }

        public Double OriginalItemRate
        {
            get { return m_OriginalItemRate; }
        }

        public Double ModifiedItemRate
        {
            get { return m_ModifiedItemRate; }
            set { m_ModifiedItemRate = value; }
        }

        public bool OriginalItemRateIsPercent
        {
            get { return m_OriginalItemRateIsPercent; }
        }

        public bool ModifiedItemRateIsPercent
        {
            get { return m_ModifiedItemRateIsPercent; }
            set { m_ModifiedItemRateIsPercent = value; }
        }

        /// <summary>
        /// An item changes when its rate does; a new name or description goes with a new rate.
        /// </summary>
        public bool HasChanged
        {
            get
            {
                // This is an exact double comparison: 0.05 against 0.05 is unchanged, but 0.05
                // against 0.0500001 is changed. Switching between percent and amount at the same
                // number also counts as a change.
                return m_OriginalItemRate != m_ModifiedItemRate ||
                       m_OriginalItemRateIsPercent != m_ModifiedItemRateIsPercent;
            }
        }
    }
}
