/*
 * Builds the wizard's summary table each time the step's content is requested. It first removes
 * the rows from an earlier visit, then adds one row for each changed tax item rate. It adds one
 * row for each of the selected code's sales and purchase groups that got a new name or
 * description, and one for the code if its description was entered. Rows are labels placed in a
 * five-column TableLayoutPanel whose row 0 holds the header labels made in InitializeComponent.
 * Any exception is logged, and GetContent then returns false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Intuit.FenriVex.UI.CustomControls.Wizard;
using Intuit.FenriVex.UI.InterOpUtils;
using Intuit.FenriVex.UTM;

namespace Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard
{
    /// <summary>
    /// Last change-rate step: what Finish sends, one row for each changed item, group and code.
    /// A name or description left as it was shows blank, as Finish leaves it out.
    /// </summary>
    internal class TaxRateChangeSummaryStep : StepPanel
    {
        /// <summary>
        /// Every data-row label AddRow has added, in order. GetContent disposes them before
        /// rebuilding, and AddRow counts them to find the next free row, so this list must hold
        /// only data-row labels.
        /// </summary>
        private readonly List<Control> m_RowControls = new List<Control>();

        public TaxRateChangeSummaryStep()
        {
            InitializeComponent();
        }

        #region Step_Implementation

        protected override bool GetContent()
        {
            bool success = false;
            try
            {
                TaxCodeSetupWizard wizard = Wizard as TaxCodeSetupWizard;
                // Layout is suspended so the table is laid out once after all rows are in place,
                // not after each label.
                m_ChangesTable.SuspendLayout();
                // Labels from an earlier visit are taken out of the table and disposed, so going
                // back and forward through the wizard does not stack duplicate rows.
                foreach (Control rowControl in m_RowControls)
                {
                    m_ChangesTable.Controls.Remove(rowControl);
                    rowControl.Dispose();
                }
                m_RowControls.Clear();

                // Only entries whose HasChanged is set get a row. The new name and description
                // cells are filled only when they differ from the original, so an unchanged value
                // shows as a blank cell.
                Dictionary<string, RateChangeWrapper> rateChanges = Wizard.Data[TaxCodeSetupWizard.DataIds.TAX_ITEM_RATE_CHANGES] as Dictionary<string, RateChangeWrapper>;
                foreach (RateChangeWrapper rateChange in rateChanges.Values)
                {
                    if (rateChange.HasChanged)
                    {
                        AddRow(rateChange.OriginalItemName,
                               ModifyTaxRateStep.RateAsDisplayString(rateChange.OriginalItemRate, rateChange.OriginalItemRateIsPercent),
                               ModifyTaxRateStep.RateAsDisplayString(rateChange.ModifiedItemRate, rateChange.ModifiedItemRateIsPercent),
                               (rateChange.ModifiedItemName != rateChange.OriginalItemName) ? rateChange.ModifiedItemName : String.Empty,
                               (rateChange.ModifiedItemDescription != rateChange.OriginalItemDescription) ? rateChange.ModifiedItemDescription : String.Empty);
                    }
                }
                // The as cast gives null when the code's item is a plain item rather than a group,
                // and AddGroupRow then adds nothing.
                AddGroupRow(wizard.SelectedTaxCode.SalesTaxItem as TaxGroup, TaxCodeSetupWizard.DataIds.SALES_GROUP_NAME, TaxCodeSetupWizard.DataIds.SALES_GROUP_DESCRIPTION);
                AddGroupRow(wizard.SelectedTaxCode.PurchaseTaxItem as TaxGroup, TaxCodeSetupWizard.DataIds.PURCHASES_GROUP_NAME, TaxCodeSetupWizard.DataIds.PURCHASES_GROUP_DESCRIPTION);
                if (Wizard.Data.ContainsKey(TaxCodeSetupWizard.DataIds.SALES_TAX_CODE_DESCRIPTION))
                {
                    // A code has no rate and its name is not changed here, so only the new
                    // description cell is filled.
                    AddRow(wizard.SelectedTaxCode.CodeName, String.Empty, String.Empty, String.Empty, DataText(TaxCodeSetupWizard.DataIds.SALES_TAX_CODE_DESCRIPTION));
                }
                m_ChangesTable.ResumeLayout();
                success = true;
            }
            catch (Exception e)
            {
                Operations.Manager.SEVERE_ERROR_MSG("Exception: {0}", e.ToString());
            }
            return success;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Empty when the wizard holds no entry for the id. An entry that is not a string comes
        /// back as null from the as cast.
        /// </summary>
        private string DataText(TaxCodeSetupWizard.DataIds id)
        {
            return Wizard.Data.ContainsKey(id) ? Wizard.Data[id] as string : String.Empty;
        }

        private void AddGroupRow(TaxGroup group, TaxCodeSetupWizard.DataIds nameId, TaxCodeSetupWizard.DataIds descriptionId)
        {
            // A group row needs both a group and at least one entered value. The value not entered
            // shows blank through DataText.
            if (null != group && (Wizard.Data.ContainsKey(nameId) || Wizard.Data.ContainsKey(descriptionId)))
            {
                AddRow(group.Name, String.Empty, String.Empty, DataText(nameId), DataText(descriptionId));
            }
        }

        /// <summary>
        /// A row of the table, one label for each of its columns.
        /// </summary>
        private void AddRow(params string[] texts)
        {
            // Row 0 holds the headers, so data starts at row 1. With five texts per row and 10
            // labels already added, the next row is 1 + 10 / 5 = 3. This holds because every call
            // passes five texts.
            int row = 1 + m_RowControls.Count / texts.Length;
            for (int column = 0; column < texts.Length; column++)
            {
                Intuit.FenriVex.UI.CustomControls.Label cellLabel = new Intuit.FenriVex.UI.CustomControls.Label();
                cellLabel.AutoSize = true;
                // Each cell takes the MaximumSize of the header label in its column, so an
                // auto-sized cell is bounded the same way as its header.
                cellLabel.MaximumSize = m_ChangesTable.GetControlFromPosition(column, 0).MaximumSize;
                cellLabel.Text = texts[column];
                m_ChangesTable.Controls.Add(cellLabel, column, row);
                m_RowControls.Add(cellLabel);
            }
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Five columns, with a header label at row 0 of each. AddRow reads these headers by
        /// position and places data from row 1 down.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel m_ChangesTable;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaxRateChangeSummaryStep));
            Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel verticalLayoutPanel = new Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel();
            Intuit.FenriVex.UI.CustomControls.Label titleLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label instructionLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label nameHeaderLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label oldRateHeaderLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label newRateHeaderLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label newNameHeaderLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label newDescriptionHeaderLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            this.m_ChangesTable = new System.Windows.Forms.TableLayoutPanel();
            verticalLayoutPanel.SuspendLayout();
            this.m_ChangesTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // verticalLayoutPanel
            // 
            resources.ApplyResources(verticalLayoutPanel, "verticalLayoutPanel");
            verticalLayoutPanel.Controls.Add(titleLabel);
            verticalLayoutPanel.Controls.Add(instructionLabel);
            verticalLayoutPanel.Controls.Add(this.m_ChangesTable);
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
            // m_ChangesTable
            // 
            resources.ApplyResources(this.m_ChangesTable, "m_ChangesTable");
            this.m_ChangesTable.ColumnCount = 5;
            this.m_ChangesTable.Controls.Add(nameHeaderLabel, 0, 0);
            this.m_ChangesTable.Controls.Add(oldRateHeaderLabel, 1, 0);
            this.m_ChangesTable.Controls.Add(newRateHeaderLabel, 2, 0);
            this.m_ChangesTable.Controls.Add(newNameHeaderLabel, 3, 0);
            this.m_ChangesTable.Controls.Add(newDescriptionHeaderLabel, 4, 0);
            this.m_ChangesTable.Name = "m_ChangesTable";
            // 
            // nameHeaderLabel
            // 
            resources.ApplyResources(nameHeaderLabel, "nameHeaderLabel");
            nameHeaderLabel.Name = "nameHeaderLabel";
            // 
            // oldRateHeaderLabel
            // 
            resources.ApplyResources(oldRateHeaderLabel, "oldRateHeaderLabel");
            oldRateHeaderLabel.Name = "oldRateHeaderLabel";
            // 
            // newRateHeaderLabel
            // 
            resources.ApplyResources(newRateHeaderLabel, "newRateHeaderLabel");
            newRateHeaderLabel.Name = "newRateHeaderLabel";
            // 
            // newNameHeaderLabel
            // 
            resources.ApplyResources(newNameHeaderLabel, "newNameHeaderLabel");
            newNameHeaderLabel.Name = "newNameHeaderLabel";
            // 
            // newDescriptionHeaderLabel
            // 
            resources.ApplyResources(newDescriptionHeaderLabel, "newDescriptionHeaderLabel");
            newDescriptionHeaderLabel.Name = "newDescriptionHeaderLabel";
            // 
            // TaxRateChangeSummaryStep
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(verticalLayoutPanel);
            this.Name = "TaxRateChangeSummaryStep";
            this.m_ChangesTable.ResumeLayout(false);
            this.m_ChangesTable.PerformLayout();
            verticalLayoutPanel.ResumeLayout(false);
            verticalLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
