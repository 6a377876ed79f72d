/*
 * Lets the user rename and redescribe the selected tax code, its sales and purchases groups, and
 * each item whose rate changed. GetContent shows the fixed rows from overrides stored in the
 * wizard's Data, falling back to the code's own values, and rebuilds one row per changed
 * RateChangeWrapper read from the TAX_ITEM_RATE_CHANGES entry. Field_Validating trims every
 * checked box, requires a name, and asks the wizard about item names that differ from the
 * original. Step_Validated writes the code and group overrides back to Data only when they differ
 * from the stored values, and copies item names and descriptions into their rate changes.
 * m_TaxCode records which code the stored overrides belong to.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Intuit.FenriVex.UI.CustomControls.Wizard;
using Intuit.FenriVex.UI.InterOpUtils;
using Intuit.FenriVex.UTM;
using Intuit.FenriVex.TaxCenter.UI.Properties;

using TextBox = Intuit.FenriVex.UI.CustomControls.TextBox;

namespace Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard
{
    /// <summary>
    /// Change-rate step: the chosen code's description, the name and description of its sales and
    /// purchases groups, and those of each item whose rate changed.
    /// </summary>
    internal class ModifyNamesAndDescriptionsStep : StepPanel
    {
        #region Class Member Variables

        /// <summary>
        /// The Data keys this step owns. GetContent removes all of them whenever the selected code
        /// changes, so overrides typed for one code never show on another.
        /// </summary>
        private static readonly TaxCodeSetupWizard.DataIds[] kNameAndDescriptionIds = new TaxCodeSetupWizard.DataIds[]
        {
            TaxCodeSetupWizard.DataIds.SALES_TAX_CODE_DESCRIPTION,
            TaxCodeSetupWizard.DataIds.SALES_GROUP_NAME,
            TaxCodeSetupWizard.DataIds.SALES_GROUP_DESCRIPTION,
            TaxCodeSetupWizard.DataIds.PURCHASES_GROUP_NAME,
            TaxCodeSetupWizard.DataIds.PURCHASES_GROUP_DESCRIPTION,
        };

        /// <summary>
        /// The code the step was last filled for.
        /// </summary>
        private SalesTaxCode m_TaxCode = null;

        /// <summary>
        /// The rate change whose item each name box edits.
        /// </summary>
        private readonly Dictionary<Control, RateChangeWrapper> m_ItemNameTextBoxes = new Dictionary<Control, RateChangeWrapper>();
        /// <summary>
        /// Every label and box added for item rows, so the next GetContent can remove and dispose
        /// them; the designer's fixed rows are not in this list.
        /// </summary>
        private readonly List<Control> m_RowControls = new List<Control>();

        #endregion

        public ModifyNamesAndDescriptionsStep()
        {
            InitializeComponent();
        }

        #region Step_Implementation

        /// <summary>
        /// Names and descriptions entered for another code are dropped; the items' rows are
        /// rebuilt from the rate changes each time the step shows.
        /// </summary>
        protected override bool GetContent()
        {
            bool success = false;
            try
            {
                TaxCodeSetupWizard wizard = Wizard as TaxCodeSetupWizard;
                // Compared by reference, and m_TaxCode starts null, so the first showing also
                // clears these keys.
                if (m_TaxCode != wizard.SelectedTaxCode)
                {
                    m_TaxCode = wizard.SelectedTaxCode;
                    foreach (TaxCodeSetupWizard.DataIds id in kNameAndDescriptionIds)
                    {
                        Wizard.Data.Remove(id);
                    }
                }
                // Rebuilt on each showing: ShowGroup adds only the name boxes of groups that exist
                // and each item row adds its name box. The code description box is never
                // validated.
                FieldsToValidate.Clear();

                m_CodeNameLabel.Text = m_TaxCode.CodeName;
                m_CodeDescriptionTextBox.Text = StoredText(TaxCodeSetupWizard.DataIds.SALES_TAX_CODE_DESCRIPTION, m_TaxCode.Description);
                ShowGroup(m_TaxCode.SalesTaxItem as TaxGroup, m_SalesGroupLabel, m_SalesGroupNameTextBox, m_SalesGroupDescriptionTextBox,
                          TaxCodeSetupWizard.DataIds.SALES_GROUP_NAME, TaxCodeSetupWizard.DataIds.SALES_GROUP_DESCRIPTION);
                ShowGroup(m_TaxCode.PurchaseTaxItem as TaxGroup, m_PurchasesGroupLabel, m_PurchasesGroupNameTextBox, m_PurchasesGroupDescriptionTextBox,
                          TaxCodeSetupWizard.DataIds.PURCHASES_GROUP_NAME, TaxCodeSetupWizard.DataIds.PURCHASES_GROUP_DESCRIPTION);

                m_NamesTable.SuspendLayout();
                foreach (Control rowControl in m_RowControls)
                {
                    m_NamesTable.Controls.Remove(rowControl);
                    // Removing a control from the table does not free it, so each row control is
                    // disposed here.
                    rowControl.Dispose();
                }
                m_RowControls.Clear();
                m_ItemNameTextBoxes.Clear();

                // If Data has no such entry or it is of another type, the as-cast gives null, the
                // loop throws, and the catch turns that into a failed step.
                Dictionary<string, RateChangeWrapper> rateChanges = Wizard.Data[TaxCodeSetupWizard.DataIds.TAX_ITEM_RATE_CHANGES] as Dictionary<string, RateChangeWrapper>;
                // Rows 0 to 3 hold the headings, the code and its two groups.
                int row = 4;
                foreach (RateChangeWrapper rateChange in rateChanges.Values)
                {
                    if (rateChange.HasChanged)
                    {
                        Intuit.FenriVex.UI.CustomControls.Label itemLabel = new Intuit.FenriVex.UI.CustomControls.Label();
                        itemLabel.AutoSize = true;
                        itemLabel.Anchor = AnchorStyles.Left;
                        itemLabel.Text = rateChange.OriginalItemName;
                        // Starts from ModifiedItemName, so names typed on an earlier visit are
                        // shown again; the box takes the size of the designer's group name box so
                        // columns line up.
                        TextBox nameTextBox = NewRowTextBox("m_ItemNameTextBox" + row, rateChange.ModifiedItemName, m_SalesGroupNameTextBox);
                        AddRowControl(itemLabel, 0, row);
                        AddRowControl(nameTextBox, 1, row);
                        AddRowControl(NewRowTextBox("m_ItemDescriptionTextBox" + row, rateChange.ModifiedItemDescription, m_SalesGroupDescriptionTextBox), 2, row);
                        // This map lets Field_Validating tell item boxes from group boxes and lets
                        // Step_Validated find the rate change each box edits.
                        m_ItemNameTextBoxes.Add(nameTextBox, rateChange);
                        FieldsToValidate.Add(nameTextBox);
                        row++;
                    }
                }
                m_NamesTable.ResumeLayout();
                success = true;
            }
            catch (Exception e)
            {
                Operations.Manager.SEVERE_ERROR_MSG("Exception: {0}", e.ToString());
            }
            return success;
        }

        protected override bool Field_Validating(Control controlToValidate, out string response)
        {
            response = null;
            // The trimmed text is written back, so Step_Validated stores trimmed names.
            controlToValidate.Text = controlToValidate.Text.Trim();

            RateChangeWrapper rateChange = null;
            // Any validated control not in the map is a group name box, since only those and item
            // name boxes are in FieldsToValidate.
            if (!m_ItemNameTextBoxes.TryGetValue(controlToValidate, out rateChange))
            {
                // A group's name box
                if (string.IsNullOrEmpty(controlToValidate.Text))
                {
                    response = Resources.ERR_MSG_GROUP_NAME_FIELD_BLANK;
                    return false;
                }
                return true;
            }
            if (string.IsNullOrEmpty(controlToValidate.Text))
            {
                response = Resources.ERR_MSG_TAX_NAME_FIELD_BLANK;
                return false;
            }
            // A new item name must be one the host does not hold yet.
            if (controlToValidate.Text != rateChange.OriginalItemName)
            {
                // An unchanged name skips the host check because the item already holds it; for
                // example, keeping "Item A" as "Item A" passes without asking the wizard.
                return (Wizard as TaxCodeSetupWizard).ValidateItemName(controlToValidate.Text, out response);
            }
            return true;
        }

        /// <summary>
        /// Keeps in Data only what differs from the code and its groups, and the items' names and
        /// descriptions in their rate changes.
        /// </summary>
        public override void Step_Validated()
        {
            // The description boxes are not validated, so their text is stored as typed,
            // untrimmed.
            StoreIfChanged(TaxCodeSetupWizard.DataIds.SALES_TAX_CODE_DESCRIPTION, m_CodeDescriptionTextBox.Text, m_TaxCode.Description);
            TaxGroup salesGroup = m_TaxCode.SalesTaxItem as TaxGroup;
            if (null != salesGroup)
            {
                StoreIfChanged(TaxCodeSetupWizard.DataIds.SALES_GROUP_NAME, m_SalesGroupNameTextBox.Text, salesGroup.Name);
                StoreIfChanged(TaxCodeSetupWizard.DataIds.SALES_GROUP_DESCRIPTION, m_SalesGroupDescriptionTextBox.Text, salesGroup.Description);
            }
            TaxGroup purchasesGroup = m_TaxCode.PurchaseTaxItem as TaxGroup;
            if (null != purchasesGroup)
            {
                StoreIfChanged(TaxCodeSetupWizard.DataIds.PURCHASES_GROUP_NAME, m_PurchasesGroupNameTextBox.Text, purchasesGroup.Name);
                StoreIfChanged(TaxCodeSetupWizard.DataIds.PURCHASES_GROUP_DESCRIPTION, m_PurchasesGroupDescriptionTextBox.Text, purchasesGroup.Description);
            }
            foreach (KeyValuePair<Control, RateChangeWrapper> entry in m_ItemNameTextBoxes)
            {
                // The description box is found by row: column 2 of the same row as the name box.
                entry.Value.ModifiedItemName = entry.Key.Text;
                entry.Value.ModifiedItemDescription = m_NamesTable.GetControlFromPosition(2, m_NamesTable.GetRow(entry.Key)).Text;
            }
        }

        #endregion

        #region Private Methods

        private string StoredText(TaxCodeSetupWizard.DataIds id, string original)
        {
            // A stored override wins even if it equals the original, though StoreIfChanged never
            // leaves such an entry.
            return Wizard.Data.ContainsKey(id) ? Wizard.Data[id] as string : original;
        }

        private void StoreIfChanged(TaxCodeSetupWizard.DataIds id, string text, string original)
        {
            // Restoring the original text removes the override, so Data holds only real changes: a
            // group name "Sales" edited to "Sales 2" is stored, and edited back to "Sales" is
            // removed.
            if (text != original)
            {
                Wizard.Data[id] = text;
            }
            else
            {
                Wizard.Data.Remove(id);
            }
        }

        /// <summary>
        /// The group's row shows only when the code's item on that side is a group.
        /// </summary>
        private void ShowGroup(TaxGroup group, Control groupLabel, TextBox nameTextBox, TextBox descriptionTextBox,
                               TaxCodeSetupWizard.DataIds nameId, TaxCodeSetupWizard.DataIds descriptionId)
        {
            bool isGroup = (null != group);
            // All three controls of the row hide together when the code's item on that side is not
            // a group.
            groupLabel.Visible = nameTextBox.Visible = descriptionTextBox.Visible = isGroup;
            if (isGroup)
            {
                nameTextBox.Text = StoredText(nameId, group.Name);
                descriptionTextBox.Text = StoredText(descriptionId, group.Description);
                // Only a visible group's name box is validated.
                FieldsToValidate.Add(nameTextBox);
            }
        }

        private static TextBox NewRowTextBox(string name, string text, TextBox sizedLike)
        {
            TextBox rowTextBox = new TextBox();
            rowTextBox.Name = name;
            rowTextBox.Text = text;
            rowTextBox.Size = sizedLike.Size;
            return rowTextBox;
        }

        private void AddRowControl(Control rowControl, int column, int row)
        {
            m_NamesTable.Controls.Add(rowControl, column, row);
            // Tracked so the next GetContent removes and disposes it.
            m_RowControls.Add(rowControl);
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel m_NamesTable;
        private Intuit.FenriVex.UI.CustomControls.Label m_CodeNameLabel;
        private Intuit.FenriVex.UI.CustomControls.Label m_SalesGroupLabel;
        private Intuit.FenriVex.UI.CustomControls.Label m_PurchasesGroupLabel;
        private TextBox m_CodeDescriptionTextBox;
        private TextBox m_SalesGroupNameTextBox;
        private TextBox m_SalesGroupDescriptionTextBox;
        private TextBox m_PurchasesGroupNameTextBox;
        private TextBox m_PurchasesGroupDescriptionTextBox;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModifyNamesAndDescriptionsStep));
            Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel verticalLayoutPanel = new Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel();
            Intuit.FenriVex.UI.CustomControls.Label titleLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label instructionLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label nameHeaderLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label descriptionHeaderLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label codeLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            this.m_NamesTable = new System.Windows.Forms.TableLayoutPanel();
            this.m_CodeNameLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            this.m_SalesGroupLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            this.m_PurchasesGroupLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            this.m_CodeDescriptionTextBox = new TextBox();
            this.m_SalesGroupNameTextBox = new TextBox();
            this.m_SalesGroupDescriptionTextBox = new TextBox();
            this.m_PurchasesGroupNameTextBox = new TextBox();
            this.m_PurchasesGroupDescriptionTextBox = new TextBox();
            verticalLayoutPanel.SuspendLayout();
            this.m_NamesTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // verticalLayoutPanel
            // 
            resources.ApplyResources(verticalLayoutPanel, "verticalLayoutPanel");
            verticalLayoutPanel.Controls.Add(titleLabel);
            verticalLayoutPanel.Controls.Add(instructionLabel);
            verticalLayoutPanel.Controls.Add(this.m_NamesTable);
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
            // m_NamesTable
            // 
            resources.ApplyResources(this.m_NamesTable, "m_NamesTable");
            this.m_NamesTable.ColumnCount = 3;
            this.m_NamesTable.Controls.Add(nameHeaderLabel, 1, 0);
            this.m_NamesTable.Controls.Add(descriptionHeaderLabel, 2, 0);
            this.m_NamesTable.Controls.Add(codeLabel, 0, 1);
            this.m_NamesTable.Controls.Add(this.m_CodeNameLabel, 1, 1);
            this.m_NamesTable.Controls.Add(this.m_CodeDescriptionTextBox, 2, 1);
            this.m_NamesTable.Controls.Add(this.m_SalesGroupLabel, 0, 2);
            this.m_NamesTable.Controls.Add(this.m_SalesGroupNameTextBox, 1, 2);
            this.m_NamesTable.Controls.Add(this.m_SalesGroupDescriptionTextBox, 2, 2);
            this.m_NamesTable.Controls.Add(this.m_PurchasesGroupLabel, 0, 3);
            this.m_NamesTable.Controls.Add(this.m_PurchasesGroupNameTextBox, 1, 3);
            this.m_NamesTable.Controls.Add(this.m_PurchasesGroupDescriptionTextBox, 2, 3);
            this.m_NamesTable.Name = "m_NamesTable";
            // 
            // nameHeaderLabel
            // 
            resources.ApplyResources(nameHeaderLabel, "nameHeaderLabel");
            nameHeaderLabel.Name = "nameHeaderLabel";
            // 
            // descriptionHeaderLabel
            // 
            resources.ApplyResources(descriptionHeaderLabel, "descriptionHeaderLabel");
            descriptionHeaderLabel.Name = "descriptionHeaderLabel";
            // 
            // codeLabel
            // 
            resources.ApplyResources(codeLabel, "codeLabel");
            codeLabel.Name = "codeLabel";
            // 
            // m_CodeNameLabel
            // 
            resources.ApplyResources(this.m_CodeNameLabel, "m_CodeNameLabel");
            this.m_CodeNameLabel.Name = "m_CodeNameLabel";
            // 
            // m_CodeDescriptionTextBox
            // 
            resources.ApplyResources(this.m_CodeDescriptionTextBox, "m_CodeDescriptionTextBox");
            this.m_CodeDescriptionTextBox.Name = "m_CodeDescriptionTextBox";
            // 
            // m_SalesGroupLabel
            // 
            resources.ApplyResources(this.m_SalesGroupLabel, "m_SalesGroupLabel");
            this.m_SalesGroupLabel.Name = "m_SalesGroupLabel";
            // 
            // m_SalesGroupNameTextBox
            // 
            resources.ApplyResources(this.m_SalesGroupNameTextBox, "m_SalesGroupNameTextBox");
            this.m_SalesGroupNameTextBox.Name = "m_SalesGroupNameTextBox";
            // 
            // m_SalesGroupDescriptionTextBox
            // 
            resources.ApplyResources(this.m_SalesGroupDescriptionTextBox, "m_SalesGroupDescriptionTextBox");
            this.m_SalesGroupDescriptionTextBox.Name = "m_SalesGroupDescriptionTextBox";
            // 
            // m_PurchasesGroupLabel
            // 
            resources.ApplyResources(this.m_PurchasesGroupLabel, "m_PurchasesGroupLabel");
            this.m_PurchasesGroupLabel.Name = "m_PurchasesGroupLabel";
            // 
            // m_PurchasesGroupNameTextBox
            // 
            resources.ApplyResources(this.m_PurchasesGroupNameTextBox, "m_PurchasesGroupNameTextBox");
            this.m_PurchasesGroupNameTextBox.Name = "m_PurchasesGroupNameTextBox";
            // 
            // m_PurchasesGroupDescriptionTextBox
            // 
            resources.ApplyResources(this.m_PurchasesGroupDescriptionTextBox, "m_PurchasesGroupDescriptionTextBox");
            this.m_PurchasesGroupDescriptionTextBox.Name = "m_PurchasesGroupDescriptionTextBox";
            // 
            // ModifyNamesAndDescriptionsStep
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(verticalLayoutPanel);
            this.Name = "ModifyNamesAndDescriptionsStep";
            this.m_NamesTable.ResumeLayout(false);
            this.m_NamesTable.PerformLayout();
            verticalLayoutPanel.ResumeLayout(false);
            verticalLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
