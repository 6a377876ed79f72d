/*
 * Builds one table row for each entry in the wizard's TAX_ITEM_RATE_CHANGES data. Each row holds
 * the item name, its current rate as a label, and a text box with the modified rate. Each box is
 * mapped to its RateChangeWrapper and added to FieldsToValidate, and Field_Validating checks one
 * box's text. Step_Validating then needs at least one parsed rate to differ from its item's
 * original rate. Step_Validated writes every parsed rate into ModifiedItemRate. The wrappers are
 * the same objects held in the wizard data, so those edits show through it. The rows are rebuilt
 * on each GetContent, and the three collections are cleared together before the refill.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Intuit.FenriVex.UI.CustomControls.Wizard;
using Intuit.FenriVex.UI.InterOpUtils;
using Intuit.FenriVex.TaxCenter.UI.Properties;

namespace Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard
{
    /// <summary>
    /// Change-rate step: one row for each visible tax item of the chosen code, with its current
    /// rate and a box for the new one.
    /// </summary>
    internal class ModifyTaxRateStep : StepPanel
    {
        /// <summary>
        /// Inclusive limit, applied to both signs, on the value a rate box may parse to.
        /// Field_Validating also formats it as a percentage for the out-of-range message.
        /// </summary>
        private const double kMaximumTaxRate = 9.999999999999991e+07;

        #region Class Member Variables

        /// <summary>
        /// The rate change that each new-rate box edits.
        /// </summary>
        private readonly Dictionary<Control, RateChangeWrapper> m_RateChanges = new Dictionary<Control, RateChangeWrapper>();
        /// <summary>
        /// Every label and box that GetContent put in the data rows. The next GetContent uses this
        /// list to remove and dispose them, and the header row built by InitializeComponent is left
        /// in place.
        /// </summary>
        private readonly List<Control> m_RowControls = new List<Control>();

        #endregion

        public ModifyTaxRateStep()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A rate as the rate boxes show it: a percentage, or an amount for a rate that is not one.
        /// </summary>
        internal static string RateAsDisplayString(double rate, bool rateIsPercent)
        {
            return rateIsPercent ? Util.Double2PercentString(rate, true) : Util.Double2CurrencyString(rate, true);
        }

        #region Step_Implementation

        /// <summary>
        /// Rebuilds the rows from TAX_ITEM_RATE_CHANGES each time the step shows, so a code chosen
        /// again on the previous step brings its own items.
        /// </summary>
        protected override bool GetContent()
        {
            // Stays false if anything below throws. For example, a wrongly typed data entry makes
            // the as cast yield null, and reading its Values then throws.
            bool success = false;
            try
            {
                // Layout is suspended while rows are removed and added, so the table lays out once
                // at ResumeLayout.
                m_RatesTable.SuspendLayout();
                foreach (Control rowControl in m_RowControls)
                {
                    // Each old control is detached from the table before it is disposed. Only rows
                    // added through AddRowControl are in this list, so the header labels at row 0
                    // stay.
                    m_RatesTable.Controls.Remove(rowControl);
                    rowControl.Dispose();
                }
                m_RowControls.Clear();
                // All three collections are cleared together, so no box from an earlier build
                // stays mapped or validated.
                m_RateChanges.Clear();
                FieldsToValidate.Clear();

                Dictionary<string, RateChangeWrapper> rateChanges = Wizard.Data[TaxCodeSetupWizard.DataIds.TAX_ITEM_RATE_CHANGES] as Dictionary<string, RateChangeWrapper>;
                // Row 0 holds the headers, so data rows start at 1. With two items, the boxes are
                // named m_NewRateTextBox1 and m_NewRateTextBox2.
                int row = 1;
                foreach (RateChangeWrapper rateChange in rateChanges.Values)
                {
                    Intuit.FenriVex.UI.CustomControls.TextBox newRateTextBox = new Intuit.FenriVex.UI.CustomControls.TextBox();
                    newRateTextBox.Name = "m_NewRateTextBox" + row;
                    // The box shows the wrapper's current ModifiedItemRate, which Step_Validated
                    // updates. Column 1 shows the original rate, which does not change.
                    newRateTextBox.Text = RateAsDisplayString(rateChange.ModifiedItemRate, rateChange.ModifiedItemRateIsPercent);
                    AddRowControl(NewRowLabel(rateChange.OriginalItemName), 0, row);
                    AddRowControl(NewRowLabel(RateAsDisplayString(rateChange.OriginalItemRate, rateChange.OriginalItemRateIsPercent)), 1, row);
                    AddRowControl(newRateTextBox, 2, row);
                    // Keyed by the box, so each box leads back to its wrapper. FieldsToValidate is
                    // filled in row order, which puts the first row's box at index 0.
                    m_RateChanges.Add(newRateTextBox, rateChange);
                    FieldsToValidate.Add(newRateTextBox);
                    row++;
                }
                m_RatesTable.ResumeLayout();
                success = true;
            }
            catch (Exception e)
            {
                // Failures are logged and reported as false instead of propagating.
                Operations.Manager.SEVERE_ERROR_MSG("Exception: {0}", e.ToString());
            }
            return success;
        }

        protected override bool Field_Validating(Control controlToValidate, out string response)
        {
            bool succeeded = false;
            response = null;
            double newRate = 0.0;

            // The trimmed text is written back into the box, so Step_Validating and Step_Validated
            // later parse the same text that was checked here.
            controlToValidate.Text = controlToValidate.Text.Trim();
            if (!string.IsNullOrEmpty(controlToValidate.Text))
            {
                // Every box is parsed as a percent string, whichever form RateAsDisplayString used
                // for its current rate.
                if (Util.TryParsePercentString(controlToValidate.Text, out newRate))
                {
                    // Both ends of the range are inclusive.
                    if (newRate <= kMaximumTaxRate && newRate >= -kMaximumTaxRate)
                    {
                        succeeded = true;
                    }
                    else
                    {
                        response = string.Format(Resources.W_MAXIMUM_ALLOWED_BALTYPE_DEC, Util.Double2PercentString(kMaximumTaxRate, true));
                    }
                }
                else
                {
                    response = string.Format(Resources.ERR_MSG_INVALID_CHAR, ResourceProxy.Instance.ValidPercentStringCharacters());
                }
            }
            else
            {
                // Text that is blank after trimming fails with its own message, before any
                // parsing.
                response = Resources.ERR_MSG_RATE_FIELD_BLANK;
            }
            return succeeded;
        }

        /// <summary>
        /// Each rate must be readable, and at least one must differ from the item's current rate.
        /// </summary>
        public override bool Step_Validating(out string response, out Control invalidControl)
        {
            // Base validation runs first. When it fails, its response and control are returned as
            // they are.
            if (!base.Step_Validating(out response, out invalidControl))
            {
                return false;
            }
            // Returns true at the first box whose parsed value differs from the original rate. For
            // example, with an original rate of 5 and boxes reading 5 then 6, the check passes on
            // the second row. If every row equals its original, the loop ends without returning.
            foreach (KeyValuePair<Control, RateChangeWrapper> entry in m_RateChanges)
            {
                double newRate;
                Util.TryParsePercentString(entry.Key.Text, out newRate);
                // This is an exact double comparison, so 5 and 5.0 are equal but 5 and 5.01 are
                // not.
                if (newRate != entry.Value.OriginalItemRate)
                {
                    return true;
                }
            }
            response = Resources.ERR_MSG_NO_RATE_CHANGE;
            // The error is tied to the first row's box.
            invalidControl = FieldsToValidate[0];
            return false;
        }

        public override void Step_Validated()
        {
            foreach (KeyValuePair<Control, RateChangeWrapper> entry in m_RateChanges)
            {
                double newRate;
                Util.TryParsePercentString(entry.Key.Text, out newRate);
                // Every row's parsed rate is written, changed or not. RateChangeWrapper.HasChanged
                // later compares it with the original.
                entry.Value.ModifiedItemRate = newRate;
            }
        }

        #endregion

        #region Private Methods

        private static Control NewRowLabel(string text)
        {
            Intuit.FenriVex.UI.CustomControls.Label rowLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            rowLabel.AutoSize = true;
            rowLabel.Anchor = AnchorStyles.Left;
            rowLabel.Text = text;
            return rowLabel;
        }

        private void AddRowControl(Control rowControl, int column, int row)
        {
            m_RatesTable.Controls.Add(rowControl, column, row);
            m_RowControls.Add(rowControl);
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel m_RatesTable;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModifyTaxRateStep));
            Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel verticalLayoutPanel = new Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel();
            Intuit.FenriVex.UI.CustomControls.Label titleLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label instructionLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label itemHeaderLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label currentRateHeaderLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label newRateHeaderLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            this.m_RatesTable = new System.Windows.Forms.TableLayoutPanel();
            verticalLayoutPanel.SuspendLayout();
            this.m_RatesTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // verticalLayoutPanel
            // 
            resources.ApplyResources(verticalLayoutPanel, "verticalLayoutPanel");
            verticalLayoutPanel.Controls.Add(titleLabel);
            verticalLayoutPanel.Controls.Add(instructionLabel);
            verticalLayoutPanel.Controls.Add(this.m_RatesTable);
            verticalLayoutPanel.Name = "verticalLayoutPanel";
            // 
            // titleLabel
            // 
            resources.ApplyResources(titleLabel, "titleLabel");
            titleLabel.Name = "titleLabel";
            // 
            // instructionLabel
            // 
            resources.ApplyResources(instructionLabel, "instructionLabel");
            instructionLabel.Name = "instructionLabel";
            // 
            // m_RatesTable
            // 
            resources.ApplyResources(this.m_RatesTable, "m_RatesTable");
            this.m_RatesTable.ColumnCount = 3;
            this.m_RatesTable.Controls.Add(itemHeaderLabel, 0, 0);
            this.m_RatesTable.Controls.Add(currentRateHeaderLabel, 1, 0);
            this.m_RatesTable.Controls.Add(newRateHeaderLabel, 2, 0);
            this.m_RatesTable.Name = "m_RatesTable";
            // 
            // itemHeaderLabel
            // 
            resources.ApplyResources(itemHeaderLabel, "itemHeaderLabel");
            itemHeaderLabel.Name = "itemHeaderLabel";
            // 
            // currentRateHeaderLabel
            // 
            resources.ApplyResources(currentRateHeaderLabel, "currentRateHeaderLabel");
            currentRateHeaderLabel.Name = "currentRateHeaderLabel";
            // 
            // newRateHeaderLabel
            // 
            resources.ApplyResources(newRateHeaderLabel, "newRateHeaderLabel");
            newRateHeaderLabel.Name = "newRateHeaderLabel";
            // 
            // ModifyTaxRateStep
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(verticalLayoutPanel);
            this.Name = "ModifyTaxRateStep";
            this.m_RatesTable.ResumeLayout(false);
            this.m_RatesTable.PerformLayout();
            verticalLayoutPanel.ResumeLayout(false);
            verticalLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
