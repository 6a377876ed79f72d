/*
 * Builds a plain-text summary into one label each time the step is shown. It reads the
 * TaxCodeSetupWizard's selected agency, its selected tax code, and entries in its data. Lines are
 * added in a fixed order: first the agency, then accounts, then the selected code's sales and
 * purchase items, then each code in NEW_TAX_CODES with its items. Accounts appear only in the
 * add-tax-and-agency flow, and only when AGENCY_ACCOUNTS is present. Each line's text comes from
 * named format strings in the step's resources. Any exception is logged and GetContent returns
 * false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Intuit.FenriVex.UI.CustomControls.Wizard;
using Intuit.FenriVex.UI.InterOpUtils;
using Intuit.FenriVex.UTM;

namespace Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard
{
    /// <summary>
    /// Last step of the creation flows: what Finish sends to the host, read from the same wizard
    /// data: the agency, its new accounts, the new tax items and the new codes.
    /// </summary>
    internal class NewTaxSummaryStep : StepPanel
    {
        public NewTaxSummaryStep()
        {
            InitializeComponent();
        }

        #region Step_Implementation

        protected override bool GetContent()
        {
            bool retVal = false;

            try
            {
                TaxCodeSetupWizard wizard = this.Wizard as TaxCodeSetupWizard;
                // Format strings are looked up by name in this type's resources, the same
                // resources that InitializeComponent applies.
                ComponentResourceManager resources = new ComponentResourceManager(typeof(NewTaxSummaryStep));
                StringBuilder summary = new StringBuilder();

                summary.AppendLine(String.Format(resources.GetString("AgencyFormat"), wizard.SelectedAgency.Name));

                // Only a new agency's flow sends accounts.
                if ((TaxCodeSetupWizard.WizardFlows.AddNewTaxAndAgencyFlow == wizard.ActiveFlow) &&
                    wizard.Data.ContainsKey(TaxCodeSetupWizard.DataIds.AGENCY_ACCOUNTS))
                {
                    summary.AppendLine(resources.GetString("AccountsHeading"));
                    // Accounts are printed one per line, in the dictionary's enumeration order.
                    foreach (Account account in (wizard.Data[TaxCodeSetupWizard.DataIds.AGENCY_ACCOUNTS] as Dictionary<String, Account>).Values)
                    {
                        summary.AppendLine(String.Format(resources.GetString("AccountFormat"), account.Name, account.AccountTypeAsDisplayString,
                            account.Number, Util.Double2CurrencyString(account.OpeningBalance, false), account.AsOf));
                    }
                }

                summary.AppendLine(resources.GetString("ItemsHeading"));
                // Sales items are listed before purchase items, each set in its own dictionary's
                // order.
                List<TaxItem> newItems = new List<TaxItem>(wizard.SelectedTaxCode.SalesTaxItems.Values);
                newItems.AddRange(wizard.SelectedTaxCode.PurchaseTaxItems.Values);
                foreach (TaxItem item in newItems)
                {
                    // The third field is the description of the return line in the agency return's
                    // GroupLines that the item's ReturnLineID selects.
                    summary.AppendLine(String.Format(resources.GetString("ItemFormat"), item.Name, item.RateAsDisplayString,
                        wizard.SelectedAgency.Return.GroupLines[item.ReturnLineID].Description));
                }

                summary.AppendLine(resources.GetString("CodesHeading"));
                foreach (SalesTaxCode code in (wizard.Data[TaxCodeSetupWizard.DataIds.NEW_TAX_CODES] as Dictionary<String, SalesTaxCode>).Values)
                {
                    List<String> codeItems = new List<String>();
                    // The code's sales item and purchase item are both examined. A null one is
                    // skipped, so a code with only one item lists just that one.
                    foreach (TaxItem item in new TaxItem[] { code.SalesTaxItem, code.PurchaseTaxItem })
                    {
                        // A group is shown through GroupFormat as its name with its member names
                        // joined by commas. A plain item shows only its name.
                        TaxGroup group = item as TaxGroup;
                        if (null != group)
                        {
                            List<String> memberNames = new List<String>();
                            foreach (TaxItem member in group.TaxItems)
                            {
                                memberNames.Add(member.Name);
                            }
                            codeItems.Add(String.Format(resources.GetString("GroupFormat"), group.Name, String.Join(", ", memberNames.ToArray())));
                        }
                        else if (null != item)
                        {
                            codeItems.Add(item.Name);
                        }
                    }
                    // The parts are joined with semicolons. For example, a group and a plain item
                    // yield the group text, then "; ", then the item name.
                    summary.AppendLine(String.Format(resources.GetString("CodeFormat"), code.CodeName, code.Description,
                        String.Join("; ", codeItems.ToArray())));
                }

                // The label is set only after the whole text is built, so a failure partway
                // through leaves it unchanged.
                m_SummaryLabel.Text = summary.ToString();
                retVal = true;
            }
            catch (Exception ex)
            {
                Operations.Manager.SEVERE_ERROR_MSG("Exception: {0}", ex.ToString());
            }

            return retVal;
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Intuit.FenriVex.UI.CustomControls.Label m_SummaryLabel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NewTaxSummaryStep));
            Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel verticalLayoutPanel = new Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel();
            Intuit.FenriVex.UI.CustomControls.Label titleLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label introductionLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            this.m_SummaryLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            verticalLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // VerticalLayoutPanel
            // 
            resources.ApplyResources(verticalLayoutPanel, "VerticalLayoutPanel");
            verticalLayoutPanel.Controls.Add(titleLabel);
            verticalLayoutPanel.Controls.Add(introductionLabel);
            verticalLayoutPanel.Controls.Add(this.m_SummaryLabel);
            verticalLayoutPanel.Name = "VerticalLayoutPanel";
            // 
            // TitleLabel
            // 
            resources.ApplyResources(titleLabel, "TitleLabel");
            titleLabel.Name = "TitleLabel";
            // 
            // IntroductionLabel
            // 
            resources.ApplyResources(introductionLabel, "IntroductionLabel");
            introductionLabel.Name = "IntroductionLabel";
            // 
            // m_SummaryLabel
            // 
            resources.ApplyResources(this.m_SummaryLabel, "m_SummaryLabel");
            this.m_SummaryLabel.Name = "m_SummaryLabel";
            // 
            // NewTaxSummaryStep
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(verticalLayoutPanel);
            this.Name = "NewTaxSummaryStep";
            verticalLayoutPanel.ResumeLayout(false);
            verticalLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
