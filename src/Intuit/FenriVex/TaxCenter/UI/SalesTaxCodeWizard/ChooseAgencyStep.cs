using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Intuit.FenriVex.UI.CustomControls.Wizard;
using Intuit.FenriVex.UI.InterOpUtils;
using Intuit.FenriVex.UTM;

namespace Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard
{
    /// <summary>
    /// Wizard step that lists the agencies able to take a new sales or purchase tax item. On
    /// leaving, the chosen agency becomes the wizard's agency and an empty tax code is started for
    /// the rate steps to fill.
    /// </summary>
    internal class ChooseAgencyStep : StepPanel
    {
        public ChooseAgencyStep()
        {
            InitializeComponent();
            FieldsToValidate.Add(m_AgencyComboBox);
        }

        #region Step_Implementation

        protected override bool GetContent()
        {
            bool retVal = false;

            try
            {
                TaxCodeSetupWizard wizard = this.Wizard as TaxCodeSetupWizard;

                // The list is headed by an entry that is not an agency, so nothing is chosen
                // until the user picks one.
                m_AgencyComboBox.Items.Clear();
                m_AgencyComboBox.Items.Add(Properties.Resources.DEFAULT_SALES_TAX_AGENCY);
                foreach (KeyValuePair<String, SalesTaxAgency> entry in wizard.SalesTaxInfo.TaxAgencies)
                {
                    // A hidden agency is one the user put away, so it is not offered.
                    if (!entry.Value.IsHidden &&
                        (wizard.AgencyCanCreateSalesTaxItem(entry.Value) || wizard.AgencyCanCreatePurchaseTaxItem(entry.Value)))
                    {
                        m_AgencyComboBox.Items.Add(entry.Value);
                    }
                }

                // The agency chosen on an earlier visit stays chosen.
                if ((null != wizard.SelectedAgency) && m_AgencyComboBox.Items.Contains(wizard.SelectedAgency))
                {
                    m_AgencyComboBox.SelectedItem = wizard.SelectedAgency;
                }
                else
                {
                    m_AgencyComboBox.SelectedIndex = 0;
                }

                retVal = true;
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

            if (controlToValidate == m_AgencyComboBox)
            {
                if (m_AgencyComboBox.SelectedItem is SalesTaxAgency)
                {
                    retVal = true;
                }
                else
                {
                    response = Properties.Resources.ERR_MSG_NO_AGENCY_SELECTED;
                }
            }
            else
            {
                Operations.Manager.SEVERE_ERROR_MSG("{0} is not a valid control", controlToValidate);
            }

            return retVal;
        }

        public override void Step_Validated()
        {
            TaxCodeSetupWizard wizard = this.Wizard as TaxCodeSetupWizard;

            wizard.SelectedAgency = m_AgencyComboBox.SelectedItem as SalesTaxAgency;
            // The rate steps give this code its sales and purchase items. Codes made on an
            // earlier pass are dropped; each code step adds its code again when it is left.
            wizard.SelectedTaxCode = new SalesTaxCode();
            wizard.Data.Remove(TaxCodeSetupWizard.DataIds.NEW_TAX_CODES);
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Intuit.FenriVex.UI.CustomControls.ComboBox m_AgencyComboBox;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseAgencyStep));
            Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel verticalLayoutPanel = new Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel();
            Intuit.FenriVex.UI.CustomControls.Label titleLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label agencyLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            this.m_AgencyComboBox = new Intuit.FenriVex.UI.CustomControls.ComboBox();
            verticalLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // VerticalLayoutPanel
            // 
            resources.ApplyResources(verticalLayoutPanel, "VerticalLayoutPanel");
            verticalLayoutPanel.Controls.Add(titleLabel);
            verticalLayoutPanel.Controls.Add(agencyLabel);
            verticalLayoutPanel.Controls.Add(this.m_AgencyComboBox);
            verticalLayoutPanel.Name = "VerticalLayoutPanel";
            // 
            // TitleLabel
            // 
            resources.ApplyResources(titleLabel, "TitleLabel");
            titleLabel.Name = "TitleLabel";
            // 
            // AgencyLabel
            // 
            resources.ApplyResources(agencyLabel, "AgencyLabel");
            agencyLabel.Name = "AgencyLabel";
            // 
            // m_AgencyComboBox
            // 
            resources.ApplyResources(this.m_AgencyComboBox, "m_AgencyComboBox");
            this.m_AgencyComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_AgencyComboBox.FormattingEnabled = true;
            this.m_AgencyComboBox.Name = "m_AgencyComboBox";
            // 
            // ChooseAgencyStep
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(verticalLayoutPanel);
            this.Name = "ChooseAgencyStep";
            verticalLayoutPanel.ResumeLayout(false);
            verticalLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
