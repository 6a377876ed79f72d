/*
 * Holds one ledger account: name, optional number, opening balance, the date that balance is as
 * of, and one of three type values. The typed constructor sets the balance to zero and the date to
 * today, then builds the display name from a resource format string picked by the type. The
 * OpeningBalance setter keeps only values inside the signed 9999999999999.99 range.
 * AccountTypeAsDisplayString maps the type back to a resource label.
 */
using System;

namespace Intuit.FenriVex.UTM
{
    class Account
    {
        # region Constants

        /// <summary>
        /// Inclusive bounds checked by the OpeningBalance setter; the two values are exact
        /// negatives of each other.
        /// </summary>
        public const Double MAX_OPENING_BALANCE_AMOUNT = 9999999999999.99;
        public const Double MIN_OPENING_BALANCE_AMOUNT = -9999999999999.99;

        public const int MAX_CENT_DIGITS = 2;

        # endregion Constants

        #region Enums

        /// <summary>
        /// AR_NO_ACCOUNT is the field default and matches neither named case, so both switches in
        /// this class send it to their error branch.
        /// </summary>
        public enum AccountTypes
        {
            AR_OTHERCURASSETS = 2,
            AR_OTHERCURLIABILITIES = 7,
            AR_NO_ACCOUNT = 1000
        };

        # endregion Enums

        #region Attributes

        private int m_ExportableID;

        private String m_Name;         // the name of the account
        private String m_Number = ""; // the number of the account (optional)
        /// <summary>
        /// NaN marks a balance that was never set: the parameterless constructor leaves it NaN,
        /// while the typed constructor stores 0.0.
        /// </summary>
        private Double m_OpeningBalance = Double.NaN; // the opening balance of the account
        private DateTime m_AsOf = DateTime.Today; // the date the opening balance is as of
        private AccountTypes m_AccountType = AccountTypes.AR_NO_ACCOUNT; // the account type

        #endregion Attributes

        #region Constructors

        /// <summary>
        /// Keeps every field default: Name null, Number empty, balance NaN, AsOf today, type
        /// AR_NO_ACCOUNT.
        /// </summary>
        public Account()
        {
        }

        /// <summary>
        /// The parameter Name hides the property, so the switch must write this.Name; the plain
        /// Name inside String.Format is the caller's text that fills the resource template.
        /// </summary>
        public Account(string Name, AccountTypes accountType)
        {
            Number = "";
            OpeningBalance = 0.0;
            AsOf = DateTime.Today;
            
            switch (accountType)
            {
                case AccountTypes.AR_OTHERCURASSETS:
                    {
                        this.Name = System.String.Format(
                            Intuit.FenriVex.TaxCenter.UI.Properties.Resources.ASSET_ACCOUNT_NAME, Name);
                        AccountType = AccountTypes.AR_OTHERCURASSETS;
                    }
                    break;
                case AccountTypes.AR_OTHERCURLIABILITIES:
                    {
                        this.Name = System.String.Format(
                            Intuit.FenriVex.TaxCenter.UI.Properties.Resources.LIABILITY_ACCOUNT_NAME, Name);
                        AccountType = AccountTypes.AR_OTHERCURLIABILITIES;
                    }
                    break;

                // For any other type the error is reported and nothing more is set, so Name stays
                // null and AccountType stays AR_NO_ACCOUNT.
                default:
                    {
                        Intuit.FenriVex.UI.InterOpUtils.Operations.Manager.SEVERE_ERROR_MSG(
                            "{0} is not a valid account type", accountType);
                    }
                    break;
            }
            
        }

        #endregion Constructors

        #region Properties

        public int ExportableID
        {
            get { return m_ExportableID; }
            set { m_ExportableID = value; }
        }

        public string Name
        {
            get { return m_Name; }
            set
            {

                m_Name = value;
            }
        }

        public string Number
        {
            get { return m_Number; }
            set { m_Number = value; }
        }

        public Double OpeningBalance
        {
            get { return m_OpeningBalance; }
            set 
            {
                // The value is stored only when VERIFY returns true; otherwise the old balance
                // stays. For example, 1e13 is above the maximum and is dropped, and NaN fails both
                // comparisons and is dropped too.
                if (Intuit.FenriVex.UI.InterOpUtils.Operations.Manager.VERIFY(
                value >= MIN_OPENING_BALANCE_AMOUNT &&
                value <= MAX_OPENING_BALANCE_AMOUNT))
				{
					m_OpeningBalance = value;
				}
            }
        }

        public DateTime AsOf
        {
            get { return m_AsOf; }
            set { m_AsOf = value; }
        }

        public AccountTypes AccountType
        {
            get { return m_AccountType; }
            set { m_AccountType = value; }
        }

        /// <summary>
        /// Convert the account type to a string.
        /// </summary>
        public string AccountTypeAsDisplayString
        {
            get
            { 
                // Types without a label fall through to the default branch and return this empty
                // string after the error is reported.
                String AcTypeDispStr = String.Empty;
                switch (AccountType)
                {
                    case AccountTypes.AR_OTHERCURASSETS:
                        {
                            AcTypeDispStr = Intuit.FenriVex.TaxCenter.UI.Properties.Resources.AR_OTHERCURASSETS;
                        }
                        break;
                    case AccountTypes.AR_OTHERCURLIABILITIES:
                        {
                            AcTypeDispStr = Intuit.FenriVex.TaxCenter.UI.Properties.Resources.AR_OTHERCURLIABILITIES;
                        }
                        break;
                    default:
                        {
							Intuit.FenriVex.UI.InterOpUtils.Operations.Manager.SEVERE_ERROR_MSG(
                            "Account type [{0}] cannot be converted to a display string.", 
                            AccountType
                            );
                        }
                        break;
                }
                return AcTypeDispStr;
            }
        }
        
        #endregion Properties
    }
}
