/*
 * Holds the settings of one sales tax agency: its name, the linked sales and purchase accounts,
 * balances, reporting period choices, the return form it files and several flags. Balances start
 * as NaN and the last period end starts as DateTime.MinValue until a caller sets them.
 * CollectTaxOnSales and PayTaxOnPurchases assert IsNewAgency on both get and set, so callers must
 * set IsNewAgency to true before they touch those two flags. GetAccountListAsString joins the
 * names of the two linked accounts and lists a shared name once.
 */
using System;
using Intuit.FenriVex.UI.InterOpUtils;

namespace Intuit.FenriVex.UTM
{
    class SalesTaxAgency
    {
        public const int MAX_TAX_LABEL_LENGTH = 20;

        private String m_Name = "";
        /// <summary>
        /// Either account may be null; GetAccountListAsString checks for that before it reads a
        /// name.
        /// </summary>
        private Account m_SalesAccount;
        private Account m_PurchaseAccount;
        /// <summary>
        /// NaN means the balance has not been set.
        /// </summary>
        private Double m_CurrentBalance = Double.NaN;
        private Double m_LastReportingPeriodBalance = Double.NaN;
        /// <summary>
        /// DateTime.MinValue means no period end has been recorded.
        /// </summary>
        private DateTime m_LastReportingPeriodEndDate = DateTime.MinValue;
        private bool m_IsTaxOnTax = false;
        private String m_TaxAgencyNumber = "";
        /// <summary>
        /// Stays null until a return form is assigned to this agency.
        /// </summary>
        private SalesTaxReturn m_Return = null;
        private String m_TaxLabel = "";
        /// <summary>
        /// Both period settings start as RP_UNITIALIZED until a caller chooses a period.
        /// </summary>
        private Periods.ReportingPeriodType m_ReportingPeriod = Periods.ReportingPeriodType.RP_UNITIALIZED;
        private Periods.ReportingPeriodType m_ReportingPeriodEnding = Periods.ReportingPeriodType.RP_UNITIALIZED;
        private int m_ExportableID;
        private String m_PrintOnChequeAs = "";
        /// <summary>
        /// This flag gates the CollectTaxOnSales and PayTaxOnPurchases properties through their
        /// debug assertions.
        /// </summary>
        private bool m_IsNewAgency = false;
        private bool m_CollectTaxOnSales = false;
        private bool m_PayTaxOnPurchases = false;
        private bool m_IsHidden = false;
        /// <summary>
        /// Defaults to true; the other flags in this class default to false.
        /// </summary>
        private bool m_IsTaxAppMethodAccrual = true;

        public SalesTaxAgency()
        {
        }

        // Name
        public String Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        // SalesAccount
        public Account SalesAccount
        {
            get { return m_SalesAccount; }
            set { m_SalesAccount = value; }
        }

        // PurchaseAccount
        public Account PurchaseAccount
        {
            get { return m_PurchaseAccount; }
            set { m_PurchaseAccount = value; }
        }

        // CurrentBalance
        public Double CurrentBalance
        {
            get { return m_CurrentBalance; }
            set { m_CurrentBalance = value; }
        }

        // LastReportingPeriodBalance
        public Double LastReportingPeriodBalance
        {
            get { return m_LastReportingPeriodBalance; }
            set { m_LastReportingPeriodBalance = value; }
        }

        // LastReportingPeriodEndDate
        public DateTime LastReportingPeriodEndDate
        {
            get { return m_LastReportingPeriodEndDate; }
            set { m_LastReportingPeriodEndDate = value; }
        }

        // IsTaxOnTax
        public bool IsTaxOnTax
        {
            get { return m_IsTaxOnTax; }
            set { m_IsTaxOnTax = value; }
        }

        // TaxAgencyNumber
        public String TaxAgencyNumber
        {
            get { return m_TaxAgencyNumber; }
            set { m_TaxAgencyNumber = value; }
        }

        // Return
        public SalesTaxReturn Return
        {
            get { return m_Return; }
            set { m_Return = value; }
        }

        // TaxLabel
        public String TaxLabel
        {
            get { return m_TaxLabel; }
            set { m_TaxLabel = value; }
        }

        // ReportingPeriod
        public Periods.ReportingPeriodType ReportingPeriod
        {
            get { return m_ReportingPeriod; }
            set { m_ReportingPeriod = value; }
        }

        // ReportingPeriodEnding
        public Periods.ReportingPeriodType ReportingPeriodEnding
        {
            get { return m_ReportingPeriodEnding; }
            set { m_ReportingPeriodEnding = value; }
        }

        // ExportableID
        public int ExportableID
        {
            get { return m_ExportableID; }
            set { m_ExportableID = value; }
        }

        // PrintOnChequeAs
        public String PrintOnChequeAs
        {
            get { return m_PrintOnChequeAs; }
            set { m_PrintOnChequeAs = value; }
        }


        // IsNewAgency
        public bool IsNewAgency
        {
            get { return m_IsNewAgency; }
            set { m_IsNewAgency = value; }
        }


        // CollectTaxOnSales
        public bool CollectTaxOnSales
        {
            get 
            {
                // The assertion fires when IsNewAgency is false, so set that flag first when
                // filling in a new agency.
                Operations.Manager.DBG_ASSERT(IsNewAgency);
                return m_CollectTaxOnSales;
            }
            set 
            {
                Operations.Manager.DBG_ASSERT(IsNewAgency);
                m_CollectTaxOnSales = value;
            }
        }

        // PayTaxOnPurchases
        public bool PayTaxOnPurchases
        {
            get
            {
                // The same IsNewAgency rule applies as for CollectTaxOnSales.
                Operations.Manager.DBG_ASSERT(IsNewAgency);
                return m_PayTaxOnPurchases;
            }
            set
            {
                Operations.Manager.DBG_ASSERT(IsNewAgency);
                m_PayTaxOnPurchases = value;
            }
        }

        public bool IsHidden
        {
            get { return m_IsHidden; }
            set { m_IsHidden = value; }
        }

        // IsTaxAppMethodAccrual
        public bool IsTaxAppMethodAccrual
        {
            get { return m_IsTaxAppMethodAccrual; }
            set { m_IsTaxAppMethodAccrual = value; }
        }

        /// <summary>
        /// Returns Name, so any list that shows these objects displays the agency name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Retrieve a string that represents the list of GL accounts associated with this sales tax agency.
        /// </summary>
        /// <returns>String representation of GL associated with this sales tax agency</returns>
        public string GetAccountListAsString()
        {
            // Trace: sales "A" and purchase "B" give "A, B"; both named "A" give "A"; a null sales
            // account with purchase "B" gives "B"; two null accounts give "".
            string AccountList = "";

            if (SalesAccount != null && !String.IsNullOrEmpty(SalesAccount.Name))
                AccountList = SalesAccount.Name;

            if (PurchaseAccount != null && !String.IsNullOrEmpty(PurchaseAccount.Name))
            {
                // Names are compared, not objects, so two separate accounts with the same name are
                // listed once. A sales account with an empty name still differs from the purchase
                // name, so the purchase name is added.
                if (SalesAccount == null || PurchaseAccount.Name != SalesAccount.Name)
                {
                    // The separator goes in only when the sales name was added first, so the
                    // result never starts with a comma.
                    if (!String.IsNullOrEmpty(AccountList))
                        AccountList += ", ";
                    AccountList += PurchaseAccount.Name;
                }
            }

            return AccountList;
        }
    }
}
