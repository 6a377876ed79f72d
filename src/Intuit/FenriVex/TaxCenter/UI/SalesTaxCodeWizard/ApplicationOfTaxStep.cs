/*
 * Implements a tax-code wizard step where the user chooses whether tax is collected on sales, paid
 * on purchases, and optionally claimed as a credit, and edits the single account these choices
 * create. The checkbox handlers insert or remove the sales-rate and purchases-rate steps later in
 * the wizard chain. They also rebuild the pending account, m_AccountToAdd, as a liability or an
 * asset. Field_Validating checks one field at a time, with the account name checked by the host
 * application. Step_Validating runs it over the account fields in a fixed order, and
 * Step_Validated copies the fields into the account and publishes it to the wizard's selected
 * agency and shared account dictionary.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Intuit.FenriVex.UI;
using Intuit.FenriVex.UTM;
using Intuit.FenriVex.UI.InterOpUtils;
using Op = Intuit.FenriVex.UI.InterOpUtils;
using Intuit.FenriVex.UI.CustomControls;
using System.Windows.Forms;
using System.Xml;
using StepPanel = Intuit.FenriVex.UI.CustomControls.Wizard.StepPanel;

namespace Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard
{
    /// <summary>
    /// Wizard page whose handlers keep three things in step: checkbox state, the optional rate
    /// steps that follow it, and the one pending account shown in the advanced panel.
    /// </summary>
    internal class ApplicationOfTaxStep : Intuit.FenriVex.UI.CustomControls.Wizard.StepPanel
    {
        #region member variables

        /// <summary>
        /// Bounds the opening balance on both sides, so -9999999999999.99 through 9999999999999.99
        /// is accepted. The same value is formatted into the warning shown when input falls outside
        /// that range.
        /// </summary>
        private const double MAX_SUPPORTED_CURRENCY_VALUE = 9999999999999.99;

        private System.ComponentModel.IContainer components = null;
        private Intuit.FenriVex.UI.CustomControls.CheckBox m_TaxCreditCheckBox;
        private Intuit.FenriVex.UI.CustomControls.CheckBox m_PayTaxOnPurchaseCheckBox;
        private Intuit.FenriVex.UI.CustomControls.CheckBox m_CollectTaxOnSaleCheckBox;
        private Intuit.FenriVex.UI.CustomControls.LinkLabel m_TaxCreditInfoLinkLabel;
        private Intuit.FenriVex.UI.CustomControls.CheckBox m_ShowAdvancedSectionCheckBox;
        private Intuit.FenriVex.UI.CustomControls.Panel m_AdvancedSectionPanel;
        private Intuit.FenriVex.UI.CustomControls.TextBox m_AccountTypeTextBox;
        private Intuit.FenriVex.UI.CustomControls.TextBox m_OpeningBalanceTextBox;
        private Intuit.FenriVex.UI.CustomControls.TextBox m_AccountNumberTextBox;
        private Intuit.FenriVex.UI.CustomControls.TextBox m_AccountNameTextBox;
        private Intuit.FenriVex.UI.CustomControls.DateTimePicker m_AsOfDateTimePicker;
        private Intuit.FenriVex.UI.CustomControls.Label m_AccountCreateLabel;

        /// <summary>
        /// This account represents the sales or purchase account that is set
        /// when the user edits the details of the account or when this account
        /// has been committed.
        /// </summary>
        private Account m_AccountToAdd = new Account();

        #endregion

        public ApplicationOfTaxStep()
        {
            InitializeComponent();
        }

        #region Form_Events_Handlers

        private void CollectTaxOnSaleCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The cast result is used without a null check, so this step must be hosted in a
            // TaxCodeSetupWizard.
            TaxCodeSetupWizard wiz = Wizard as TaxCodeSetupWizard;
            EnterSalesRateStep enterSalesRateStep = null;
            // Walks forward from the next step until a sales-rate step is found or the chain ends,
            // so a step anywhere after this one counts, not just the immediate next.
            for (StepPanel enterSalesRateStepCandidate = NextStep;
                    enterSalesRateStep == null && enterSalesRateStepCandidate != null;
                    enterSalesRateStepCandidate = enterSalesRateStepCandidate.NextStep)
            {
                enterSalesRateStep = enterSalesRateStepCandidate as EnterSalesRateStep;
            }

            // checking, qucikly removing, or questioning the automatic automation of 
            // creation of a new account when you check or uncheck
            // an option is not very helpful. New accounts can simply be removed
            // by the user after the tax codes are created. refer to: 235205

            if (m_CollectTaxOnSaleCheckBox.Checked)
            {
                m_AccountCreateLabel.Visible = true;
                m_ShowAdvancedSectionCheckBox.Visible = true;
                // Recreates the pending account as an other-current-liabilities account. Any asset
                // account built for the tax credit is replaced, because while sales are collected
                // the one account serves both roles.
                AddAccount(Account.AccountTypes.AR_OTHERCURLIABILITIES);
                // Adds the sales-rate step directly after this page only when none exists yet, so
                // re-checking never adds a duplicate.
                if (enterSalesRateStep == null)
                {
                    enterSalesRateStep = new EnterSalesRateStep();
                    wiz.InsertStepAfter(this, enterSalesRateStep);
                }
            }
            else
            {
                // The label and advanced toggle stay visible only if the tax credit still needs an
                // account.
                m_AccountCreateLabel.Visible = m_TaxCreditCheckBox.Checked;
                m_ShowAdvancedSectionCheckBox.Visible = m_TaxCreditCheckBox.Checked;
                // The account is always dropped first and then rebuilt as an asset when the credit
                // is checked. This switches its type from liability to asset without keeping stale
                // field edits.
                RemoveAccount();

                if (m_TaxCreditCheckBox.Checked)
                {
                    AddAccount(Account.AccountTypes.AR_OTHERCURASSETS);
                }

                if (enterSalesRateStep != null)
                {
                    wiz.RemoveStep(enterSalesRateStep);
                    enterSalesRateStep = null;
                    // Clears the sales item on the selected tax code so no rate from the removed
                    // step survives.
                    wiz.SelectedTaxCode.SalesTaxItem = null;
                }
            }
        }

        private void PayTaxOnPurchaseCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            TaxCodeSetupWizard wiz = Wizard as TaxCodeSetupWizard;
            // Ties the credit option to purchase tax. A change in Enabled fires
            // TaxCreditCheckBox_EnabledChanged, which unchecks the credit box.
            m_TaxCreditCheckBox.Enabled = m_PayTaxOnPurchaseCheckBox.Checked;
            EnterPurchasesRateStep enterPurchasesRateStep = null;
            StepPanel enterPurchasesRateStepCandidate = NextStep;
            // The loop body is empty. The increment clause tests the current candidate and then
            // advances, so a match on the last step in the chain is still found before the
            // candidate becomes null.
            for (; enterPurchasesRateStep == null && enterPurchasesRateStepCandidate != null;
                    enterPurchasesRateStep = enterPurchasesRateStepCandidate as EnterPurchasesRateStep,
                    enterPurchasesRateStepCandidate = enterPurchasesRateStepCandidate.NextStep)
            {
            }

            // determine the insert target
            StepPanel insertTarget = null;
            enterPurchasesRateStepCandidate = NextStep;
            // Looks for a sales-rate step after this page so the purchases step goes after it.
            // Without one, the purchases step is inserted right after this page.
            for (; insertTarget == null && enterPurchasesRateStepCandidate != null;
                    insertTarget = enterPurchasesRateStepCandidate as EnterSalesRateStep,
                    enterPurchasesRateStepCandidate = enterPurchasesRateStepCandidate.NextStep)
            {
            }
            if (insertTarget == null)
            {
                insertTarget = this;
            }

            // Adds a purchases step only when the box is checked and none exists.
            if (m_PayTaxOnPurchaseCheckBox.Checked && enterPurchasesRateStep == null)
            {
                enterPurchasesRateStep = new EnterPurchasesRateStep();
                wiz.InsertStepAfter(insertTarget, enterPurchasesRateStep);
            }
            else if (enterPurchasesRateStep != null)
            {
                wiz.RemoveStep(enterPurchasesRateStep);
                enterPurchasesRateStep = null;
                wiz.SelectedTaxCode.PurchaseTaxItem = null;
            }

            // Checking, quickly removing, or questioning the automatic automation of 
            // creation of a new account when you check or uncheck
            // an option is not very helpful. New accounts can simply be removed
            // by the user after the tax codes are created. refer to: 235205
        }

        private void TaxCreditCheckBox_EnabledChanged(object sender, EventArgs e)
        {
            // Runs on both enable and disable, so any change in whether purchase tax is chosen
            // leaves the credit unchecked. That in turn runs TaxCreditCheckBox_CheckedChanged.
            m_TaxCreditCheckBox.Checked = false;
        }        
        
        private void TaxCreditCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // While sales collection is checked, the sale account already exists and is reused for
            // the credit, so nothing changes here.
            if (m_CollectTaxOnSaleCheckBox.Checked)
            {
                // Leave it alone, during the sale phase it is the sale account
            }
            else
            {
                if (m_TaxCreditCheckBox.Checked)
                {
                    m_ShowAdvancedSectionCheckBox.Visible = true;
                    m_AccountCreateLabel.Visible = true;
                    // With only purchase tax and the credit chosen, the account is an
                    // other-current-assets account.
                    AddAccount(Account.AccountTypes.AR_OTHERCURASSETS);
                }
                else
                {
                    m_AccountCreateLabel.Visible = false;
                    m_ShowAdvancedSectionCheckBox.Visible = false;
                    RemoveAccount();
                }
            }

            // Checking, quickly removing, or questioning the automatic automation of 
            // creation of a new account when you check or uncheck
            // an option is not very helpful. New accounts can simply be removed
            // by the user after the tax codes are created. refer to: 235205       
        }

        private void ShowAdvancedSectionCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            m_AdvancedSectionPanel.Visible = m_ShowAdvancedSectionCheckBox.Checked;
        }

        private void ShowAdvancedSectionCheckBox_VisibleChanged(object sender, EventArgs e)
        {
            // Every show or hide resets the toggle. If it was checked, its CheckedChanged handler
            // then collapses the advanced panel, so the panel always starts hidden.
            m_ShowAdvancedSectionCheckBox.Checked = false;
        }

        private void TaxCreditInfoLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            (Wizard as TaxCodeSetupWizard).HostApplication.ShowHelp(
                m_TaxCreditInfoLinkLabel.LinkCommand);
        }

        /// <summary>
        /// Wired to the opening-balance box's Leave event, not to text changes, so text is
        /// reformatted only once focus moves away.
        /// </summary>
        private void OpeningBalance_Changed(object sender, EventArgs e)
        {
            // Validate the amount.  If valid, display.
            // If there is an issue, display a message box.
            string response = null;
            // We don't want to change their text until it is valid, then we'll spiff it up
            // with a 0, and punctuation if required.  If we don't do it here, then
            // things like '.'s will disappear as the characters are converted to numbers then
            // back to text.
            if (Field_Validating(m_OpeningBalanceTextBox, out response))
            {
                double dValue = double.NaN;
                // Field_Validating has already parsed this text, so a failed parse here is
                // reported through VERIFY_MSG and the text is left as typed.
                bool valid = Util.TryParseCurrencyString(m_OpeningBalanceTextBox.Text.Trim(), out dValue);
                if (Op.Operations.Manager.VERIFY_MSG(valid,
                    "Failed to obtain account opening balance from input {0} after field validation succeeded.",
                    m_OpeningBalanceTextBox.Text.Trim()))
                {
                    // Rewrites the input in canonical currency form. For example, the entry ".5"
                    // is parsed to 0.5 and shown with a leading zero.
                    m_OpeningBalanceTextBox.Text = Util.Double2CurrencyString(dValue, false);
                }
            }
            else if (!string.IsNullOrEmpty(response))
            {
                string labelTitle = Intuit.FenriVex.TaxCenter.UI.Properties.Resources.WORD_WARNING;
                (Wizard as TaxCodeSetupWizard).HostApplication.DisplayMsg(response,
                    labelTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Focus and selection return to the box so the user can correct the rejected value
                // directly.
                m_OpeningBalanceTextBox.Focus();
                m_OpeningBalanceTextBox.SelectAll();
            }
        }

        #endregion        

        /// <summary>
        /// Add the account.
        /// </summary>
        private void AddAccount(Account.AccountTypes accountType)
        {
            ClearAccountSection();
            // The new account takes its name from the wizard's NewTaxName and the given type.
            // FillAccountSection then shows its fields.
            m_AccountToAdd = new Account((Wizard as TaxCodeSetupWizard).NewTaxName, accountType);
            FillAccountSection(m_AccountToAdd);
        }
        
        /// <summary>
        /// Remove the account if
        /// one already existed.
        /// </summary>
        private void RemoveAccount()
        {
            ClearAccountSection();
            // The null marks that no account will be created. Step_Validated must not run with the
            // related boxes checked in this state.
            m_AccountToAdd = null;
        }
        

        #region Overrides and Interop

        /// <summary>
        /// Returns true when the given control's content is acceptable. Otherwise it returns false
        /// and may set response to a user-facing message. Name, opening balance and account number
        /// boxes are trimmed in place as a side effect.
        /// </summary>
        protected override bool Field_Validating(Control controlToValidate, out string response)
        {
            bool valid = false;
            response = null;
            if (controlToValidate == m_AccountNameTextBox)
            {
                m_AccountNameTextBox.Text = m_AccountNameTextBox.Text.Trim();
                if (!string.IsNullOrEmpty(m_AccountNameTextBox.Text))
                {
                    // Builds a one-element document, AccountToValidate with a Name attribute, and
                    // passes its XML to the host's account validation. The host reports failures
                    // as error XML.
                    XmlDocument accountToValidateDoc = new XmlDocument();
                    XmlElement accountToValidateElement = accountToValidateDoc.CreateElement("AccountToValidate");
                    accountToValidateElement.SetAttribute("Name", m_AccountNameTextBox.Text);

                    accountToValidateDoc.AppendChild(accountToValidateElement);
                    string accountToValidateXML = accountToValidateDoc.OuterXml;

                    string validationAccountErrorXML = null;
                    if ((Wizard as TaxCodeSetupWizard).HostApplication.Validate(TCValObjs.vaccount,
                        accountToValidateXML, out validationAccountErrorXML))
                    {
                        valid = true;
                    }
                    else // Not a valid account
                    {
                        // Turns the host's error XML into the message returned to the caller.
                        TaxCodeSetupWizard.TryParseErrorXML(validationAccountErrorXML, out response);
                    }
                }
                else
                {
                    response = Intuit.FenriVex.TaxCenter.UI.Properties.Resources.ERR_MSG_ACCOUNT_NAME_BLANK;
                }
            }
            else if (controlToValidate == m_OpeningBalanceTextBox)
            {
                double dValue = 0.0;
                // The trimmed text is written back to the box before parsing, so the user sees
                // what was checked.
                string inputStr = m_OpeningBalanceTextBox.Text = m_OpeningBalanceTextBox.Text.Trim();
                if (!string.IsNullOrEmpty(inputStr))
                {
                    if (Util.TryParseCurrencyString(inputStr, out dValue))
                    {
                        if (dValue <= MAX_SUPPORTED_CURRENCY_VALUE &&
                            dValue >= -MAX_SUPPORTED_CURRENCY_VALUE)
                        {
                            // Debug-only checks of NumberOfDecimalPlaces before its result is
                            // relied on. For example, 1.98 must give 2 and NaN or infinity must
                            // give 0.
                            Op.Operations.Manager.DBG_ASSERT(Util.NumberOfDecimalPlaces(1.0) == 0);
                            Op.Operations.Manager.DBG_ASSERT(Util.NumberOfDecimalPlaces(1.1) == 1);
                            Op.Operations.Manager.DBG_ASSERT(Util.NumberOfDecimalPlaces(1.98) == 2);
                            Op.Operations.Manager.DBG_ASSERT(Util.NumberOfDecimalPlaces(1.98) == 2);
                            Op.Operations.Manager.DBG_ASSERT(Util.NumberOfDecimalPlaces(1.001) == 3);
                            Op.Operations.Manager.DBG_ASSERT(Util.NumberOfDecimalPlaces(1.0000000001) == 10);
                            Op.Operations.Manager.DBG_ASSERT(Util.NumberOfDecimalPlaces(double.NaN) == 0);
                            Op.Operations.Manager.DBG_ASSERT(Util.NumberOfDecimalPlaces(double.PositiveInfinity) == 0);
                            Op.Operations.Manager.DBG_ASSERT(Util.NumberOfDecimalPlaces(double.NegativeInfinity) == 0);
                            Op.Operations.Manager.DBG_ASSERT(Util.NumberOfDecimalPlaces(MAX_SUPPORTED_CURRENCY_VALUE) == 2);
                            Op.Operations.Manager.DBG_ASSERT(Util.NumberOfDecimalPlaces(-MAX_SUPPORTED_CURRENCY_VALUE) == 2);
                            Op.Operations.Manager.DBG_ASSERT(Util.NumberOfDecimalPlaces(99999999.99999991) == 7);
                            Op.Operations.Manager.DBG_ASSERT(Util.NumberOfDecimalPlaces(-99999999.99999991) == 7);
                            Op.Operations.Manager.DBG_ASSERT(Util.NumberOfDecimalPlaces(9999999999999.99) == 2);
                            Op.Operations.Manager.DBG_ASSERT(Util.NumberOfDecimalPlaces(-9999999999999.99) == 2);

                            int decNum = Util.NumberOfDecimalPlaces(dValue);
                            // Cents precision only. For example, 12.5 passes, while 12.345 gives 3
                            // places and yields the too-many-decimals warning.
                            if (decNum <= 2)
                            {
                                valid = true;
                            }
                            else
                            {
                                response = Intuit.FenriVex.TaxCenter.UI.Properties.Resources.W_BALTOOMANYDEC;
                            }
                        }
                        else
                        {
                            response = string.Format(Intuit.FenriVex.TaxCenter.UI.Properties.Resources.W_MAXIMUM_ALLOWED_BALTYPE_DEC,
                                Util.Double2CurrencyString(MAX_SUPPORTED_CURRENCY_VALUE, true));
                        }
                    }
                    else
                    {
                        // Parse failures list the characters a currency string may contain.
                        response = String.Format(Intuit.FenriVex.TaxCenter.UI.Properties.Resources.ERR_MSG_INVALID_CHAR,
                            ResourceProxy.Instance.ValidCurrencyStringCharacters());
                    }
                }
                else
                {
                    response = Intuit.FenriVex.TaxCenter.UI.Properties.Resources.ERR_MSG_OPENING_BALANCE_BLANK;
                }
            }
            else if (controlToValidate == m_AccountNumberTextBox)
            {
                m_AccountNumberTextBox.Text = m_AccountNumberTextBox.Text.Trim();
                // Any account number, including an empty one, is accepted after trimming.
                valid = true;
            }
            else if (controlToValidate == m_AsOfDateTimePicker)
            {
                // DateTimePicker needs no validation as it's only selectable objects are dates
                valid = true;
            }
            else if (controlToValidate == m_AccountTypeTextBox)
            {
                // AccountTypeTextbox we validate through the interop.  Data in that textbox
                // resulted from selecting a valid account type already, so pass this.
                valid = true;
            }
            else
            {
                // Unknown controls are reported and treated as invalid.
                Op.Operations.Manager.SEVERE_ERROR_MSG("{0} is not a valid control", controlToValidate);
            }
            return valid;
        }

        /// <summary>
        /// Returns false with a message and the control to focus when the step cannot advance.
        /// </summary>
        public override bool Step_Validating(out string response, out Control invalidControl)
        {
            bool valid = false;
            response = null;
            invalidControl = null;

            // Need at least one checkbox for the step to be valid
            if (m_CollectTaxOnSaleCheckBox.Checked || m_PayTaxOnPurchaseCheckBox.Checked)
            {
                // Verify the account to be created (or used) is valid
                if (m_CollectTaxOnSaleCheckBox.Checked || m_TaxCreditCheckBox.Checked)
                {
                    // Verify the account to be created (or used) is valid
                    if (Field_Validating(m_AccountNameTextBox, out response))
                    {
                        if (Field_Validating(m_AccountNumberTextBox, out response))
                        {
                            if (Field_Validating(m_OpeningBalanceTextBox, out response))
                            {
                                if (Field_Validating(m_AsOfDateTimePicker, out response))
                                {
                                    if (Field_Validating(m_AccountTypeTextBox, out response))
                                    {
                                        valid = true;
                                    }
                                    else
                                    {
                                        invalidControl = m_AccountTypeTextBox;
                                    }
                                }
                                else
                                {
                                    invalidControl = m_AsOfDateTimePicker;
                                }
                            }
                            else
                            {
                                invalidControl = m_OpeningBalanceTextBox;
                            }
                        }
                        else
                        {
                            invalidControl = m_AccountNumberTextBox;
                        }
                    }
                    else
                    {
                        invalidControl = m_AccountNameTextBox;
                    }
                }
                else
                {
                    valid = true;
                }
            }
            else
            {
                response = Intuit.FenriVex.TaxCenter.UI.Properties.Resources.ERR_MSG_CANNOT_CREATE_TAX_ITEMS;
                invalidControl = m_CollectTaxOnSaleCheckBox;
            }

            return valid;
        }

        public override void Step_Validated()
        {
            // Setup the wiz references to agencies and accounts in preparation for creating.
            TaxCodeSetupWizard wiz = Wizard as TaxCodeSetupWizard;
            // A fresh dictionary is stored on each pass, so going back and forward again never
            // leaves accounts from an earlier pass.
            Dictionary<string, Account> dictAccounts = new Dictionary<string, Account>();
            wiz.Data[TaxCodeSetupWizard.DataIds.AGENCY_ACCOUNTS] = dictAccounts;
            // Both agency accounts are reset so an option now unchecked leaves no account behind.
            wiz.SelectedAgency.SalesAccount = null;
            wiz.SelectedAgency.PurchaseAccount = null;
            // Set the easy references (checkbox status)
            wiz.SelectedAgency.CollectTaxOnSales = m_CollectTaxOnSaleCheckBox.Checked;
            wiz.SelectedAgency.PayTaxOnPurchases = m_PayTaxOnPurchaseCheckBox.Checked;

            // Set the account references
            if (m_CollectTaxOnSaleCheckBox.Checked)
            {
                // Copies the edited field values into the pending account before it is shared.
                UpdateAccount(m_AccountToAdd);
                wiz.SelectedAgency.SalesAccount = m_AccountToAdd;
                // The dictionary is new and empty here, so this first Add cannot meet a duplicate
                // name.
                dictAccounts.Add(m_AccountToAdd.Name, m_AccountToAdd);
            }
            // The credit account is the same object as the sales account when both apply, so one
            // account can back both agency roles.
            if (m_PayTaxOnPurchaseCheckBox.Checked && m_TaxCreditCheckBox.Checked)
            {
                UpdateAccount(m_AccountToAdd);
                wiz.SelectedAgency.PurchaseAccount = m_AccountToAdd;
                // It could be that the customer already entered the same account for sales...
                // so they get double listed, but only one instance of it exists as it is obtained from
                // the dict of available accounts.
                if (!dictAccounts.ContainsKey(m_AccountToAdd.Name))
                {
                    dictAccounts.Add(m_AccountToAdd.Name, m_AccountToAdd);
                }
            }  
        }

        #endregion


        private void FillAccountSection(Account accountToAdd)
        {
            m_AccountNameTextBox.Text = accountToAdd.Name;
            m_AccountNumberTextBox.Text = accountToAdd.Number;
            // NaN marks a balance that was never entered and shows as an empty box instead of a
            // number.
            if (double.IsNaN(accountToAdd.OpeningBalance))
            {
                m_OpeningBalanceTextBox.Clear();
            }
            else
            {
                m_OpeningBalanceTextBox.Text = Util.Double2CurrencyString(accountToAdd.OpeningBalance, false);
            }
            m_AsOfDateTimePicker.Value = accountToAdd.AsOf;
            m_AccountTypeTextBox.Text = accountToAdd.AccountTypeAsDisplayString;
        }

        private void ClearAccountSection()
        {
            m_AccountNameTextBox.Clear();
            m_AccountNumberTextBox.Clear();
            m_OpeningBalanceTextBox.Clear();
            // The date resets to today, replacing the fixed designer value whenever the account is
            // rebuilt or removed.
            m_AsOfDateTimePicker.Value = DateTime.Today;
            m_AccountTypeTextBox.Clear();
        }

        private void UpdateAccount(Account accountToUpdate)
        {
            accountToUpdate.Name = m_AccountNameTextBox.Text;
            accountToUpdate.Number = m_AccountNumberTextBox.Text;
            double dOpeningBalance = 0.0;
            // We should be able to confidently parse our own data
            Util.TryParseCurrencyString(m_OpeningBalanceTextBox.Text, out dOpeningBalance);
            accountToUpdate.OpeningBalance = dOpeningBalance;
            accountToUpdate.AsOf = m_AsOfDateTimePicker.Value;
            // The account type is not copied back from the box. The debug assertion checks that
            // the user could not edit it.
            Op.Operations.Manager.DBG_ASSERT_MSG(!m_AccountTypeTextBox.Enabled,
                "The account type cannot be changed by the user.");
        }

        #region Component Designer generated code

        /// <summary>
        /// Disposes designer components only on explicit disposal, then lets the base class release
        /// the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree: a vertical flow panel holding the title and a container, with
        /// the account fields inside the collapsible advanced panel. ApplyResources supplies
        /// localized text, sizes and positions, and the handlers above are attached here, including
        /// Leave on the opening-balance box.
        /// </summary>
        private void InitializeComponent()
        {
            Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel VerticalLayoutPanel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplicationOfTaxStep));
            this.m_AccountCreateLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            this.m_AdvancedSectionPanel = new Intuit.FenriVex.UI.CustomControls.Panel();
            this.m_AsOfDateTimePicker = new Intuit.FenriVex.UI.CustomControls.DateTimePicker();
            this.m_AccountTypeTextBox = new Intuit.FenriVex.UI.CustomControls.TextBox();
            this.m_OpeningBalanceTextBox = new Intuit.FenriVex.UI.CustomControls.TextBox();
            this.m_AccountNumberTextBox = new Intuit.FenriVex.UI.CustomControls.TextBox();
            this.m_AccountNameTextBox = new Intuit.FenriVex.UI.CustomControls.TextBox();
            this.m_ShowAdvancedSectionCheckBox = new Intuit.FenriVex.UI.CustomControls.CheckBox();
            this.m_TaxCreditInfoLinkLabel = new Intuit.FenriVex.UI.CustomControls.LinkLabel();
            this.m_TaxCreditCheckBox = new Intuit.FenriVex.UI.CustomControls.CheckBox();
            this.m_PayTaxOnPurchaseCheckBox = new Intuit.FenriVex.UI.CustomControls.CheckBox();
            this.m_CollectTaxOnSaleCheckBox = new Intuit.FenriVex.UI.CustomControls.CheckBox();
            VerticalLayoutPanel = new Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel();
            Intuit.FenriVex.UI.CustomControls.Label TitleLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Panel ContainerPanel = new Intuit.FenriVex.UI.CustomControls.Panel();
            Intuit.FenriVex.UI.CustomControls.Label AccountTypeLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label AsOfLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label OpeningBalanceLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label AccountNumberLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label AccountNameLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label ApplicationOfTaxQuestionLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            VerticalLayoutPanel.SuspendLayout();
            ContainerPanel.SuspendLayout();
            this.m_AdvancedSectionPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // VerticalLayoutPanel
            // 
            VerticalLayoutPanel.AccessibleDescription = null;
            VerticalLayoutPanel.AccessibleName = null;
            resources.ApplyResources(VerticalLayoutPanel, "VerticalLayoutPanel");
            VerticalLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            VerticalLayoutPanel.BackgroundImage = null;
            VerticalLayoutPanel.Controls.Add(TitleLabel);
            VerticalLayoutPanel.Controls.Add(ContainerPanel);
            VerticalLayoutPanel.Name = "VerticalLayoutPanel";
            // 
            // TitleLabel
            // 
            TitleLabel.AccessibleDescription = null;
            TitleLabel.AccessibleName = null;
            resources.ApplyResources(TitleLabel, "TitleLabel");
            TitleLabel.Name = "TitleLabel";
            // 
            // ContainerPanel
            // 
            ContainerPanel.AccessibleDescription = null;
            ContainerPanel.AccessibleName = null;
            resources.ApplyResources(ContainerPanel, "ContainerPanel");
            ContainerPanel.BackgroundImage = null;
            ContainerPanel.Controls.Add(this.m_AccountCreateLabel);
            ContainerPanel.Controls.Add(this.m_AdvancedSectionPanel);
            ContainerPanel.Controls.Add(this.m_ShowAdvancedSectionCheckBox);
            ContainerPanel.Controls.Add(this.m_TaxCreditInfoLinkLabel);
            ContainerPanel.Controls.Add(this.m_TaxCreditCheckBox);
            ContainerPanel.Controls.Add(this.m_PayTaxOnPurchaseCheckBox);
            ContainerPanel.Controls.Add(this.m_CollectTaxOnSaleCheckBox);
            ContainerPanel.Controls.Add(ApplicationOfTaxQuestionLabel);
            ContainerPanel.Name = "ContainerPanel";
            // 
            // m_AccountCreateLabel
            // 
            this.m_AccountCreateLabel.AccessibleDescription = null;
            this.m_AccountCreateLabel.AccessibleName = null;
            resources.ApplyResources(this.m_AccountCreateLabel, "m_AccountCreateLabel");
            this.m_AccountCreateLabel.Name = "m_AccountCreateLabel";
            // 
            // m_AdvancedSectionPanel
            // 
            this.m_AdvancedSectionPanel.AccessibleDescription = null;
            this.m_AdvancedSectionPanel.AccessibleName = null;
            resources.ApplyResources(this.m_AdvancedSectionPanel, "m_AdvancedSectionPanel");
            this.m_AdvancedSectionPanel.BackgroundImage = null;
            this.m_AdvancedSectionPanel.Controls.Add(this.m_AsOfDateTimePicker);
            this.m_AdvancedSectionPanel.Controls.Add(this.m_AccountTypeTextBox);
            this.m_AdvancedSectionPanel.Controls.Add(this.m_OpeningBalanceTextBox);
            this.m_AdvancedSectionPanel.Controls.Add(this.m_AccountNumberTextBox);
            this.m_AdvancedSectionPanel.Controls.Add(this.m_AccountNameTextBox);
            this.m_AdvancedSectionPanel.Controls.Add(AccountTypeLabel);
            this.m_AdvancedSectionPanel.Controls.Add(AsOfLabel);
            this.m_AdvancedSectionPanel.Controls.Add(OpeningBalanceLabel);
            this.m_AdvancedSectionPanel.Controls.Add(AccountNumberLabel);
            this.m_AdvancedSectionPanel.Controls.Add(AccountNameLabel);
            this.m_AdvancedSectionPanel.Name = "m_AdvancedSectionPanel";
            // 
            // m_AsOfDateTimePicker
            // 
            this.m_AsOfDateTimePicker.AccessibleDescription = null;
            this.m_AsOfDateTimePicker.AccessibleName = null;
            resources.ApplyResources(this.m_AsOfDateTimePicker, "m_AsOfDateTimePicker");
            this.m_AsOfDateTimePicker.BackgroundImage = null;
            this.m_AsOfDateTimePicker.CalendarFont = null;
            this.m_AsOfDateTimePicker.CustomFormat = null;
            this.m_AsOfDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.m_AsOfDateTimePicker.Name = "m_AsOfDateTimePicker";
            this.m_AsOfDateTimePicker.Value = new System.DateTime(2009, 1, 1, 0, 0, 0, 0);
            // 
            // m_AccountTypeTextBox
            // 
            this.m_AccountTypeTextBox.AccessibleDescription = null;
            this.m_AccountTypeTextBox.AccessibleName = null;
            resources.ApplyResources(this.m_AccountTypeTextBox, "m_AccountTypeTextBox");
            this.m_AccountTypeTextBox.BackgroundImage = null;
            this.m_AccountTypeTextBox.Name = "m_AccountTypeTextBox";
            // 
            // m_OpeningBalanceTextBox
            // 
            this.m_OpeningBalanceTextBox.AccessibleDescription = null;
            this.m_OpeningBalanceTextBox.AccessibleName = null;
            resources.ApplyResources(this.m_OpeningBalanceTextBox, "m_OpeningBalanceTextBox");
            this.m_OpeningBalanceTextBox.BackgroundImage = null;
            this.m_OpeningBalanceTextBox.Name = "m_OpeningBalanceTextBox";
            this.m_OpeningBalanceTextBox.Leave += new System.EventHandler(this.OpeningBalance_Changed);
            // 
            // m_AccountNumberTextBox
            // 
            this.m_AccountNumberTextBox.AccessibleDescription = null;
            this.m_AccountNumberTextBox.AccessibleName = null;
            resources.ApplyResources(this.m_AccountNumberTextBox, "m_AccountNumberTextBox");
            this.m_AccountNumberTextBox.BackgroundImage = null;
            this.m_AccountNumberTextBox.Name = "m_AccountNumberTextBox";
            // 
            // m_AccountNameTextBox
            // 
            this.m_AccountNameTextBox.AccessibleDescription = null;
            this.m_AccountNameTextBox.AccessibleName = null;
            resources.ApplyResources(this.m_AccountNameTextBox, "m_AccountNameTextBox");
            this.m_AccountNameTextBox.BackgroundImage = null;
            this.m_AccountNameTextBox.Name = "m_AccountNameTextBox";
            // 
            // AccountTypeLabel
            // 
            AccountTypeLabel.AccessibleDescription = null;
            AccountTypeLabel.AccessibleName = null;
            resources.ApplyResources(AccountTypeLabel, "AccountTypeLabel");
            AccountTypeLabel.Name = "AccountTypeLabel";
            // 
            // AsOfLabel
            // 
            AsOfLabel.AccessibleDescription = null;
            AsOfLabel.AccessibleName = null;
            resources.ApplyResources(AsOfLabel, "AsOfLabel");
            AsOfLabel.Name = "AsOfLabel";
            // 
            // OpeningBalanceLabel
            // 
            OpeningBalanceLabel.AccessibleDescription = null;
            OpeningBalanceLabel.AccessibleName = null;
            resources.ApplyResources(OpeningBalanceLabel, "OpeningBalanceLabel");
            OpeningBalanceLabel.Name = "OpeningBalanceLabel";
            // 
            // AccountNumberLabel
            // 
            AccountNumberLabel.AccessibleDescription = null;
            AccountNumberLabel.AccessibleName = null;
            resources.ApplyResources(AccountNumberLabel, "AccountNumberLabel");
            AccountNumberLabel.Name = "AccountNumberLabel";
            // 
            // AccountNameLabel
            // 
            AccountNameLabel.AccessibleDescription = null;
            AccountNameLabel.AccessibleName = null;
            resources.ApplyResources(AccountNameLabel, "AccountNameLabel");
            AccountNameLabel.Name = "AccountNameLabel";
            // 
            // m_ShowAdvancedSectionCheckBox
            // 
            this.m_ShowAdvancedSectionCheckBox.AccessibleDescription = null;
            this.m_ShowAdvancedSectionCheckBox.AccessibleName = null;
            resources.ApplyResources(this.m_ShowAdvancedSectionCheckBox, "m_ShowAdvancedSectionCheckBox");
            this.m_ShowAdvancedSectionCheckBox.BackgroundImage = null;
            this.m_ShowAdvancedSectionCheckBox.Font = null;
            this.m_ShowAdvancedSectionCheckBox.Name = "m_ShowAdvancedSectionCheckBox";
            this.m_ShowAdvancedSectionCheckBox.UseVisualStyleBackColor = true;
            this.m_ShowAdvancedSectionCheckBox.VisibleChanged += new System.EventHandler(this.ShowAdvancedSectionCheckBox_VisibleChanged);
            this.m_ShowAdvancedSectionCheckBox.CheckedChanged += new System.EventHandler(this.ShowAdvancedSectionCheckBox_CheckedChanged);
            // 
            // m_TaxCreditInfoLinkLabel
            // 
            this.m_TaxCreditInfoLinkLabel.AccessibleDescription = null;
            this.m_TaxCreditInfoLinkLabel.AccessibleName = null;
            resources.ApplyResources(this.m_TaxCreditInfoLinkLabel, "m_TaxCreditInfoLinkLabel");
            this.m_TaxCreditInfoLinkLabel.Name = "m_TaxCreditInfoLinkLabel";
            this.m_TaxCreditInfoLinkLabel.TabStop = true;
            this.m_TaxCreditInfoLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.TaxCreditInfoLinkLabel_LinkClicked);
            // 
            // m_TaxCreditCheckBox
            // 
            this.m_TaxCreditCheckBox.AccessibleDescription = null;
            this.m_TaxCreditCheckBox.AccessibleName = null;
            resources.ApplyResources(this.m_TaxCreditCheckBox, "m_TaxCreditCheckBox");
            this.m_TaxCreditCheckBox.BackgroundImage = null;
            this.m_TaxCreditCheckBox.Font = null;
            this.m_TaxCreditCheckBox.Name = "m_TaxCreditCheckBox";
            this.m_TaxCreditCheckBox.UseVisualStyleBackColor = true;
            this.m_TaxCreditCheckBox.CheckedChanged += new System.EventHandler(this.TaxCreditCheckBox_CheckedChanged);
            this.m_TaxCreditCheckBox.EnabledChanged += new System.EventHandler(this.TaxCreditCheckBox_EnabledChanged);
            // 
            // m_PayTaxOnPurchaseCheckBox
            // 
            this.m_PayTaxOnPurchaseCheckBox.AccessibleDescription = null;
            this.m_PayTaxOnPurchaseCheckBox.AccessibleName = null;
            resources.ApplyResources(this.m_PayTaxOnPurchaseCheckBox, "m_PayTaxOnPurchaseCheckBox");
            this.m_PayTaxOnPurchaseCheckBox.BackgroundImage = null;
            this.m_PayTaxOnPurchaseCheckBox.Font = null;
            this.m_PayTaxOnPurchaseCheckBox.Name = "m_PayTaxOnPurchaseCheckBox";
            this.m_PayTaxOnPurchaseCheckBox.UseVisualStyleBackColor = true;
            this.m_PayTaxOnPurchaseCheckBox.CheckedChanged += new System.EventHandler(this.PayTaxOnPurchaseCheckBox_CheckedChanged);
            // 
            // m_CollectTaxOnSaleCheckBox
            // 
            this.m_CollectTaxOnSaleCheckBox.AccessibleDescription = null;
            this.m_CollectTaxOnSaleCheckBox.AccessibleName = null;
            resources.ApplyResources(this.m_CollectTaxOnSaleCheckBox, "m_CollectTaxOnSaleCheckBox");
            this.m_CollectTaxOnSaleCheckBox.BackgroundImage = null;
            this.m_CollectTaxOnSaleCheckBox.Font = null;
            this.m_CollectTaxOnSaleCheckBox.Name = "m_CollectTaxOnSaleCheckBox";
            this.m_CollectTaxOnSaleCheckBox.UseVisualStyleBackColor = true;
            this.m_CollectTaxOnSaleCheckBox.CheckedChanged += new System.EventHandler(this.CollectTaxOnSaleCheckBox_CheckedChanged);
            // 
            // ApplicationOfTaxQuestionLabel
            // 
            ApplicationOfTaxQuestionLabel.AccessibleDescription = null;
            ApplicationOfTaxQuestionLabel.AccessibleName = null;
            resources.ApplyResources(ApplicationOfTaxQuestionLabel, "ApplicationOfTaxQuestionLabel");
            ApplicationOfTaxQuestionLabel.Name = "ApplicationOfTaxQuestionLabel";
            // 
            // ApplicationOfTaxStep
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(VerticalLayoutPanel);
            this.Name = "ApplicationOfTaxStep";
            VerticalLayoutPanel.ResumeLayout(false);
            VerticalLayoutPanel.PerformLayout();
            ContainerPanel.ResumeLayout(false);
            ContainerPanel.PerformLayout();
            this.m_AdvancedSectionPanel.ResumeLayout(false);
            this.m_AdvancedSectionPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
