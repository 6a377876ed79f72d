/*
 * Represents a tax code that pairs a sales-side tax item with a purchase-side tax item; each side
 * may be null, a single TaxItem or a TaxGroup of items. SalesTaxItems and PurchaseTaxItems flatten
 * a side into a fresh dictionary keyed by item name on every read. ConvertTaxItemsToTaxGroups
 * wraps both sides in groups named after the code. ConsolidateTaxItemsFromTaxGroups undoes this by
 * clearing empty groups and unwrapping single-item groups of the right side. Clone copies the
 * fields but keeps references to the same tax items.
 */
using System;
using System.Collections.Generic;
using Intuit.FenriVex.UI.InterOpUtils;

namespace Intuit.FenriVex.UTM
{
	class SalesTaxCode
	{
		private String m_CodeName;
		private String m_Description = "";
		private TaxItem m_SalesTaxItem;
		private TaxItem m_PurchaseTaxItem;

		private bool m_IsHidden = false;
		private bool m_IsTaxable = false;
        private int m_ExportableID;

		public SalesTaxCode()
		{
		}

		#region Properties

		public TaxItem SalesTaxItem
		{
			get { return m_SalesTaxItem; }
			set { m_SalesTaxItem = value; }
		}

        /// <summary>
        /// A new dictionary is built on every read, so adding to it does not change the code. A
        /// nested group fails VERIFY_MSG and is skipped. Dictionary.Add throws when two members
        /// share a name.
        /// </summary>
        public Dictionary<string, TaxItem> SalesTaxItems
        {
            get
            {
                Dictionary<string, TaxItem> TmpSalesTaxItems = new Dictionary<string, TaxItem>();
                if (SalesTaxItem != null)
                {
                    // A group contributes each of its members; a single item contributes itself
                    // under its own name.
                    if (SalesTaxItem.IsTaxGroup())
                    {
                        // tax item group
                        TaxGroup GroupSalesTaxItem = SalesTaxItem as TaxGroup;

                        foreach (TaxItem taxItem in GroupSalesTaxItem.TaxItems)
                        {
                            if (Operations.Manager.VERIFY_MSG(!taxItem.IsTaxGroup(),
                                "A tax item group cannot exist within another tax item group"))
                            {
                                TmpSalesTaxItems.Add(taxItem.Name, taxItem);
                            }
                        }
                    }
                    else
                    {
                        // non-group tax item
                        TmpSalesTaxItems.Add(SalesTaxItem.Name, SalesTaxItem);
                    }
                }
                return TmpSalesTaxItems;
            }
        }
		
		public TaxItem PurchaseTaxItem
		{
			get { return m_PurchaseTaxItem; }
			set { m_PurchaseTaxItem = value; }
		}

        /// <summary>
        /// Uses the same flattening rules as SalesTaxItems, applied to the purchase side.
        /// </summary>
        public Dictionary<string, TaxItem> PurchaseTaxItems
        {
            get
            {
                Dictionary<string, TaxItem> TmpPurchaseTaxItems = new Dictionary<string, TaxItem>();
                if (PurchaseTaxItem != null)
                {
                    if (PurchaseTaxItem.IsTaxGroup())
                    {
                        // tax item group
                        TaxGroup GroupPurchaseTaxItem = PurchaseTaxItem as TaxGroup;

                        foreach (TaxItem taxItem in GroupPurchaseTaxItem.TaxItems)
                        {
                            if (Operations.Manager.VERIFY_MSG(!taxItem.IsTaxGroup(),
                                "A tax item group cannot exist within another tax item group"))
                            {
                                TmpPurchaseTaxItems.Add(taxItem.Name, taxItem);
                            }
                        }
                    }
                    else
                    {
                        // non-group tax item
                        TmpPurchaseTaxItems.Add(PurchaseTaxItem.Name, PurchaseTaxItem);
                    }
                }
                return TmpPurchaseTaxItems;
            }
        }

        public string CodeName
		{
			get { return m_CodeName; }
			set { m_CodeName = value; }
		}

		public string Description
		{
			get { return m_Description; }
			set { m_Description = value; }
		}

		public bool IsHidden
		{
			get { return m_IsHidden; }
			set { m_IsHidden = value; }
		}

		public bool IsTaxable
		{
			get { return m_IsTaxable; }
			set { m_IsTaxable = value; }
		}

        public int ExportableID
        {
            get { return m_ExportableID; }
            set { m_ExportableID = value; }
        }


		#endregion Properties

		#region Public Methods

        /// <summary>
        /// Copy of this tax code -- the tax items are shared, not cloned.
        /// </summary>
        /// <returns>SalesTaxCode - copy of this tax code</returns>
        public SalesTaxCode Clone()
        {
            SalesTaxCode salesTaxCodeClone = new SalesTaxCode();

            salesTaxCodeClone.m_CodeName = m_CodeName;
            salesTaxCodeClone.m_Description = m_Description;
            salesTaxCodeClone.m_ExportableID = m_ExportableID;
            salesTaxCodeClone.m_IsHidden = m_IsHidden;
            salesTaxCodeClone.m_IsTaxable = m_IsTaxable;
            // Plain reference copies: a change to a group's members made through the clone also
            // shows in the original. Replacing a whole item on the clone, as the convert and
            // consolidate methods do, leaves the original unchanged.
            salesTaxCodeClone.m_PurchaseTaxItem = m_PurchaseTaxItem;
            salesTaxCodeClone.m_SalesTaxItem = m_SalesTaxItem;

            return salesTaxCodeClone;
        }

        /// <summary>
        /// Helper function that will convert any non-taxgroup TaxItem objects in this sales tax code into TaxGroup objects.
        /// </summary>
        public void ConvertTaxItemsToTaxGroups()
        {
            // sales item
            if (SalesTaxItem == null || !SalesTaxItem.IsTaxGroup())
            {
                // A null side or a single item is passed into a new group, which gets a name and
                // description built from this code with the TaxOnSales type. A side that is
                // already a group is left as it is and keeps its own name.
                TaxGroup TmpSalesTaxItem = new TaxGroup(SalesTaxItem);
                TmpSalesTaxItem.Name = TaxItem.TaxItemNameFromTaxName(
                    CodeName, SalesTaxReturnLine.SalesTaxLineType.TaxOnSales);
                TmpSalesTaxItem.Description = TaxItem.TaxItemDescriptionFromTaxDescription(
                    Description, SalesTaxReturnLine.SalesTaxLineType.TaxOnSales);
                SalesTaxItem = TmpSalesTaxItem;
            }

            // purchase item
            if (PurchaseTaxItem == null || !PurchaseTaxItem.IsTaxGroup())
            {
                // Same as the sales side, but the name and description are built with the
                // TaxOnPurchases line type.
                TaxGroup TmpPurchaseTaxItem = new TaxGroup(PurchaseTaxItem);
                TmpPurchaseTaxItem.Name = TaxItem.TaxItemNameFromTaxName(
                    CodeName, SalesTaxReturnLine.SalesTaxLineType.TaxOnPurchases);
                TmpPurchaseTaxItem.Description = TaxItem.TaxItemDescriptionFromTaxDescription(
                    Description, SalesTaxReturnLine.SalesTaxLineType.TaxOnPurchases);
                PurchaseTaxItem = TmpPurchaseTaxItem;
            }
            // After both branches each side is a group, which is the state this assertion checks.
            Operations.Manager.DBG_ASSERT(SalesTaxItem.IsTaxGroup() && PurchaseTaxItem.IsTaxGroup());
        }
		
		/// <summary>
		/// Helper function that will convert any single-element tax groups on sales/purchase tax items into single TaxItem objects.
		/// </summary>
		public void ConsolidateTaxItemsFromTaxGroups()
		{
			// sales item
			if (SalesTaxItem != null && SalesTaxItem.IsTaxGroup())
			{
				TaxGroup TmpSalesTaxItem = SalesTaxItem as TaxGroup;
				Operations.Manager.DBG_ASSERT(null != TmpSalesTaxItem);
				
				// An empty group becomes null, so the code has no sales item at all.
				if (TmpSalesTaxItem.IsEmpty())
				{
					// empty tax group should revert back to no tax item associated with this code
					SalesTaxItem = null;
				}
				else if (1 == TmpSalesTaxItem.ItemCount)
				{
					// A one-member group is unwrapped only when that member is a tax on sales
					// item. Otherwise it stays a group, and so does any group with two or more
					// members.
					TaxItem onlyTaxItem = TmpSalesTaxItem.GetFirstTaxItem();
					
					if (onlyTaxItem.IsTaxOnSales())
					{
						SalesTaxItem = onlyTaxItem;
					}
				}
			}
			
			// purchase item
			if (PurchaseTaxItem != null && PurchaseTaxItem.IsTaxGroup())
			{
				TaxGroup TmpPurchaseTaxItem = PurchaseTaxItem as TaxGroup;
				Operations.Manager.DBG_ASSERT(null != TmpPurchaseTaxItem);
				
				if (TmpPurchaseTaxItem.IsEmpty())
				{
					// empty tax group should revert back to no tax item associated with this code
					PurchaseTaxItem = null;
					// The purchase side is the last step, so returning here skips nothing that
					// would otherwise run.
					return;
				}
				else if (1 == TmpPurchaseTaxItem.ItemCount)
				{
					TaxItem onlyTaxItem = TmpPurchaseTaxItem.GetFirstTaxItem();
					
					// A one-member group is unwrapped only when that member is a tax on purchases
					// item.
					if (onlyTaxItem.IsTaxOnPurchases())
					{
						PurchaseTaxItem = onlyTaxItem;
					}
				}
			}

		}
		
		public override string ToString()
		{
			// For example, CodeName "S" and Description "Standard" give "S - Standard"; a null
			// CodeName formats as empty text.
			return String.Format("{0} - {1}", CodeName, Description);
		}
		
		#endregion Public Methods
	}
}
