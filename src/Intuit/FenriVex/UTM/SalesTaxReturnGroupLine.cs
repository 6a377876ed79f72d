/*
 * Combines a tax amount line and a taxable amount line into one group row of a return. The sales,
 * purchases, domestic and EC checks use LineTypeOverride when it is not None and ignore the member
 * lines. With no override, they derive the answer from whichever member lines are present. IsValid
 * needs an assigned id and at least one member, and the group must not count as both sales and
 * purchases.
 */
using System;

namespace Intuit.FenriVex.UTM
{
    class SalesTaxReturnGroupLine
    {
        #region Attributes

        private Int16 m_Id = SalesTaxReturnLine.INVALID_LINE_ID;
        private String m_Description = "";
        private SalesTaxReturnLine m_TaxLine = null;
        private SalesTaxReturnLine m_TaxableLine = null;
        /// <summary>
        /// None means the type is not fixed and is worked out from the member lines.
        /// </summary>
        private SalesTaxReturnLine.SalesTaxLineType m_LineTypeOverride = SalesTaxReturnLine.SalesTaxLineType.None;

        #endregion Attributes

        public SalesTaxReturnGroupLine()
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

        public SalesTaxReturnLine.SalesTaxLineType LineTypeOverride
        {
            get { return m_LineTypeOverride; }
            set { m_LineTypeOverride = value; }
        }

        public SalesTaxReturnLine TaxLine
        {
            get { return m_TaxLine; }
            set { m_TaxLine = value; }
        }

        public SalesTaxReturnLine TaxableLine
        {
            get { return m_TaxableLine; }
            set { m_TaxableLine = value; }
        }

        #endregion Properties

        public bool IsValid()
        {
            bool IsValidGroupLine = false;

            if (Id != SalesTaxReturnLine.INVALID_LINE_ID &&
                (TaxLine != null || TaxableLine != null))
            {
                // group line is valid, now let's determine if this group is tax on sales or tax on purchases (not a mixed group)
                IsValidGroupLine = !IsTaxOnSales() || !IsTaxOnPurchases();
            }

            return IsValidGroupLine;
        }

        public bool IsTaxOnSales()
        {
            bool IsOnSales = false;
            if (LineTypeOverride == SalesTaxReturnLine.SalesTaxLineType.None)
            {
                // TaxLine is checked first, and TaxableLine only when TaxLine does not match;
                // either member matching is enough.
                if (TaxLine != null && TaxLine.IsTaxOnSales())
                {
                    IsOnSales = true;
                }
                else if (TaxableLine != null && TaxableLine.IsTaxOnSales())
                {
                    IsOnSales = true;
                }
            }
            else
            {
                // use the override type to determine what this line represents
                IsOnSales = SalesTaxReturnLine.IsTaxOnSalesLineType(LineTypeOverride);
            }
            
            return IsOnSales;
        }

        public bool IsTaxOnPurchases()
        {
            bool IsOnPurchases = false;
            if (LineTypeOverride == SalesTaxReturnLine.SalesTaxLineType.None)
            {
                if (TaxLine != null && TaxLine.IsTaxOnPurchases())
                {
                    IsOnPurchases = true;
                }
                else if (TaxableLine != null && TaxableLine.IsTaxOnPurchases())
                {
                    IsOnPurchases = true;
                }
            }
            else
            {
                // use the override type to determine what this line represents
                IsOnPurchases = SalesTaxReturnLine.IsTaxOnPurchasesLineType(LineTypeOverride);
            }
            
            return IsOnPurchases;
        }

        public bool HasDomesticLinesOnly()
        {
            if (LineTypeOverride == SalesTaxReturnLine.SalesTaxLineType.None)
            {
                // Needs at least one member, and every member present must be domestic. TaxLine
                // TaxOnSales with no TaxableLine gives true; adding a TaxableLine of type ECSales
                // gives false; two null members give false.
                if ((TaxLine != null || TaxableLine != null) &&
                    (TaxLine == null || TaxLine.IsDomesticLine()) &&
                    (TaxableLine == null || TaxableLine.IsDomesticLine()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return SalesTaxReturnLine.IsDomesticLineType(LineTypeOverride);
            }
        }
        
        public bool HasEuropeanCommunityLine()
        {
            if (LineTypeOverride == SalesTaxReturnLine.SalesTaxLineType.None)
            {
                // One EC member is enough, so a mixed group reports an EC line and also fails
                // HasDomesticLinesOnly.
                if ((TaxLine != null && TaxLine.IsEuropeanCommunityLine()) ||
                    (TaxableLine != null && TaxableLine.IsEuropeanCommunityLine()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return SalesTaxReturnLine.IsEuropeanCommunityLineType(LineTypeOverride);
            }
        }
        
        public override string ToString()
        {
            return Description;
        }
    }
}
