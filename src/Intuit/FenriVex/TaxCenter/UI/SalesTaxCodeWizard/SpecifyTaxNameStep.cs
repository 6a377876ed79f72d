/*
 * Collects the new tax's name in one text box capped at MAX_TAX_NAME_LENGTH characters. The box is
 * in FieldsToValidate, and Field_Validating sends it to ValidateTaxName. ValidateTaxName is static
 * and takes the wizard and the box as arguments, so it uses no state of this step. Step_Validated
 * stores the trimmed name as the wizard's NewTaxName and as the selected tax code's description.
 */
using System;
using System.Windows.Forms;
using Intuit.FenriVex.UI.CustomControls.Wizard;
using Intuit.FenriVex.UI.InterOpUtils;
using Intuit.FenriVex.UTM;

namespace Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard
{
    /// <summary>
    /// Wizard step that names the new tax. The tax's sales and purchase items are named after it.
    /// </summary>
    internal class SpecifyTaxNameStep : StepPanel
    {
        /// <summary>
        /// The longest name the wizard keeps for a new tax (see TaxCodeSetupWizard.NewTaxName).
        /// </summary>
        internal const int MAX_TAX_NAME_LENGTH = 20;

        public SpecifyTaxNameStep()
        {
            InitializeComponent();
            FieldsToValidate.Add(m_TaxNameTextBox);
        }

        /// <summary>
        /// Trims the name in the box, then checks that it is not blank and that the host accepts
        /// the names of the sales and the purchase item made from it.
        /// </summary>
        internal static bool ValidateTaxName(TaxCodeSetupWizard wizard, Intuit.FenriVex.UI.CustomControls.TextBox taxNameTextBox, out string response)
        {
            bool retVal = false;
            response = null;

            // The trimmed text is written back to the box, so Step_Validated stores the name
            // without surrounding spaces.
            taxNameTextBox.Text = taxNameTextBox.Text.Trim();
            if (String.IsNullOrEmpty(taxNameTextBox.Text))
            {
                response = Properties.Resources.ERR_MSG_TAX_NAME_FIELD_BLANK;
            }
            else if (wizard.ValidateItemName(TaxItem.TaxItemNameFromTaxName(taxNameTextBox.Text, SalesTaxReturnLine.SalesTaxLineType.TaxOnSales), out response))
            {
                // Reached only when the sales item name passes. The purchase item name built from
                // the same text must also pass, and this call's response is the one returned.
                retVal = wizard.ValidateItemName(TaxItem.TaxItemNameFromTaxName(taxNameTextBox.Text, SalesTaxReturnLine.SalesTaxLineType.TaxOnPurchases), out response);
            }

            return retVal;
        }

        #region Step_Implementation

        protected override bool Field_Validating(Control controlToValidate, out string response)
        {
            bool retVal = false;
            response = null;

            // Only the name box is expected. Any other control is logged and fails validation.
            if (controlToValidate == m_TaxNameTextBox)
            {
                retVal = ValidateTaxName(this.Wizard as TaxCodeSetupWizard, m_TaxNameTextBox, out response);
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

            // ValidateTaxName has already trimmed this text.
            wizard.NewTaxName = m_TaxNameTextBox.Text;
            wizard.SelectedTaxCode.Description = wizard.NewTaxName;
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Intuit.FenriVex.UI.CustomControls.TextBox m_TaxNameTextBox;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpecifyTaxNameStep));
            Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel verticalLayoutPanel = new Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel();
            Intuit.FenriVex.UI.CustomControls.Label titleLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label taxNameLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            this.m_TaxNameTextBox = new Intuit.FenriVex.UI.CustomControls.TextBox();
            verticalLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // VerticalLayoutPanel
            // 
            resources.ApplyResources(verticalLayoutPanel, "VerticalLayoutPanel");
            verticalLayoutPanel.Controls.Add(titleLabel);
            verticalLayoutPanel.Controls.Add(taxNameLabel);
            verticalLayoutPanel.Controls.Add(this.m_TaxNameTextBox);
            verticalLayoutPanel.Name = "VerticalLayoutPanel";
            // 
            // TitleLabel
            // 
            resources.ApplyResources(titleLabel, "TitleLabel");
            titleLabel.Name = "TitleLabel";
            // 
            // TaxNameLabel
            // 
            resources.ApplyResources(taxNameLabel, "TaxNameLabel");
            taxNameLabel.Name = "TaxNameLabel";
            // 
            // m_TaxNameTextBox
            // 
            resources.ApplyResources(this.m_TaxNameTextBox, "m_TaxNameTextBox");
            this.m_TaxNameTextBox.MaxLength = MAX_TAX_NAME_LENGTH;
            this.m_TaxNameTextBox.Name = "m_TaxNameTextBox";
            // 
            // SpecifyTaxNameStep
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(verticalLayoutPanel);
            this.Name = "SpecifyTaxNameStep";
            verticalLayoutPanel.ResumeLayout(false);
            verticalLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
