/*
 * Holds the sales tax code wizard's shared state: the chosen tax code and agency, plus
 * string-keyed lookups of tax codes and accounts, all reset by Clear.
 */
using System.Collections.Generic;
using Intuit.FenriVex.UTM;

namespace Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard
{
    internal class WizardDataStorage
    {
        private SalesTaxCode m_SelectedTaxCode = null;
        private SalesTaxAgency m_SelectedAgency = null;
        /// <summary>
        /// Both dictionaries start empty and stay non-null unless a caller assigns null through the
        /// setters.
        /// </summary>
        private Dictionary<string, SalesTaxCode> m_SalesTaxCodes = new Dictionary<string, SalesTaxCode>();
        private Dictionary<string, Account> m_Accounts = new Dictionary<string, Account>();

        public WizardDataStorage()
        {
        }

        public SalesTaxCode SelectedTaxCode
        {
            get { return this.m_SelectedTaxCode; }
            set { this.m_SelectedTaxCode = value; }
        }

        public SalesTaxAgency SelectedAgency
        {
            get { return this.m_SelectedAgency; }
            set { this.m_SelectedAgency = value; }
        }

        public Dictionary<string, SalesTaxCode> SalesTaxCodes
        {
            get { return this.m_SalesTaxCodes; }
            set { this.m_SalesTaxCodes = value; }
        }

        public Dictionary<string, Account> Accounts
        {
            get { return this.m_Accounts; }
            set { this.m_Accounts = value; }
        }

        public void Clear()
        {
            this.SelectedTaxCode = null;
            this.SelectedAgency = null;
            ClearDictionaries();
        }

        /// <summary>
        /// Empties whichever dictionary instances are currently assigned, in place, so other
        /// holders of those references see them emptied too; a null assigned through either setter
        /// makes this throw NullReferenceException.
        /// </summary>
        public void ClearDictionaries()
        {
            this.SalesTaxCodes.Clear();
            this.Accounts.Clear();
        }
    }
}
