/*
 * Provides a wizard step where the user names a new sales tax code and either keeps the selected
 * tax code's rate alone or blends it with other visible, taxable codes checked in a grid. Steps
 * share state through the dictionary stored in the wizard's Data under NEW_TAX_CODES, keyed by
 * code name. GetContent creates that dictionary if it is missing and takes this step's own entry
 * out. Field_Validating and Step_Validating check names against the dictionary and against the
 * host application. Step_Validated adds the cloned, renamed code to it, while the "make another"
 * checkbox inserts new instances of this step after the current one or removes the instances that
 * follow it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using Intuit.FenriVex.UI.CustomControls.Wizard;
using Intuit.FenriVex.UI.CustomControls;
using Intuit.FenriVex.UTM;
using Intuit.FenriVex.UI.InterOpUtils;

namespace Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard
{
    /// <summary>
    /// Step which allows the user to create a new blended tax code by combining an existing tax code which a new one
    /// </summary>
    internal class CreateNewTaxCodeStep : StepPanel
    {
        private System.ComponentModel.IContainer components;
        private Intuit.FenriVex.UI.CustomControls.TextBox m_NewTaxCodeTextBox;
        private Intuit.FenriVex.UI.CustomControls.LinkLabel m_NewTaxCodeHelpLinkLabel;
        private Intuit.FenriVex.UI.CustomControls.RadioButton m_ThisTaxRatePlusOthersRadioButton;
        private Intuit.FenriVex.UI.CustomControls.RadioButton m_ThisTaxRateAloneRadioButton;
        private Intuit.FenriVex.UI.CustomControls.DataGridView m_TaxCodesTable;
        private Intuit.FenriVex.UI.CustomControls.CheckBox m_ApplyThisTaxOnTotalCheckBox;
        private Intuit.FenriVex.UI.CustomControls.CheckBox m_MakeAnotherTaxCodeCheckBox;
        private System.Windows.Forms.BindingSource m_SalesTaxCodeBindingSource;
        private System.Windows.Forms.DataGridViewCheckBoxColumn m_SelectColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_SalesTaxCodeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_DescriptionColumn;
        private Intuit.FenriVex.UI.CustomControls.GroupBox m_TaxCodeTypeGroupBox;
        private Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel m_AddAnotherTaxCodePanel;

         /// <summary>
        /// Default constructor
        /// </summary>
        public CreateNewTaxCodeStep()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checking the box adds one new naming step. Clearing it removes every consecutive
        /// CreateNewTaxCodeStep after the current step, together with their dictionary entries, and
        /// asks the user to confirm first if any of those steps holds valid data.
        /// </summary>
        private void MakeAnotherTaxCodeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
          // Does nothing while the step is not attached to a wizard.
          if (Wizard != null)
          {
            if (this.m_MakeAnotherTaxCodeCheckBox.Checked)
            {
              // Each check inserts a fresh, empty instance directly after the current step, so the
              // chain grows one step at a time.
              this.Wizard.InsertStepAfter(this.Wizard.CurrentStep, new CreateNewTaxCodeStep());
            }
            else
            {
              TaxCodeSetupWizard taxCodeWizard = this.Wizard as TaxCodeSetupWizard;

              //determine if there are tax codes with data beyond this one.
              bool hasData = false;
              bool shouldDelete = false;
              // Walks only the unbroken run of CreateNewTaxCodeStep instances that follow; the
              // walk stops at the first step of another type.
              CreateNewTaxCodeStep step = this.Wizard.NextStep as CreateNewTaxCodeStep;
              while (step != null)
              {
                string response = null;
                Control unused = null;
                // A step counts as holding data when it would pass its own validation. That call
                // trims the step's text box and may show its own duplicate warning.
                if (step.Step_Validating(out response, out unused))
                {
                  hasData = true;
                  break;
                }

                step = step.NextStep as CreateNewTaxCodeStep;
              }
              if (hasData)
              {
                string caption = Properties.Resources.WORD_WARNING;
                string message = Properties.Resources.WARN_MSG_DELETING_TAX_CODE_DATA;
                DialogResult result = taxCodeWizard.HostApplication.DisplayMsg(message, caption,
                                                                               MessageBoxButtons.OKCancel,
                                                                               MessageBoxIcon.Warning);
                if (result == DialogResult.OK)
                {
                  shouldDelete = true;
                }
                else
                {
                  // The handler is detached while the box is set back to checked; otherwise the
                  // change would re-enter this method and insert another step.
                  this.m_MakeAnotherTaxCodeCheckBox.CheckedChanged -=
                    new EventHandler(this.MakeAnotherTaxCodeCheckBox_CheckedChanged);
                  this.m_MakeAnotherTaxCodeCheckBox.Checked = true;
                  this.m_MakeAnotherTaxCodeCheckBox.CheckedChanged +=
                    new EventHandler(this.MakeAnotherTaxCodeCheckBox_CheckedChanged);
                }
              }
              else
              {
                shouldDelete = true;
              }

              if (shouldDelete)
              {
                Dictionary<string, SalesTaxCode> newTaxCodes =
                  taxCodeWizard.Data[TaxCodeSetupWizard.DataIds.NEW_TAX_CODES] as
                  Dictionary<string, SalesTaxCode>;

                // Each following step's dictionary entry is removed before the step is removed,
                // because the key is read from that step's text box. Removing a name that is not
                // in the dictionary has no effect.
                while (this.Wizard.NextStep is CreateNewTaxCodeStep)
                {
                  newTaxCodes.Remove((this.Wizard.NextStep as CreateNewTaxCodeStep).m_NewTaxCodeTextBox.Text);

                  this.Wizard.RemoveStep(this.Wizard.NextStep);
                }
              }
            }
          }
        }

        private void NewTaxCodeTextBox_TextChanged(object sender, EventArgs e)
        {
          // Any non-empty text enables the box, including text made only of spaces; trimming
          // happens only in Field_Validating.
          this.m_MakeAnotherTaxCodeCheckBox.Enabled = this.m_NewTaxCodeTextBox.Text != "";
        }

        private void NewTaxCodeTextBox_Leave(object sender, EventArgs e)
        {
          // Lets the wizard refresh the displayed StepName once the user has finished editing the
          // name.
          this.OnStepNameChanged(sender, EventArgs.Empty);
        }

        private void ThisTaxRatePlusOthersRadioButton_CheckedChanged(object sender, EventArgs e)
        {
          // The grid of other codes can be edited only in blended mode.
          this.m_TaxCodesTable.Enabled = this.m_ThisTaxRatePlusOthersRadioButton.Checked;
        }

        private void NewTaxCodeHelpLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
          TaxCodeSetupWizard taxCodeWizard = this.Wizard as TaxCodeSetupWizard;
          taxCodeWizard.HostApplication.ShowHelp(this.m_NewTaxCodeHelpLinkLabel.LinkCommand);
        }

        /// <summary>
        /// displays the steps name
        /// </summary>
        public override string StepName
        {
          get
          {
            // With an empty name the base step name is shown; otherwise the resource format is
            // filled with the typed code name.
            if (string.IsNullOrEmpty(this.m_NewTaxCodeTextBox.Text))
            {
              return base.StepName;
            }
            else
            {
              return string.Format(Properties.Resources.CREATE_NEW_TAXCODE_STEP_NEW_STEPNAME_STRING_FORMAT, this.m_NewTaxCodeTextBox.Text);
            }
          }
          set
          {
            base.StepName = value;
          }
        }

        /// <summary>
        /// Get step's content.
        /// </summary>
        /// <returns></returns>
        protected override bool GetContent()
        {
          // Refreshes the page each time the step is shown. It syncs the tax-on-tax box, makes
          // sure the shared dictionary exists, rebuilds the grid while keeping earlier checks, and
          // returns false only when an exception is logged.
          bool bRetVal = false;

          try
          {
            TaxCodeSetupWizard taxCodeWizard = this.Wizard as TaxCodeSetupWizard;

            // Step_Validated writes this value back to the agency.
            this.m_ApplyThisTaxOnTotalCheckBox.Checked = taxCodeWizard.SelectedAgency.IsTaxOnTax;

            // Patch for 157867: Disallow adding tax codes to existing taxes within Add New Tax Code wizard.
            if (taxCodeWizard.ActiveFlow == TaxCodeSetupWizard.WizardFlows.AddAnotherRateForExistingTaxFlow)
            {
              // In this flow the standalone choice is forced, and both the blend choice and the
              // "make another" panel are hidden and disabled.
              this.m_ThisTaxRateAloneRadioButton.Checked = true;
              this.m_TaxCodeTypeGroupBox.Visible = false;
              this.m_TaxCodeTypeGroupBox.Enabled = false;

              this.m_AddAnotherTaxCodePanel.Visible = false;
              this.m_AddAnotherTaxCodePanel.Enabled = false;
            }

            Dictionary<string, SalesTaxCode> newTaxCodes = null;
            if (taxCodeWizard.Data.ContainsKey(TaxCodeSetupWizard.DataIds.NEW_TAX_CODES))
            {
              newTaxCodes =
                taxCodeWizard.Data[TaxCodeSetupWizard.DataIds.NEW_TAX_CODES] as Dictionary<string, SalesTaxCode>;
            }
            else
            {
              // The first step shown creates the shared dictionary, so every later lookup in this
              // class can index Data directly.
              newTaxCodes = new Dictionary<string, SalesTaxCode>();
              taxCodeWizard.Data[TaxCodeSetupWizard.DataIds.NEW_TAX_CODES] = newTaxCodes;
            }

            // Takes out this step's own earlier entry. When the user comes back to the step, its
            // name then does not look "already being created" in Field_Validating. Step_Validated
            // adds the entry again.
            newTaxCodes.Remove(this.m_NewTaxCodeTextBox.Text);

            bool bEnableTables = this.m_ThisTaxRatePlusOthersRadioButton.Checked;
            // The grid is enabled while its rows are read and rewritten and is set back to the
            // radio button's state at the end.
            this.m_TaxCodesTable.Enabled = true;

            // Checked rows are remembered by code name, because the binding source is cleared and
            // refilled below.
            StringCollection oldSelection = new StringCollection();
            //store the current checkbox values before clearing the gridview
            if (m_SalesTaxCodeBindingSource.Count > 0)
            {
              for (int index = 0; index < m_TaxCodesTable.Rows.Count; index++)
              {
                DataGridViewCheckBoxCell cell = m_TaxCodesTable.Rows[index].Cells[m_SelectColumn.Name]
                                                          as DataGridViewCheckBoxCell;
                if (Operations.Manager.VERIFY(null != cell)
                    && (cell.Value == cell.TrueValue))
                {
                  // Row index and binding-source index are treated as the same position. Rows
                  // cannot be added by the user, so the grid has no extra new-row entry.
                  oldSelection.Add((m_SalesTaxCodeBindingSource[index] as SalesTaxCode).CodeName);
                }
              }
            }

            //fill the gridview with values from the configuration
            m_SalesTaxCodeBindingSource.Clear();

            // Only codes that are neither hidden nor non-taxable are offered for blending.
            foreach (KeyValuePair<string, SalesTaxCode> salesTaxCode in taxCodeWizard.SalesTaxInfo.SalesTaxCodes)
            {
              if (!salesTaxCode.Value.IsHidden && salesTaxCode.Value.IsTaxable)
              {
                m_SalesTaxCodeBindingSource.Add(salesTaxCode.Value);

                //restore the old checkbox state
                if (oldSelection.Contains(salesTaxCode.Value.CodeName))
                {
                  // Writes the column's TrueValue string. The name is then taken out of the saved
                  // list so that each saved check is restored once.
                  m_TaxCodesTable.Rows[m_SalesTaxCodeBindingSource.IndexOf(salesTaxCode.Value)].Cells[m_SelectColumn.Name].Value = "true";
                  oldSelection.Remove(salesTaxCode.Value.CodeName);
                }
              }
            }
           
            this.m_TaxCodesTable.Enabled = bEnableTables;

            bRetVal = true;
          }
          catch (Exception ex)
          {
            // Any failure is logged and leaves the return value false.
            Operations.Manager.SEVERE_ERROR_MSG("Exception: {0}", ex.ToString());
          }

          return bRetVal;
        }

        /// <summary>
        /// Validates the field.
        /// </summary>
        /// <param name="controlToValidate">The control to validate.</param>
        /// <param name="response">The response.</param>
        /// <returns></returns>
        protected override bool Field_Validating(Control controlToValidate, out string response)
        {
          // Only the new-code text box is handled. It passes when the trimmed name is non-empty,
          // is accepted by the host, is not already claimed in the shared dictionary and, in
          // blended mode, both derived tax item names are also accepted.
          TaxCodeSetupWizard taxCodeWizard = this.Wizard as TaxCodeSetupWizard;
          bool bRetVal = false;

          response = null;

          if (controlToValidate == this.m_NewTaxCodeTextBox)
          {
            // The box is trimmed in place, so later steps and the stored code use the trimmed
            // name.
            this.m_NewTaxCodeTextBox.Text = this.m_NewTaxCodeTextBox.Text.Trim();
            if (!string.IsNullOrEmpty(this.m_NewTaxCodeTextBox.Text))
            {
              // Sends a single element with a Name attribute to the host's Validate call, always
              // with id 0. On failure the host's result is parsed into the message returned in
              // response.
              XmlDocument xOut = new XmlDocument();

              XmlElement xSalesTaxCodeToValidate = xOut.CreateElement("TaxCodeToValidate");
              xSalesTaxCodeToValidate.SetAttribute("Name", this.m_NewTaxCodeTextBox.Text);

              xOut.AppendChild(xSalesTaxCodeToValidate);

              string strResult = xOut.OuterXml;
              string result = null;
              if (taxCodeWizard.HostApplication.Validate(0, strResult, out result))
              {
                Dictionary<string, SalesTaxCode> newTaxCodes =
                  taxCodeWizard.Data[TaxCodeSetupWizard.DataIds.NEW_TAX_CODES] as Dictionary<string, SalesTaxCode>;

                // The name is already used by another step in this wizard run, for example "A"
                // entered on two steps.
                if (!newTaxCodes.ContainsKey(this.m_NewTaxCodeTextBox.Text))
                {
                  if (this.m_ThisTaxRatePlusOthersRadioButton.Checked)
                  {
                    xOut = new XmlDocument();

                    // A blended code needs two new tax items, one for sales and one for purchases,
                    // whose names are derived from the code name. Each is validated in turn, and
                    // the first rejection stops the check.
                    string taxItemName = TaxItem.TaxItemNameFromTaxName(this.m_NewTaxCodeTextBox.Text, SalesTaxReturnLine.SalesTaxLineType.TaxOnSales);

                    XmlElement xTaxItemToValidate = xOut.CreateElement("TaxItemToValidate");
                    xTaxItemToValidate.SetAttribute("Name", taxItemName);

                    xOut.AppendChild(xTaxItemToValidate);

                    result = null;
                    if (taxCodeWizard.HostApplication.Validate(0, xOut.OuterXml, out result))
                    {
                      xOut = new XmlDocument();

                      taxItemName = TaxItem.TaxItemNameFromTaxName(this.m_NewTaxCodeTextBox.Text, SalesTaxReturnLine.SalesTaxLineType.TaxOnPurchases);

                      xTaxItemToValidate = xOut.CreateElement("TaxItemToValidate");
                      xTaxItemToValidate.SetAttribute("Name", taxItemName);

                      xOut.AppendChild(xTaxItemToValidate);

                      result = null;
                      if (taxCodeWizard.HostApplication.Validate(0, xOut.OuterXml, out result))
                      {
                        bRetVal = true;
                      }
                      else
                      {
                        TaxCodeSetupWizard.TryParseErrorXML(result, out response);
                      }
                    }
                    else
                    {
                      TaxCodeSetupWizard.TryParseErrorXML(result, out response);
                    }
                  }
                  else
                  {
                    // A standalone code only needs its own name checked.
                    bRetVal = true;
                  }
                }
                else
                {
                  response = Properties.Resources.ERR_MSG_CODE_ALREADY_BEING_CREATED;
                }
              }
              else
              {
                TaxCodeSetupWizard.TryParseErrorXML(result, out response);
              }
            }
            else
            {
              response = Properties.Resources.ERR_MSG_CODE_FIELD_BLANK;
            }
          }
          else
          {
            // Any other control is logged and reported invalid, with response left null.
            Operations.Manager.SEVERE_ERROR_MSG("{0} is not a valid control", controlToValidate);
          }

          return bRetVal;
        }

        /// <summary>
        /// Validates the step.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="invalidControl">The invalid control.</param>
        /// <returns></returns>
        public override bool Step_Validating(out string response, out Control invalidControl)
        {
          // Checks run in order: the name, then that a radio button is chosen, then either the
          // blend selection or the standalone duplicate check. Only the first failure sets
          // response and invalidControl.
          bool bRetVal = false;
          invalidControl = null;

          // When the name fails, response already holds the field's message and focus goes back to
          // the text box.
          if (Field_Validating(this.m_NewTaxCodeTextBox, out response))
          {
            if (this.m_ThisTaxRateAloneRadioButton.Checked || this.m_ThisTaxRatePlusOthersRadioButton.Checked)
            {
              bRetVal = true;
            }
            else
            {
              response = Properties.Resources.ERR_MSG_NO_SELECTION;
            }
          }
          else
          {
            invalidControl = this.m_NewTaxCodeTextBox;
          }

          // A blend with nothing checked would give the same code as the standalone one, so at
          // least one row must be checked.
          if (bRetVal && this.m_ThisTaxRatePlusOthersRadioButton.Checked)
          {
            //at least one checkbox has to be checked, otherwise we'll be creating a duplicate
            bool allUnCheckedValue = true;
            for (int index = 0; index < m_TaxCodesTable.Rows.Count; index++)
            {
              DataGridViewCheckBoxCell cell = m_TaxCodesTable.Rows[index].Cells[m_SelectColumn.Name]
                                                        as DataGridViewCheckBoxCell;
              if (Operations.Manager.VERIFY(null != cell)
                  && (cell.Value == cell.TrueValue))
              {
                allUnCheckedValue = false;
              }
            }

            if (allUnCheckedValue) //no rows where checked
            {
              bRetVal = false;
              response = Properties.Resources.ERR_MSG_NO_OTHER_TAXCODE_SELECTED;
              invalidControl = this.m_TaxCodesTable;
            }
          }

          // A standalone code counts as a duplicate when a code already in the dictionary has the
          // same sales and purchase items as the selected tax code. The user may go on by
          // answering Yes, and only No fails the step.
          if (bRetVal && this.m_ThisTaxRateAloneRadioButton.Checked) //not blended with other tax code, check for duplicates
          {
            bool duplicate = false;

            TaxCodeSetupWizard taxCodeWizard = this.Wizard as TaxCodeSetupWizard;
            Operations.Manager.DBG_ASSERT(null != taxCodeWizard.SelectedTaxCode);

            Dictionary<string, SalesTaxCode> newTaxCodes =
                  taxCodeWizard.Data[TaxCodeSetupWizard.DataIds.NEW_TAX_CODES] as Dictionary<string, SalesTaxCode>;
            foreach (KeyValuePair<string, SalesTaxCode> newTax in newTaxCodes)
            {
              if (newTax.Value.SalesTaxItem == taxCodeWizard.SelectedTaxCode.SalesTaxItem
                  && newTax.Value.PurchaseTaxItem == taxCodeWizard.SelectedTaxCode.PurchaseTaxItem)
              {
                duplicate = true;
                break;
              }
            }

            if (duplicate)
            {
                string caption = Properties.Resources.WORD_WARNING;
              string message = Properties.Resources.WARN_MSG_CREATING_ANOTHER_STANDALONE_TAX;
              System.Windows.Forms.DialogResult result = taxCodeWizard.HostApplication.DisplayMsg(message, caption,
                                                              MessageBoxButtons.YesNo,
                                                              MessageBoxIcon.Warning);
              if (result == System.Windows.Forms.DialogResult.No)
              {
                bRetVal = false;
                invalidControl = this.m_ThisTaxRateAloneRadioButton;
              }
            }
          }
          return bRetVal;
        }

        /// <summary>
        /// Called once the step has been validated; stores the new tax code in the wizard data.
        /// </summary>
        public override void Step_Validated()
        {
          // Builds this step's code from a clone of the selected tax code, renamed to the typed
          // name, and records it in the shared dictionary.
          TaxCodeSetupWizard taxCodeWizard = this.Wizard as TaxCodeSetupWizard;

          Operations.Manager.DBG_ASSERT(taxCodeWizard.Data.ContainsKey(TaxCodeSetupWizard.DataIds.NEW_TAX_CODES));

          Operations.Manager.DBG_ASSERT(null != taxCodeWizard.SelectedTaxCode);

          Dictionary<string, SalesTaxCode> newTaxCodes =
            taxCodeWizard.Data[TaxCodeSetupWizard.DataIds.NEW_TAX_CODES] as Dictionary<string, SalesTaxCode>;

          // Cloning keeps the wizard's selected code unchanged while this step's copy is renamed
          // and changed.
          SalesTaxCode code = taxCodeWizard.SelectedTaxCode.Clone();
          code.CodeName = this.m_NewTaxCodeTextBox.Text;
          // The flag is stored on the shared agency, so the last step validated decides its value.
          taxCodeWizard.SelectedAgency.IsTaxOnTax = this.m_ApplyThisTaxOnTotalCheckBox.Checked;

          if (this.m_ThisTaxRatePlusOthersRadioButton.Checked)
          {
            // The items are turned into groups so that each checked code can be added to both the
            // sales and the purchases group. They are consolidated once all rows are processed.
            code.ConvertTaxItemsToTaxGroups();

            for (int index = 0; index < m_TaxCodesTable.Rows.Count; index++)
            {
              DataGridViewCheckBoxCell cell = m_TaxCodesTable.Rows[index].Cells[m_SelectColumn.Name]
                                                        as DataGridViewCheckBoxCell;
              if (Operations.Manager.VERIFY(null != cell)
                  && (cell.Value == cell.TrueValue))
              {
                string otherCodeName
                  = m_TaxCodesTable.Rows[index].Cells[m_SalesTaxCodeColumn.Name].Value.ToString();
                Operations.Manager.DBG_ASSERT(!string.IsNullOrEmpty(otherCodeName));

                // Looks the code up by the name shown in the grid's code-name column.
                SalesTaxCode otherTaxCode
                  = taxCodeWizard.SalesTaxInfo.SalesTaxCodes[otherCodeName];

                if (Operations.Manager.VERIFY(null != otherTaxCode))
                {
                  // The description grows once per checked row. With description "A" and rows "B"
                  // then "C" checked, the format is applied to A and B, and that result is then
                  // combined with C.
                  code.Description = string.Format(Properties.Resources.SALES_TAX_CODE_CONCAT_SHORT_DISPLAY_FORMAT,
                                                   code.Description,
                                                   otherTaxCode.CodeName);

                  TaxGroup salesGroup = code.SalesTaxItem as TaxGroup;
                  if (Operations.Manager.VERIFY(null != salesGroup))
                  {
                    salesGroup.AddTaxCode(otherTaxCode, SalesTaxReturnLine.SalesTaxLineType.TaxOnSales);
                  }

                  TaxGroup purchasesGroup = code.PurchaseTaxItem as TaxGroup;
                  if (Operations.Manager.VERIFY(null != purchasesGroup))
                  {
                    purchasesGroup.AddTaxCode(otherTaxCode, SalesTaxReturnLine.SalesTaxLineType.TaxOnPurchases);
                  }
                }
              }
            }

            code.ConsolidateTaxItemsFromTaxGroups();
          }

          // If the name is already present, the existing entry is kept and this code is discarded.
          if (!newTaxCodes.ContainsKey(code.CodeName))
          {
            newTaxCodes.Add(code.CodeName, code);
          }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
          // Frees the component container that owns the binding source before the base class
          // disposes the controls.
          if (disposing && (components != null))
          {
            components.Dispose();
          }
          base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls from resources and wires five handlers: text changed,
        /// text box leave, blend radio changed, "make another" changed and help link clicked. It
        /// also sets the select column's TrueValue and FalseValue strings, which the selection
        /// checks elsewhere compare against.
        /// </summary>
        private void InitializeComponent()
        {
          this.components = new System.ComponentModel.Container();
          Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel verticalLayoutPanel;
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateNewTaxCodeStep));
          Intuit.FenriVex.UI.CustomControls.Label titleLabel;
          Intuit.FenriVex.UI.CustomControls.Label enterTaxCodeLabel;
          Intuit.FenriVex.UI.CustomControls.Panel newTaxCodePanel;
          Intuit.FenriVex.UI.CustomControls.Label newTaxCodeLabel;
          System.Windows.Forms.DataGridViewCellStyle alternatingRowsCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
          System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
          this.m_NewTaxCodeTextBox = new Intuit.FenriVex.UI.CustomControls.TextBox();
          this.m_TaxCodeTypeGroupBox = new Intuit.FenriVex.UI.CustomControls.GroupBox();
          this.m_TaxCodesTable = new Intuit.FenriVex.UI.CustomControls.DataGridView();
          this.m_SelectColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
          this.m_SalesTaxCodeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
          this.m_DescriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
          this.m_SalesTaxCodeBindingSource = new System.Windows.Forms.BindingSource(this.components);
          this.m_ThisTaxRatePlusOthersRadioButton = new Intuit.FenriVex.UI.CustomControls.RadioButton();
          this.m_ThisTaxRateAloneRadioButton = new Intuit.FenriVex.UI.CustomControls.RadioButton();
          this.m_ApplyThisTaxOnTotalCheckBox = new Intuit.FenriVex.UI.CustomControls.CheckBox();
          this.m_AddAnotherTaxCodePanel = new Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel();
          this.m_MakeAnotherTaxCodeCheckBox = new Intuit.FenriVex.UI.CustomControls.CheckBox();
          this.m_NewTaxCodeHelpLinkLabel = new Intuit.FenriVex.UI.CustomControls.LinkLabel();
          verticalLayoutPanel = new Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel();
          titleLabel = new Intuit.FenriVex.UI.CustomControls.Label();
          enterTaxCodeLabel = new Intuit.FenriVex.UI.CustomControls.Label();
          newTaxCodePanel = new Intuit.FenriVex.UI.CustomControls.Panel();
          newTaxCodeLabel = new Intuit.FenriVex.UI.CustomControls.Label();
          verticalLayoutPanel.SuspendLayout();
          newTaxCodePanel.SuspendLayout();
          this.m_TaxCodeTypeGroupBox.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(this.m_TaxCodesTable)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.m_SalesTaxCodeBindingSource)).BeginInit();
          this.m_AddAnotherTaxCodePanel.SuspendLayout();
          this.SuspendLayout();
          // 
          // VerticalLayoutPanel
          // 
          verticalLayoutPanel.AccessibleDescription = null;
          verticalLayoutPanel.AccessibleName = null;
          resources.ApplyResources(verticalLayoutPanel, "VerticalLayoutPanel");
          verticalLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
          verticalLayoutPanel.BackgroundImage = null;
          verticalLayoutPanel.Controls.Add(titleLabel);
          verticalLayoutPanel.Controls.Add(enterTaxCodeLabel);
          verticalLayoutPanel.Controls.Add(newTaxCodePanel);
          verticalLayoutPanel.Controls.Add(this.m_TaxCodeTypeGroupBox);
          verticalLayoutPanel.Controls.Add(this.m_ApplyThisTaxOnTotalCheckBox);
          verticalLayoutPanel.Controls.Add(this.m_AddAnotherTaxCodePanel);
          verticalLayoutPanel.Name = "VerticalLayoutPanel";
          // 
          // TitleLabel
          // 
          titleLabel.AccessibleDescription = null;
          titleLabel.AccessibleName = null;
          resources.ApplyResources(titleLabel, "TitleLabel");
          titleLabel.Name = "TitleLabel";
          // 
          // EnterTaxCodeLabel
          // 
          enterTaxCodeLabel.AccessibleDescription = null;
          enterTaxCodeLabel.AccessibleName = null;
          resources.ApplyResources(enterTaxCodeLabel, "EnterTaxCodeLabel");
          enterTaxCodeLabel.Name = "EnterTaxCodeLabel";
          // 
          // NewTaxCodePanel
          // 
          newTaxCodePanel.AccessibleDescription = null;
          newTaxCodePanel.AccessibleName = null;
          resources.ApplyResources(newTaxCodePanel, "NewTaxCodePanel");
          newTaxCodePanel.BackgroundImage = null;
          newTaxCodePanel.Controls.Add(this.m_NewTaxCodeTextBox);
          newTaxCodePanel.Controls.Add(newTaxCodeLabel);
          newTaxCodePanel.Name = "NewTaxCodePanel";
          // 
          // m_NewTaxCodeTextBox
          // 
          this.m_NewTaxCodeTextBox.AccessibleDescription = null;
          this.m_NewTaxCodeTextBox.AccessibleName = null;
          resources.ApplyResources(this.m_NewTaxCodeTextBox, "m_NewTaxCodeTextBox");
          this.m_NewTaxCodeTextBox.BackgroundImage = null;
          this.m_NewTaxCodeTextBox.Name = "m_NewTaxCodeTextBox";
          this.m_NewTaxCodeTextBox.TextChanged += new System.EventHandler(this.NewTaxCodeTextBox_TextChanged);
          this.m_NewTaxCodeTextBox.Leave += new System.EventHandler(this.NewTaxCodeTextBox_Leave);
          // 
          // NewTaxCodeLabel
          // 
          newTaxCodeLabel.AccessibleDescription = null;
          newTaxCodeLabel.AccessibleName = null;
          resources.ApplyResources(newTaxCodeLabel, "NewTaxCodeLabel");
          newTaxCodeLabel.Name = "NewTaxCodeLabel";
          // 
          // m_TaxCodeTypeGroupBox
          // 
          this.m_TaxCodeTypeGroupBox.AccessibleDescription = null;
          this.m_TaxCodeTypeGroupBox.AccessibleName = null;
          resources.ApplyResources(this.m_TaxCodeTypeGroupBox, "m_TaxCodeTypeGroupBox");
          this.m_TaxCodeTypeGroupBox.BackgroundImage = null;
          this.m_TaxCodeTypeGroupBox.Controls.Add(this.m_TaxCodesTable);
          this.m_TaxCodeTypeGroupBox.Controls.Add(this.m_ThisTaxRatePlusOthersRadioButton);
          this.m_TaxCodeTypeGroupBox.Controls.Add(this.m_ThisTaxRateAloneRadioButton);
          this.m_TaxCodeTypeGroupBox.Name = "m_TaxCodeTypeGroupBox";
          this.m_TaxCodeTypeGroupBox.TabStop = false;
          // 
          // m_TaxCodesTable
          // 
          this.m_TaxCodesTable.AccessibleDescription = null;
          this.m_TaxCodesTable.AccessibleName = null;
          this.m_TaxCodesTable.AllowUserToAddRows = false;
          this.m_TaxCodesTable.AllowUserToDeleteRows = false;
          this.m_TaxCodesTable.AllowUserToResizeColumns = false;
          this.m_TaxCodesTable.AllowUserToResizeRows = false;
          alternatingRowsCellStyle.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
          this.m_TaxCodesTable.AlternatingRowsDefaultCellStyle = alternatingRowsCellStyle;
          resources.ApplyResources(this.m_TaxCodesTable, "m_TaxCodesTable");
          this.m_TaxCodesTable.AutoGenerateColumns = false;
          this.m_TaxCodesTable.BackgroundColor = System.Drawing.SystemColors.Window;
          this.m_TaxCodesTable.BackgroundImage = null;
          this.m_TaxCodesTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
          this.m_TaxCodesTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_SelectColumn,
            this.m_SalesTaxCodeColumn,
            this.m_DescriptionColumn});
          this.m_TaxCodesTable.DataSource = this.m_SalesTaxCodeBindingSource;
          defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
          defaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
          defaultCellStyle.Font = new System.Drawing.Font("Tahoma", 8.25F);
          defaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
          defaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Window;
          defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
          defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
          this.m_TaxCodesTable.DefaultCellStyle = defaultCellStyle;
          this.m_TaxCodesTable.Name = "m_TaxCodesTable";
          this.m_TaxCodesTable.RowHeadersVisible = false;
          this.m_TaxCodesTable.RowTemplate.Height = 18;
          this.m_TaxCodesTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
          // 
          // m_SelectColumn
          // 
          this.m_SelectColumn.FalseValue = "false";
          resources.ApplyResources(this.m_SelectColumn, "m_SelectColumn");
          this.m_SelectColumn.IndeterminateValue = "unknown";
          this.m_SelectColumn.Name = "m_SelectColumn";
          this.m_SelectColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
          this.m_SelectColumn.TrueValue = "true";
          // 
          // m_SalesTaxCodeColumn
          // 
          this.m_SalesTaxCodeColumn.DataPropertyName = "CodeName";
          resources.ApplyResources(this.m_SalesTaxCodeColumn, "m_SalesTaxCodeColumn");
          this.m_SalesTaxCodeColumn.Name = "m_SalesTaxCodeColumn";
          this.m_SalesTaxCodeColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
          // 
          // m_DescriptionColumn
          // 
          this.m_DescriptionColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
          this.m_DescriptionColumn.DataPropertyName = "Description";
          resources.ApplyResources(this.m_DescriptionColumn, "m_DescriptionColumn");
          this.m_DescriptionColumn.Name = "m_DescriptionColumn";
          this.m_DescriptionColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
          // 
          // m_SalesTaxCodeBindingSource
          // 
          this.m_SalesTaxCodeBindingSource.DataSource = typeof(SalesTaxCode);
          // 
          // m_ThisTaxRatePlusOthersRadioButton
          // 
          this.m_ThisTaxRatePlusOthersRadioButton.AccessibleDescription = null;
          this.m_ThisTaxRatePlusOthersRadioButton.AccessibleName = null;
          resources.ApplyResources(this.m_ThisTaxRatePlusOthersRadioButton, "m_ThisTaxRatePlusOthersRadioButton");
          this.m_ThisTaxRatePlusOthersRadioButton.BackgroundImage = null;
          this.m_ThisTaxRatePlusOthersRadioButton.Name = "m_ThisTaxRatePlusOthersRadioButton";
          this.m_ThisTaxRatePlusOthersRadioButton.TabStop = true;
          this.m_ThisTaxRatePlusOthersRadioButton.UseVisualStyleBackColor = true;
          this.m_ThisTaxRatePlusOthersRadioButton.CheckedChanged += new System.EventHandler(this.ThisTaxRatePlusOthersRadioButton_CheckedChanged);
          // 
          // m_ThisTaxRateAloneRadioButton
          // 
          this.m_ThisTaxRateAloneRadioButton.AccessibleDescription = null;
          this.m_ThisTaxRateAloneRadioButton.AccessibleName = null;
          resources.ApplyResources(this.m_ThisTaxRateAloneRadioButton, "m_ThisTaxRateAloneRadioButton");
          this.m_ThisTaxRateAloneRadioButton.BackgroundImage = null;
          this.m_ThisTaxRateAloneRadioButton.Name = "m_ThisTaxRateAloneRadioButton";
          this.m_ThisTaxRateAloneRadioButton.TabStop = true;
          this.m_ThisTaxRateAloneRadioButton.UseVisualStyleBackColor = true;
          // 
          // m_ApplyThisTaxOnTotalCheckBox
          // 
          this.m_ApplyThisTaxOnTotalCheckBox.AccessibleDescription = null;
          this.m_ApplyThisTaxOnTotalCheckBox.AccessibleName = null;
          resources.ApplyResources(this.m_ApplyThisTaxOnTotalCheckBox, "m_ApplyThisTaxOnTotalCheckBox");
          this.m_ApplyThisTaxOnTotalCheckBox.BackgroundImage = null;
          this.m_ApplyThisTaxOnTotalCheckBox.Font = null;
          this.m_ApplyThisTaxOnTotalCheckBox.Name = "m_ApplyThisTaxOnTotalCheckBox";
          this.m_ApplyThisTaxOnTotalCheckBox.UseVisualStyleBackColor = true;
          // 
          // m_AddAnotherTaxCodePanel
          // 
          this.m_AddAnotherTaxCodePanel.AccessibleDescription = null;
          this.m_AddAnotherTaxCodePanel.AccessibleName = null;
          resources.ApplyResources(this.m_AddAnotherTaxCodePanel, "m_AddAnotherTaxCodePanel");
          this.m_AddAnotherTaxCodePanel.BackgroundImage = null;
          this.m_AddAnotherTaxCodePanel.Controls.Add(this.m_MakeAnotherTaxCodeCheckBox);
          this.m_AddAnotherTaxCodePanel.Controls.Add(this.m_NewTaxCodeHelpLinkLabel);
          this.m_AddAnotherTaxCodePanel.Name = "m_AddAnotherTaxCodePanel";
          // 
          // m_MakeAnotherTaxCodeCheckBox
          // 
          this.m_MakeAnotherTaxCodeCheckBox.AccessibleDescription = null;
          this.m_MakeAnotherTaxCodeCheckBox.AccessibleName = null;
          resources.ApplyResources(this.m_MakeAnotherTaxCodeCheckBox, "m_MakeAnotherTaxCodeCheckBox");
          this.m_MakeAnotherTaxCodeCheckBox.BackgroundImage = null;
          this.m_MakeAnotherTaxCodeCheckBox.Font = null;
          this.m_MakeAnotherTaxCodeCheckBox.Name = "m_MakeAnotherTaxCodeCheckBox";
          this.m_MakeAnotherTaxCodeCheckBox.UseVisualStyleBackColor = true;
          this.m_MakeAnotherTaxCodeCheckBox.CheckedChanged += new System.EventHandler(this.MakeAnotherTaxCodeCheckBox_CheckedChanged);
          // 
          // m_NewTaxCodeHelpLinkLabel
          // 
          this.m_NewTaxCodeHelpLinkLabel.AccessibleDescription = null;
          this.m_NewTaxCodeHelpLinkLabel.AccessibleName = null;
          resources.ApplyResources(this.m_NewTaxCodeHelpLinkLabel, "m_NewTaxCodeHelpLinkLabel");
          this.m_NewTaxCodeHelpLinkLabel.Name = "m_NewTaxCodeHelpLinkLabel";
          this.m_NewTaxCodeHelpLinkLabel.TabStop = true;
          this.m_NewTaxCodeHelpLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.NewTaxCodeHelpLinkLabel_LinkClicked);
          // 
          // CreateNewTaxCodeStep
          // 
          this.AccessibleDescription = null;
          this.AccessibleName = null;
          resources.ApplyResources(this, "$this");
          this.BackgroundImage = null;
          this.Controls.Add(verticalLayoutPanel);
          this.Name = "CreateNewTaxCodeStep";
          verticalLayoutPanel.ResumeLayout(false);
          verticalLayoutPanel.PerformLayout();
          newTaxCodePanel.ResumeLayout(false);
          newTaxCodePanel.PerformLayout();
          this.m_TaxCodeTypeGroupBox.ResumeLayout(false);
          this.m_TaxCodeTypeGroupBox.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(this.m_TaxCodesTable)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.m_SalesTaxCodeBindingSource)).EndInit();
          this.m_AddAnotherTaxCodePanel.ResumeLayout(false);
          this.m_AddAnotherTaxCodePanel.PerformLayout();
          this.ResumeLayout(false);
          this.PerformLayout();
        }
    }
}
