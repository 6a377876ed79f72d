using System;
using System.Collections.Generic;
using Intuit.FenriVex.UI.InterOpUtils;

namespace Intuit.FenriVex.UTM
{
    /// <summary>
    /// A tax item made of other tax items, all applied together; groups do not nest.
    /// </summary>
    class TaxGroup : TaxItem
    {
        private List<TaxItem> m_TaxItems = new List<TaxItem>();

        public TaxGroup()
        {
        }

        /// <summary>
        /// A group holding the one item, or an empty group for null.
        /// </summary>
        public TaxGroup(TaxItem taxItem)
        {
            if (null != taxItem)
            {
                TaxType = taxItem.TaxType;
                AddTaxItem(taxItem);
            }
        }

        public List<TaxItem> TaxItems
        {
            get { return m_TaxItems; }
        }

        public int ItemCount
        {
            get { return m_TaxItems.Count; }
        }

        public override bool IsTaxGroup()
        {
            return true;
        }

        public bool IsEmpty()
        {
            return 0 == m_TaxItems.Count;
        }

        public TaxItem GetFirstTaxItem()
        {
            return IsEmpty() ? null : m_TaxItems[0];
        }

        /// <summary>
        /// Adds the item unless the group holds one of that name already.
        /// </summary>
        public void AddTaxItem(TaxItem taxItem)
        {
            if (Operations.Manager.VERIFY_MSG(null != taxItem && !taxItem.IsTaxGroup(),
                "Only a tax item can be added to tax group [{0}].", Name))
            {
                if (!m_TaxItems.Exists(item => item.Name == taxItem.Name))
                {
                    m_TaxItems.Add(taxItem);
                }
            }
        }

        /// <summary>
        /// Adds the code's items of the side that the line type names.
        /// </summary>
        public void AddTaxCode(SalesTaxCode taxCode, SalesTaxReturnLine.SalesTaxLineType lineType)
        {
            Dictionary<string, TaxItem> codeItems = SalesTaxReturnLine.IsTaxOnPurchasesLineType(lineType)
                ? taxCode.PurchaseTaxItems
                : taxCode.SalesTaxItems;
            foreach (KeyValuePair<string, TaxItem> entry in codeItems)
            {
                AddTaxItem(entry.Value);
            }
        }
    }
}
