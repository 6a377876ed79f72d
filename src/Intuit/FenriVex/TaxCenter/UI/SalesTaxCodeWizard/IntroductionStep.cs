/*
 * Shows the wizard's first page, where the user picks one of four task flows with radio buttons,
 * each paired with an example label. GetContent runs before display. It enables each button and
 * its label from the wizard's per-flow permission check and from the current sales tax data.
 * Checking a button, whether by the user or through SelectFlow, raises CheckedChanged, and
 * FlowSelectionChanged copies the matching flow into the wizard's ActiveFlow. Step_Validating then
 * holds the page until one of the four buttons is checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;


using Intuit.FenriVex.UI.CustomControls;
using Intuit.FenriVex.UI.CustomControls.Wizard;
using Intuit.FenriVex.UTM;
using Intuit.FenriVex.TaxCenter.UI.Properties;

using Operations = Intuit.FenriVex.UI.InterOpUtils.Operations;
using RadioButton = Intuit.FenriVex.UI.CustomControls.RadioButton;
using Intuit.FenriVex.UI.InterOpUtils;

namespace Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard
{
    /// <summary>
    /// First step of the wizard where we ask what the user wants to do.
    /// </summary>
    internal class IntroductionStep : StepPanel
    {
        /// <summary>
        /// Initializes a new instance of the IntroductionStep class.
        /// </summary>
        public IntroductionStep()
            : base()
        {
            // Builds and wires every control; the button and label fields stay null until this
            // runs, so GetContent and SelectFlow depend on it.
            InitializeComponent();
        }

        /// <summary>
        /// Event handler that is called when the selection changes for any of the flow radio buttons.
        /// </summary>
        /// <param name="sender">The RadioButton whose state was changed.</param>
        /// <param name="e">EventArgs for event.</param>
        private void FlowSelectionChanged(object sender, EventArgs e)
        {
            // All four flow buttons share this handler, so the sender tells which one changed; any
            // other sender gives null and nothing happens.
            RadioButton radioButton = sender as RadioButton;
            // CheckedChanged fires for the button being cleared as well as for the one being
            // checked, and only the checked one is acted on, so a cleared button never overwrites
            // ActiveFlow.
            if (null != radioButton && radioButton.Checked)
            {
                TaxCodeSetupWizard taxCodeWizard = Wizard as TaxCodeSetupWizard;
                if (null != taxCodeWizard)
                {
                    // Buttons are matched by reference to the fields built in InitializeComponent,
                    // and each maps to the WizardFlows value of the same name.
                    if (radioButton == m_AddProvicialTaxFlowRadioButton)
                    {
                        taxCodeWizard.ActiveFlow = TaxCodeSetupWizard.WizardFlows.AddProvincialTaxFlow;
                    }
                    else if (radioButton == m_ChangeRateOfExistingTaxFlowRadioButton)
                    {
                        taxCodeWizard.ActiveFlow = TaxCodeSetupWizard.WizardFlows.ChangeRateOfExistingTaxFlow;
                    }
                    else if (radioButton == m_AddAnotherRateForExistingTaxFlowRadioButton)
                    {
                        taxCodeWizard.ActiveFlow = TaxCodeSetupWizard.WizardFlows.AddAnotherRateForExistingTaxFlow;
                    }
                    else if (radioButton == m_AddNewTaxAndAgencyFlowRadioButton)
                    {
                        taxCodeWizard.ActiveFlow = TaxCodeSetupWizard.WizardFlows.AddNewTaxAndAgencyFlow;
                    }
                }
            }
        }

        /// <summary>
        /// Prepares the page for display by getting all necessary data.
        /// </summary>
        /// <returns>Returns true if all content was retrieved.</returns>
        protected override bool GetContent()
        {
            bool success = false;

            try
            {
                // There is no null check here: if the host is not a TaxCodeSetupWizard, the first
                // member access throws, the catch below logs it, and the method returns false.
                TaxCodeSetupWizard taxCodeWizard = this.Wizard as TaxCodeSetupWizard;

                // Determine if user has permission to AddProvincialTaxFlow
                m_AddProvicialTaxFlowRadioButton.Enabled = taxCodeWizard.UserHasPermissionForFlow(TaxCodeSetupWizard.WizardFlows.AddProvincialTaxFlow);
                // Each example label copies its button's Enabled state, so an unavailable option's
                // text is disabled along with it.
                m_AddProvicialTaxExampleLabel.Enabled = m_AddProvicialTaxFlowRadioButton.Enabled;

                // Determine if user has permission to ChangeRateOfExistingTaxFlow
                m_ChangeRateOfExistingTaxFlowRadioButton.Enabled = taxCodeWizard.UserHasPermissionForFlow(TaxCodeSetupWizard.WizardFlows.ChangeRateOfExistingTaxFlow) && new List<SalesTaxCode>(taxCodeWizard.SalesTaxInfo.SalesTaxCodes.Values).Exists(code => !code.IsHidden);
                // This flow needs the permission and at least one visible sales tax code. With no
                // visible code the option stays disabled.
                m_ChangeRateOfExistingTaxExampleLabel.Enabled = m_ChangeRateOfExistingTaxFlowRadioButton.Enabled;

                // Determine if user has permission to AddAnotherRateForExistingTaxFlow
                m_AddAnotherRateForExistingTaxFlowRadioButton.Enabled = false;
                // The button starts disabled and is only turned on below; without permission, or
                // with an empty TaxAgencies collection, it stays off.
                if (taxCodeWizard.UserHasPermissionForFlow(TaxCodeSetupWizard.WizardFlows.AddAnotherRateForExistingTaxFlow))
                {
                    foreach (KeyValuePair<string, SalesTaxAgency> agency in taxCodeWizard.SalesTaxInfo.TaxAgencies)
                    {
                        // Both checks run for each agency before the test. For agencies A
                        // (neither) and B (purchase only), A is skipped and B enables the button.
                        bool canCreateSalesTaxItem = taxCodeWizard.AgencyCanCreateSalesTaxItem(agency.Value);
                        bool canCreatePurchaseTaxItem = taxCodeWizard.AgencyCanCreatePurchaseTaxItem(agency.Value);
                        
                        if (canCreateSalesTaxItem || canCreatePurchaseTaxItem)
                        {
                            // We'll allow this flow if at least one agency can create a sales or purchase tax item
                            m_AddAnotherRateForExistingTaxFlowRadioButton.Enabled = true;
                            // The first qualifying agency settles the result, so the remaining
                            // agencies are not queried.
                            break;
                        }
                    }
                }
                m_AddAnotherRateForExistingTaxExampleLabel.Enabled = m_AddAnotherRateForExistingTaxFlowRadioButton.Enabled;

                // Determine if user has permission to AddNewTaxAndAgencyFlow
                m_AddNewTaxAndAgencyFlowRadioButton.Enabled = taxCodeWizard.UserHasPermissionForFlow(TaxCodeSetupWizard.WizardFlows.AddNewTaxAndAgencyFlow);
                m_AddNewTaxAndAgencyExampleLabel.Enabled = m_AddNewTaxAndAgencyFlowRadioButton.Enabled;

                // This line is reached only when every Enabled assignment above has run. An
                // exception part-way leaves the earlier buttons updated and the later ones
                // unchanged.
                success = true;
            }
            catch (Exception e)
            {
                // Failures are logged, not rethrown; the false return is how the caller learns
                // that the page could not be prepared.
                Operations.Manager.SEVERE_ERROR_MSG("Exception: {0}", e.ToString());
            }
			
            return success;
        }

        /// <summary>
        /// Determines if the state of the page is valid enough to continue as appropriate.
        /// </summary>
        /// <param name="response">If the page state is not valid, then a message describing the invalid state will be placed here.</param>
        /// <param name="invalidControl">If the page state is not valid, then the control that is in an invalid state is placed here if it is applicable. May be null even if the page state is not valid.</param>
        /// <returns>Returns true if the page state is valid, false otherwise.</returns>
        public override bool Step_Validating(out string response, out Control invalidControl)
        {
            // The result defaults to invalid, and both out parameters are cleared first because C#
            // requires them to be assigned on every path.
            bool success = false;
            invalidControl = null;
            response = null;

            // Any one checked button makes the page valid; which flow it is does not matter here,
            // since FlowSelectionChanged has already stored it in the wizard.
            if (m_AddProvicialTaxFlowRadioButton.Checked ||
                m_ChangeRateOfExistingTaxFlowRadioButton.Checked ||
                m_AddAnotherRateForExistingTaxFlowRadioButton.Checked ||
                m_AddNewTaxAndAgencyFlowRadioButton.Checked)
            {
                success = true;
            }
            else
            {
                response = Resources.ERR_MSG_NO_FLOW_SELECTED;
                // No invalid control is reported: a flow button that gets the focus checks itself.
            }
            return success;
        }

        /// <summary>
        /// Selects one of the radio buttons corresponding to a flow.
        /// </summary>
        /// <param name="flowToSelect">The flow to select.</param>
        public void SelectFlow(TaxCodeSetupWizard.WizardFlows flowToSelect)
        {
            // Setting Checked to true raises CheckedChanged, so FlowSelectionChanged also updates
            // the wizard's ActiveFlow; no other state is set here.
            switch(flowToSelect)
            {
                case TaxCodeSetupWizard.WizardFlows.AddProvincialTaxFlow:
                    m_AddProvicialTaxFlowRadioButton.Checked = true;
                    break;
                case TaxCodeSetupWizard.WizardFlows.ChangeRateOfExistingTaxFlow:
                    m_ChangeRateOfExistingTaxFlowRadioButton.Checked = true;
                    break;
                case TaxCodeSetupWizard.WizardFlows.AddAnotherRateForExistingTaxFlow:
                    m_AddAnotherRateForExistingTaxFlowRadioButton.Checked = true;
                    break;
                case TaxCodeSetupWizard.WizardFlows.AddNewTaxAndAgencyFlow:
                    m_AddNewTaxAndAgencyFlowRadioButton.Checked = true;
                    break;
                // A value outside the four named flows, such as an integer cast to WizardFlows, is
                // logged and leaves every button and ActiveFlow unchanged.
                default:
                    Operations.Manager.SEVERE_ERROR_MSG("{0} is not a valid flow", flowToSelect);
                    break;
            }
        }

        #region Component Designer generated code
        
        /// <summary>
        /// Disposes the IntroductionStep class.
        /// </summary>
        /// <param name="disposing">Reserved.</param>
        protected override void Dispose(bool disposing)
        {
            // components is released only on an explicit Dispose call and only when it exists;
            // base.Dispose then handles the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the radio buttons that are associated with this step.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntroductionStep));
            this.m_AddProvicialTaxFlowRadioButton = new Intuit.FenriVex.UI.CustomControls.RadioButton();
            this.m_AddProvicialTaxExampleLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            this.m_ChangeRateOfExistingTaxFlowRadioButton = new Intuit.FenriVex.UI.CustomControls.RadioButton();
            this.m_ChangeRateOfExistingTaxExampleLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            this.m_AddAnotherRateForExistingTaxFlowRadioButton = new Intuit.FenriVex.UI.CustomControls.RadioButton();
            this.m_AddAnotherRateForExistingTaxExampleLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            this.m_AddNewTaxAndAgencyFlowRadioButton = new Intuit.FenriVex.UI.CustomControls.RadioButton();
            this.m_AddNewTaxAndAgencyExampleLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel verticalLayoutPanel = new Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel();
            Intuit.FenriVex.UI.CustomControls.Label titleLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.GroupBox actionSelectionGroupBox = new Intuit.FenriVex.UI.CustomControls.GroupBox();
            Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel actionSelectionVerticalLayoutPanel = new Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel();
            verticalLayoutPanel.SuspendLayout();
            actionSelectionGroupBox.SuspendLayout();
            actionSelectionVerticalLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // verticalLayoutPanel
            // 
            resources.ApplyResources(verticalLayoutPanel, "verticalLayoutPanel");
            verticalLayoutPanel.Controls.Add(titleLabel);
            verticalLayoutPanel.Controls.Add(actionSelectionGroupBox);
            verticalLayoutPanel.Name = "verticalLayoutPanel";
            // 
            // titleLabel
            // 
            resources.ApplyResources(titleLabel, "titleLabel");
            titleLabel.Name = "titleLabel";
            // 
            // actionSelectionGroupBox
            // 
            resources.ApplyResources(actionSelectionGroupBox, "actionSelectionGroupBox");
            actionSelectionGroupBox.Controls.Add(actionSelectionVerticalLayoutPanel);
            actionSelectionGroupBox.Name = "actionSelectionGroupBox";
            actionSelectionGroupBox.TabStop = false;
            // 
            // actionSelectionVerticalLayoutPanel
            // 
            resources.ApplyResources(actionSelectionVerticalLayoutPanel, "actionSelectionVerticalLayoutPanel");
            actionSelectionVerticalLayoutPanel.Controls.Add(this.m_AddProvicialTaxFlowRadioButton);
            actionSelectionVerticalLayoutPanel.Controls.Add(this.m_AddProvicialTaxExampleLabel);
            actionSelectionVerticalLayoutPanel.Controls.Add(this.m_ChangeRateOfExistingTaxFlowRadioButton);
            actionSelectionVerticalLayoutPanel.Controls.Add(this.m_ChangeRateOfExistingTaxExampleLabel);
            actionSelectionVerticalLayoutPanel.Controls.Add(this.m_AddAnotherRateForExistingTaxFlowRadioButton);
            actionSelectionVerticalLayoutPanel.Controls.Add(this.m_AddAnotherRateForExistingTaxExampleLabel);
            actionSelectionVerticalLayoutPanel.Controls.Add(this.m_AddNewTaxAndAgencyFlowRadioButton);
            actionSelectionVerticalLayoutPanel.Controls.Add(this.m_AddNewTaxAndAgencyExampleLabel);
            actionSelectionVerticalLayoutPanel.Name = "actionSelectionVerticalLayoutPanel";
            // 
            // m_AddProvicialTaxFlowRadioButton
            // 
            resources.ApplyResources(this.m_AddProvicialTaxFlowRadioButton, "m_AddProvicialTaxFlowRadioButton");
            this.m_AddProvicialTaxFlowRadioButton.Name = "m_AddProvicialTaxFlowRadioButton";
            this.m_AddProvicialTaxFlowRadioButton.TabStop = true;
            this.m_AddProvicialTaxFlowRadioButton.UseVisualStyleBackColor = true;
            this.m_AddProvicialTaxFlowRadioButton.CheckedChanged += new System.EventHandler(this.FlowSelectionChanged);
            // 
            // m_AddProvicialTaxExampleLabel
            // 
            resources.ApplyResources(this.m_AddProvicialTaxExampleLabel, "m_AddProvicialTaxExampleLabel");
            this.m_AddProvicialTaxExampleLabel.MaximumSize = new System.Drawing.Size(500, 0);
            this.m_AddProvicialTaxExampleLabel.Name = "m_AddProvicialTaxExampleLabel";
            // 
            // m_ChangeRateOfExistingTaxFlowRadioButton
            // 
            resources.ApplyResources(this.m_ChangeRateOfExistingTaxFlowRadioButton, "m_ChangeRateOfExistingTaxFlowRadioButton");
            this.m_ChangeRateOfExistingTaxFlowRadioButton.Name = "m_ChangeRateOfExistingTaxFlowRadioButton";
            this.m_ChangeRateOfExistingTaxFlowRadioButton.TabStop = true;
            this.m_ChangeRateOfExistingTaxFlowRadioButton.UseVisualStyleBackColor = true;
            this.m_ChangeRateOfExistingTaxFlowRadioButton.CheckedChanged += new System.EventHandler(this.FlowSelectionChanged);
            // 
            // m_ChangeRateOfExistingTaxExampleLabel
            // 
            resources.ApplyResources(this.m_ChangeRateOfExistingTaxExampleLabel, "m_ChangeRateOfExistingTaxExampleLabel");
            this.m_ChangeRateOfExistingTaxExampleLabel.MaximumSize = new System.Drawing.Size(500, 0);
            this.m_ChangeRateOfExistingTaxExampleLabel.Name = "m_ChangeRateOfExistingTaxExampleLabel";
            // 
            // m_AddAnotherRateForExistingTaxFlowRadioButton
            // 
            resources.ApplyResources(this.m_AddAnotherRateForExistingTaxFlowRadioButton, "m_AddAnotherRateForExistingTaxFlowRadioButton");
            this.m_AddAnotherRateForExistingTaxFlowRadioButton.Name = "m_AddAnotherRateForExistingTaxFlowRadioButton";
            this.m_AddAnotherRateForExistingTaxFlowRadioButton.TabStop = true;
            this.m_AddAnotherRateForExistingTaxFlowRadioButton.UseVisualStyleBackColor = true;
            this.m_AddAnotherRateForExistingTaxFlowRadioButton.CheckedChanged += new System.EventHandler(this.FlowSelectionChanged);
            // 
            // m_AddAnotherRateForExistingTaxExampleLabel
            // 
            resources.ApplyResources(this.m_AddAnotherRateForExistingTaxExampleLabel, "m_AddAnotherRateForExistingTaxExampleLabel");
            this.m_AddAnotherRateForExistingTaxExampleLabel.MaximumSize = new System.Drawing.Size(500, 0);
            this.m_AddAnotherRateForExistingTaxExampleLabel.Name = "m_AddAnotherRateForExistingTaxExampleLabel";
            // 
            // m_AddNewTaxAndAgencyFlowRadioButton
            // 
            resources.ApplyResources(this.m_AddNewTaxAndAgencyFlowRadioButton, "m_AddNewTaxAndAgencyFlowRadioButton");
            this.m_AddNewTaxAndAgencyFlowRadioButton.Name = "m_AddNewTaxAndAgencyFlowRadioButton";
            this.m_AddNewTaxAndAgencyFlowRadioButton.TabStop = true;
            this.m_AddNewTaxAndAgencyFlowRadioButton.UseVisualStyleBackColor = true;
            this.m_AddNewTaxAndAgencyFlowRadioButton.CheckedChanged += new System.EventHandler(this.FlowSelectionChanged);
            // 
            // m_AddNewTaxAndAgencyExampleLabel
            // 
            resources.ApplyResources(this.m_AddNewTaxAndAgencyExampleLabel, "m_AddNewTaxAndAgencyExampleLabel");
            this.m_AddNewTaxAndAgencyExampleLabel.MaximumSize = new System.Drawing.Size(500, 0);
            this.m_AddNewTaxAndAgencyExampleLabel.Name = "m_AddNewTaxAndAgencyExampleLabel";
            // 
            // IntroductionStep
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(verticalLayoutPanel);
            this.Name = "IntroductionStep";
            verticalLayoutPanel.ResumeLayout(false);
            verticalLayoutPanel.PerformLayout();
            actionSelectionGroupBox.ResumeLayout(false);
            actionSelectionGroupBox.PerformLayout();
            actionSelectionVerticalLayoutPanel.ResumeLayout(false);
            actionSelectionVerticalLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// These are the flow radio buttons. Each has CheckedChanged wired to FlowSelectionChanged,
        /// which tells them apart by reference.
        /// </summary>
        private Intuit.FenriVex.UI.CustomControls.RadioButton m_AddProvicialTaxFlowRadioButton;
        private Intuit.FenriVex.UI.CustomControls.RadioButton m_ChangeRateOfExistingTaxFlowRadioButton;
        private Intuit.FenriVex.UI.CustomControls.RadioButton m_AddNewTaxAndAgencyFlowRadioButton;
        private Intuit.FenriVex.UI.CustomControls.RadioButton m_AddAnotherRateForExistingTaxFlowRadioButton;
        /// <summary>
        /// These are the example labels under each button. GetContent copies their Enabled state
        /// from the paired button. MaximumSize caps their width at 500 pixels, and its height of 0
        /// leaves height unbounded.
        /// </summary>
        private Intuit.FenriVex.UI.CustomControls.Label m_AddProvicialTaxExampleLabel;
        private Intuit.FenriVex.UI.CustomControls.Label m_ChangeRateOfExistingTaxExampleLabel;
        private Intuit.FenriVex.UI.CustomControls.Label m_AddAnotherRateForExistingTaxExampleLabel;
        private Intuit.FenriVex.UI.CustomControls.Label m_AddNewTaxAndAgencyExampleLabel;
        
        #endregion
    }
}
