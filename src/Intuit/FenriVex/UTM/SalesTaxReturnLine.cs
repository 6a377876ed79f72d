/*
 * Holds one line of a tax return: id, description, prefix, line text, line type and whether it
 * counts toward the total. Static checks sort each line type into sales or purchases and into
 * domestic or EC, and the instance versions apply those checks to LineType.
 * SalesTaxReturnGroupLine uses the static checks on its override type.
 */
using System;

namespace Intuit.FenriVex.UTM
{
    class SalesTaxReturnLine
    {
        #region Attributes

        public const Int16 INVALID_LINE_ID = -1;
        
        private Int16 m_Id = INVALID_LINE_ID;
        private String m_Description = "";
        private String m_LinePrefix = "";
        private String m_Line = "";
        /// <summary>
        /// A new line has type None, so each classification method returns false for it until a
        /// type is set.
        /// </summary>
        private SalesTaxLineType m_Type = SalesTaxLineType.None;
        /// <summary>
        /// Lines count toward the total unless a caller turns this off.
        /// </summary>
        private bool m_isIncludedInTotal = true;

        #endregion Attributes

        public SalesTaxReturnLine()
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

        public String LinePrefix
        {
            get { return m_LinePrefix; }
            set { m_LinePrefix = value; }
        }

        public String Line
        {
            get { return m_Line; }
            set { m_Line = value; }
        }

        public SalesTaxLineType LineType
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public bool IsIncludedInTotal
        {
            get { return m_isIncludedInTotal; }
            set { m_isIncludedInTotal = value; }
        }
    
        #endregion Properties

        #region Enums

        /// <summary>
        /// Each of the eight types from TaxOnSales to ECPurchases falls into exactly one of sales
        /// or purchases and exactly one of domestic or EC. Subtotal, Total and None fall into none
        /// of them, so every check below returns false for those three.
        /// </summary>
        public enum SalesTaxLineType
        {
            TaxOnSales = 0,
            TaxOnECSales = 1,
            TaxOnPurchases = 2,
            TaxOnECPurchases = 3,
            Sales = 4,
            Purchases = 5,
            ECSales = 6,
            ECPurchases = 7,
            Subtotal = 8,
            Total = 9,
            None = 10
        }

        #endregion Enums

        #region Methods

        /// <summary>
        /// Counts both the tax amount types and the taxable amount types (Sales, ECSales) as the
        /// sales side.
        /// </summary>
        public static bool IsTaxOnSalesLineType(SalesTaxLineType lineType)
        {
            return lineType == SalesTaxLineType.TaxOnSales ||
                   lineType == SalesTaxLineType.TaxOnECSales ||
                   lineType == SalesTaxLineType.Sales ||
                   lineType == SalesTaxLineType.ECSales;
        }

        public bool IsTaxOnSales()
        {
            return IsTaxOnSalesLineType(LineType);
        }

        /// <summary>
        /// Counts both tax amount and taxable amount purchase types, domestic and EC.
        /// </summary>
        public static bool IsTaxOnPurchasesLineType(SalesTaxLineType lineType)
        {
            return lineType == SalesTaxLineType.TaxOnPurchases ||
                   lineType == SalesTaxLineType.TaxOnECPurchases ||
                   lineType == SalesTaxLineType.Purchases ||
                   lineType == SalesTaxLineType.ECPurchases;
        }

        public bool IsTaxOnPurchases()
        {
            return IsTaxOnPurchasesLineType(LineType);
        }

        /// <summary>
        /// The domestic types are the four without EC in their name; for example, TaxOnECSales
        /// returns false here and true in IsEuropeanCommunityLineType.
        /// </summary>
        public static bool IsDomesticLineType(SalesTaxLineType lineType)
        {
            return (lineType == SalesTaxLineType.TaxOnSales ||
                    lineType == SalesTaxLineType.TaxOnPurchases ||
                    lineType == SalesTaxLineType.Sales ||
                    lineType == SalesTaxLineType.Purchases);
        }

        public bool IsDomesticLine()
        {
            return IsDomesticLineType(LineType);
        }

        /// <summary>
        /// The EC types are the other four of the eight classified types.
        /// </summary>
        public static bool IsEuropeanCommunityLineType(SalesTaxLineType lineType)
        {
            return (lineType == SalesTaxLineType.TaxOnECSales ||
                    lineType == SalesTaxLineType.TaxOnECPurchases ||
                    lineType == SalesTaxLineType.ECSales ||
                    lineType == SalesTaxLineType.ECPurchases);
        }

        public bool IsEuropeanCommunityLine()
        {
            return IsEuropeanCommunityLineType(LineType);
        }

        public override string ToString()
        {
            // Returns Description, so lists and combo boxes show the line's description.
            return Description;
        }

        #endregion Methods
    }
}
