/*
 * Collects a new tax agency's details and the new tax's name, then hands the wizard a new agency
 * and an empty tax code built from them. GetContent asks the host for the company's tax
 * application method as XML and shows its accrual flag in a disabled check box. Field_Validating
 * requires an agency name and defers the tax name check to SpecifyTaxNameStep. Step_Validated
 * copies every field into a fresh SalesTaxAgency on the default return, starts a SalesTaxCode
 * described by the tax name, and clears codes made on earlier passes from the wizard's Data.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Intuit.FenriVex.UI.CustomControls.Wizard;
using Intuit.FenriVex.UI.InterOpUtils;
using Intuit.FenriVex.UTM;

namespace Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard
{
    /// <summary>
    /// Wizard step that describes the new agency and names the new tax. On leaving, a new agency
    /// on the default return becomes the wizard's agency and an empty tax code is started for the
    /// rate steps to fill.
    /// </summary>
    internal class CreateNewTaxAgencyStep : StepPanel
    {
        public CreateNewTaxAgencyStep()
        {
            InitializeComponent();
            // Only these two boxes are checked. The label, number and cheque-name boxes may stay
            // blank, and both period lists always have a selection set in InitializeComponent.
            FieldsToValidate.Add(m_AgencyNameTextBox);
            FieldsToValidate.Add(m_TaxNameTextBox);
        }

        #region Step_Implementation

        /// <summary>
        /// The application method is the company's; the host gives it and the step only shows it.
        /// </summary>
        protected override bool GetContent()
        {
            bool retVal = false;

            try
            {
                TaxCodeSetupWizard wizard = this.Wizard as TaxCodeSetupWizard;
                String xmlApplicationMethod = null;
                // When the host gives no data, the step reports failure and the check box keeps
                // its designer default of checked.
                if (wizard.HostApplication.GetData((int)TaxCodeSetupWizard.GetDataRequestId.SALES_TAX_APPLICATION_METHOD, out xmlApplicationMethod))
                {
                    XmlDocument applicationMethod = new XmlDocument();
                    applicationMethod.LoadXml(xmlApplicationMethod);
                    // GetAttribute gives an empty string for a missing attribute, and
                    // XmlConvert.ToBoolean throws on it, as LoadXml does on malformed XML; the
                    // catch below logs either case and the step reports failure.
                    m_AccrualCheckBox.Checked = XmlConvert.ToBoolean(applicationMethod.DocumentElement.GetAttribute("accrual"));
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                Operations.Manager.SEVERE_ERROR_MSG("Exception: {0}", ex.ToString());
            }

            return retVal;
        }

        protected override bool Field_Validating(Control controlToValidate, out string response)
        {
            bool retVal = false;
            response = null;

            if (controlToValidate == m_AgencyNameTextBox)
            {
                // The trimmed text is written back to the box, so Step_Validated reads an already
                // trimmed name and a name of only spaces fails as blank.
                m_AgencyNameTextBox.Text = m_AgencyNameTextBox.Text.Trim();
                if (!String.IsNullOrEmpty(m_AgencyNameTextBox.Text))
                {
                    retVal = true;
                }
                else
                {
                    response = Properties.Resources.ERR_MSG_AGENCY_FIELD_BLANK;
                }
            }
            else if (controlToValidate == m_TaxNameTextBox)
            {
                retVal = SpecifyTaxNameStep.ValidateTaxName(this.Wizard as TaxCodeSetupWizard, m_TaxNameTextBox, out response);
            }
            else
            {
                // Any other control is logged and fails validation.
                Operations.Manager.SEVERE_ERROR_MSG("{0} is not a valid control", controlToValidate);
            }

            return retVal;
        }

        public override void Step_Validated()
        {
            TaxCodeSetupWizard wizard = this.Wizard as TaxCodeSetupWizard;

            // A new agency object on every pass, so going back and changing a field leaves nothing
            // of the earlier one. The tax application step then gives it its accounts.
            SalesTaxAgency newAgency = new SalesTaxAgency();
            newAgency.IsNewAgency = true;
            newAgency.Name = m_AgencyNameTextBox.Text;
            // These optional boxes are not validated, so they are trimmed here rather than in
            // Field_Validating.
            newAgency.TaxLabel = m_TaxLabelTextBox.Text.Trim();
            newAgency.TaxAgencyNumber = m_AgencyNumberTextBox.Text.Trim();
            newAgency.PrintOnChequeAs = m_PrintOnChequeAsTextBox.Text.Trim();
            // Each list item is a pair of period type and display text, so the key is the value
            // stored on the agency.
            newAgency.ReportingPeriod = ((KeyValuePair<Periods.ReportingPeriodType, String>)m_ReportingPeriodComboBox.SelectedItem).Key;
            newAgency.ReportingPeriodEnding = ((KeyValuePair<Periods.ReportingPeriodType, String>)m_PeriodEndingComboBox.SelectedItem).Key;
            newAgency.IsTaxAppMethodAccrual = m_AccrualCheckBox.Checked;
            newAgency.Return = wizard.SalesTaxInfo.DefaultTaxReturn;
            wizard.SelectedAgency = newAgency;

            wizard.NewTaxName = m_TaxNameTextBox.Text;
            // The code's description is the new tax's name; its sales and purchase items are left
            // for the rate steps.
            SalesTaxCode newTaxCode = new SalesTaxCode();
            newTaxCode.Description = wizard.NewTaxName;
            wizard.SelectedTaxCode = newTaxCode;
            // Codes made on an earlier pass are dropped; each code step adds its code again when
            // it is left.
            wizard.Data.Remove(TaxCodeSetupWizard.DataIds.NEW_TAX_CODES);
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Intuit.FenriVex.UI.CustomControls.TextBox m_AgencyNameTextBox;
        private Intuit.FenriVex.UI.CustomControls.TextBox m_TaxNameTextBox;
        private Intuit.FenriVex.UI.CustomControls.TextBox m_TaxLabelTextBox;
        private Intuit.FenriVex.UI.CustomControls.TextBox m_AgencyNumberTextBox;
        private Intuit.FenriVex.UI.CustomControls.TextBox m_PrintOnChequeAsTextBox;
        private Intuit.FenriVex.UI.CustomControls.ComboBox m_ReportingPeriodComboBox;
        private Intuit.FenriVex.UI.CustomControls.ComboBox m_PeriodEndingComboBox;
        private Intuit.FenriVex.UI.CustomControls.CheckBox m_AccrualCheckBox;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateNewTaxAgencyStep));
            Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel verticalLayoutPanel = new Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel();
            Intuit.FenriVex.UI.CustomControls.Label titleLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Panel fieldsPanel = new Intuit.FenriVex.UI.CustomControls.Panel();
            Intuit.FenriVex.UI.CustomControls.Label agencyNameLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label taxNameLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label taxLabelLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label agencyNumberLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label printOnChequeAsLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label reportingPeriodLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label periodEndingLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            this.m_AgencyNameTextBox = new Intuit.FenriVex.UI.CustomControls.TextBox();
            this.m_TaxNameTextBox = new Intuit.FenriVex.UI.CustomControls.TextBox();
            this.m_TaxLabelTextBox = new Intuit.FenriVex.UI.CustomControls.TextBox();
            this.m_AgencyNumberTextBox = new Intuit.FenriVex.UI.CustomControls.TextBox();
            this.m_PrintOnChequeAsTextBox = new Intuit.FenriVex.UI.CustomControls.TextBox();
            this.m_ReportingPeriodComboBox = new Intuit.FenriVex.UI.CustomControls.ComboBox();
            this.m_PeriodEndingComboBox = new Intuit.FenriVex.UI.CustomControls.ComboBox();
            this.m_AccrualCheckBox = new Intuit.FenriVex.UI.CustomControls.CheckBox();
            verticalLayoutPanel.SuspendLayout();
            fieldsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // VerticalLayoutPanel
            // 
            resources.ApplyResources(verticalLayoutPanel, "VerticalLayoutPanel");
            verticalLayoutPanel.Controls.Add(titleLabel);
            verticalLayoutPanel.Controls.Add(fieldsPanel);
            verticalLayoutPanel.Name = "VerticalLayoutPanel";
            // 
            // TitleLabel
            // 
            resources.ApplyResources(titleLabel, "TitleLabel");
            titleLabel.Name = "TitleLabel";
            // 
            // FieldsPanel
            // 
            resources.ApplyResources(fieldsPanel, "FieldsPanel");
            fieldsPanel.Controls.Add(agencyNameLabel);
            fieldsPanel.Controls.Add(this.m_AgencyNameTextBox);
            fieldsPanel.Controls.Add(taxNameLabel);
            fieldsPanel.Controls.Add(this.m_TaxNameTextBox);
            fieldsPanel.Controls.Add(taxLabelLabel);
            fieldsPanel.Controls.Add(this.m_TaxLabelTextBox);
            fieldsPanel.Controls.Add(agencyNumberLabel);
            fieldsPanel.Controls.Add(this.m_AgencyNumberTextBox);
            fieldsPanel.Controls.Add(printOnChequeAsLabel);
            fieldsPanel.Controls.Add(this.m_PrintOnChequeAsTextBox);
            fieldsPanel.Controls.Add(reportingPeriodLabel);
            fieldsPanel.Controls.Add(this.m_ReportingPeriodComboBox);
            fieldsPanel.Controls.Add(periodEndingLabel);
            fieldsPanel.Controls.Add(this.m_PeriodEndingComboBox);
            fieldsPanel.Controls.Add(this.m_AccrualCheckBox);
            fieldsPanel.Name = "FieldsPanel";
            // 
            // AgencyNameLabel
            // 
            resources.ApplyResources(agencyNameLabel, "AgencyNameLabel");
            agencyNameLabel.Name = "AgencyNameLabel";
            // 
            // m_AgencyNameTextBox
            // 
            resources.ApplyResources(this.m_AgencyNameTextBox, "m_AgencyNameTextBox");
            this.m_AgencyNameTextBox.Name = "m_AgencyNameTextBox";
            // 
            // TaxNameLabel
            // 
            resources.ApplyResources(taxNameLabel, "TaxNameLabel");
            taxNameLabel.Name = "TaxNameLabel";
            // 
            // m_TaxNameTextBox
            // 
            resources.ApplyResources(this.m_TaxNameTextBox, "m_TaxNameTextBox");
            this.m_TaxNameTextBox.MaxLength = SpecifyTaxNameStep.MAX_TAX_NAME_LENGTH;
            this.m_TaxNameTextBox.Name = "m_TaxNameTextBox";
            // 
            // TaxLabelLabel
            // 
            resources.ApplyResources(taxLabelLabel, "TaxLabelLabel");
            taxLabelLabel.Name = "TaxLabelLabel";
            // 
            // m_TaxLabelTextBox
            // 
            resources.ApplyResources(this.m_TaxLabelTextBox, "m_TaxLabelTextBox");
            this.m_TaxLabelTextBox.MaxLength = SalesTaxAgency.MAX_TAX_LABEL_LENGTH;
            this.m_TaxLabelTextBox.Name = "m_TaxLabelTextBox";
            // 
            // AgencyNumberLabel
            // 
            resources.ApplyResources(agencyNumberLabel, "AgencyNumberLabel");
            agencyNumberLabel.Name = "AgencyNumberLabel";
            // 
            // m_AgencyNumberTextBox
            // 
            resources.ApplyResources(this.m_AgencyNumberTextBox, "m_AgencyNumberTextBox");
            this.m_AgencyNumberTextBox.Name = "m_AgencyNumberTextBox";
            // 
            // PrintOnChequeAsLabel
            // 
            resources.ApplyResources(printOnChequeAsLabel, "PrintOnChequeAsLabel");
            printOnChequeAsLabel.Name = "PrintOnChequeAsLabel";
            // 
            // m_PrintOnChequeAsTextBox
            // 
            resources.ApplyResources(this.m_PrintOnChequeAsTextBox, "m_PrintOnChequeAsTextBox");
            this.m_PrintOnChequeAsTextBox.Name = "m_PrintOnChequeAsTextBox";
            // 
            // ReportingPeriodLabel
            // 
            resources.ApplyResources(reportingPeriodLabel, "ReportingPeriodLabel");
            reportingPeriodLabel.Name = "ReportingPeriodLabel";
            // 
            // m_ReportingPeriodComboBox
            // 
            resources.ApplyResources(this.m_ReportingPeriodComboBox, "m_ReportingPeriodComboBox");
            this.m_ReportingPeriodComboBox.DisplayMember = "Value";
            this.m_ReportingPeriodComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            for (Periods.ReportingPeriodType period = Periods.ReportingPeriodType.RP_MONTHLY; period <= Periods.ReportingPeriodType.RP_ANNUALLY; period++)
            {
                this.m_ReportingPeriodComboBox.Items.Add(new KeyValuePair<Periods.ReportingPeriodType, String>(period, resources.GetString(period.ToString())));
            }
            this.m_ReportingPeriodComboBox.SelectedIndex = 0;
            this.m_ReportingPeriodComboBox.Name = "m_ReportingPeriodComboBox";
            // 
            // PeriodEndingLabel
            // 
            resources.ApplyResources(periodEndingLabel, "PeriodEndingLabel");
            periodEndingLabel.Name = "PeriodEndingLabel";
            // 
            // m_PeriodEndingComboBox
            // 
            resources.ApplyResources(this.m_PeriodEndingComboBox, "m_PeriodEndingComboBox");
            this.m_PeriodEndingComboBox.DisplayMember = "Value";
            this.m_PeriodEndingComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            for (Periods.ReportingPeriodType month = Periods.ReportingPeriodType.RP_JANUARY; month <= Periods.ReportingPeriodType.RP_DECEMBER; month++)
            {
                this.m_PeriodEndingComboBox.Items.Add(new KeyValuePair<Periods.ReportingPeriodType, String>(month, resources.GetString(month.ToString())));
            }
            this.m_PeriodEndingComboBox.SelectedIndex = this.m_PeriodEndingComboBox.Items.Count - 1;
            this.m_PeriodEndingComboBox.Name = "m_PeriodEndingComboBox";
            // 
            // m_AccrualCheckBox
            // 
            resources.ApplyResources(this.m_AccrualCheckBox, "m_AccrualCheckBox");
            this.m_AccrualCheckBox.Checked = true;
            this.m_AccrualCheckBox.Enabled = false;
            this.m_AccrualCheckBox.Name = "m_AccrualCheckBox";
            // 
            // CreateNewTaxAgencyStep
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(verticalLayoutPanel);
            this.Name = "CreateNewTaxAgencyStep";
            verticalLayoutPanel.ResumeLayout(false);
            verticalLayoutPanel.PerformLayout();
            fieldsPanel.ResumeLayout(false);
            fieldsPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
