/*
 * Lets the user pick one sales tax code in a wizard step and prepares the rate-change data for
 * that code. GetContent fills a drop-down list with every code that is not hidden and has at least
 * one visible sales or purchase tax item. It then restores the earlier choice, or selects the
 * first entry. Choosing a different code raises SelectedTaxCodeChanged and drops the rate-change
 * dictionary shared through Wizard.Data. After validation, Step_Validated passes the choice to the
 * wizard and adds a RateChangeWrapper for each visible tax item whose name is not yet a key, so
 * entries kept from an earlier pass remain.
 */
namespace Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Intuit.FenriVex.UI.InterOpUtils;
    using Intuit.FenriVex.UI.CustomControls;
    using Intuit.FenriVex.UTM;

    internal class ChooseTaxCodeStep : Intuit.FenriVex.UI.CustomControls.Wizard.StepPanel
    {
        public ChooseTaxCodeStep()
        {
            InitializeComponent();
        }

        #region Class Member Variables

        /// <summary>
        /// Holds the current choice; null until the combo box first yields a SalesTaxCode, and only
        /// changed through the SelectedTaxCode setter.
        /// </summary>
        private SalesTaxCode m_SelectedTaxCode = null;

        public event EventHandler SelectedTaxCodeChanged = null;

        #endregion

        #region Event Handling

        /// <summary>
        /// Runs on the combo box's SelectedIndexChanged. A null item, as when GetContent clears the
        /// list, is ignored, so the earlier choice survives for GetContent to restore. Re-selecting
        /// the same code leaves the rate changes in place.
        /// </summary>
        private void OnSelectedTaxCodeChanged(object sender, EventArgs e)
        {
            SalesTaxCode newTaxCode = m_TaxCodeCollectionComboBox.SelectedItem as SalesTaxCode;

            if ((null != newTaxCode) && (SelectedTaxCode != newTaxCode))
            {
                SelectedTaxCode = newTaxCode;

                // After they change the tax code, remove the rate change info.
                // When they go to the rate changes step, fresh information will be gathered
                Wizard.Data.Remove(TaxCodeSetupWizard.DataIds.TAX_ITEM_RATE_CHANGES);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter raises SelectedTaxCodeChanged only when the new value differs by !=, so
        /// assigning the current code again is silent.
        /// </summary>
        protected SalesTaxCode SelectedTaxCode
        {
            get
            {
                return m_SelectedTaxCode;
            }

            set
            {
                if (m_SelectedTaxCode != value)
                {
                    m_SelectedTaxCode = value;

                    // The null check covers the case where nothing has subscribed to the event.
                    if (null != SelectedTaxCodeChanged)
                    {
                        SelectedTaxCodeChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        #endregion

        #region Step_Implementation

        /// <summary>
        /// Returns true once the list is rebuilt and a selection is restored or defaulted. Any
        /// exception, including a Wizard that is not a TaxCodeSetupWizard, is logged and yields
        /// false.
        /// </summary>
        protected override bool GetContent()
        {
            bool retVal = false;

            try
            {
                // Clear all the items in the list.
                m_TaxCodeCollectionComboBox.Items.Clear();

                // Enumerate the list adding each item.

                foreach (KeyValuePair<String, SalesTaxCode> entry in (this.Wizard as TaxCodeSetupWizard).SalesTaxInfo.SalesTaxCodes)
                {
                    if (!entry.Value.IsHidden)
                    {
                        // A code is listed if any one of its items is visible. For example, all
                        // sales items hidden but one purchase item visible still lists it, while a
                        // code with no items at all is left out.
                        bool showCurrentItem = false;

                        foreach (KeyValuePair<string, TaxItem> salesTaxItemEntry in entry.Value.SalesTaxItems)
                        {
                            if (!salesTaxItemEntry.Value.IsHidden)
                            {
                                showCurrentItem = true;
                                break;
                            }
                        }

                        // Purchase items are scanned only when no visible sales item was found.
                        if (!showCurrentItem)
                        {
                            foreach (KeyValuePair<string, TaxItem> purchaseTaxItemEntry in entry.Value.PurchaseTaxItems)
                            {
                                if (!purchaseTaxItemEntry.Value.IsHidden)
                                {
                                    showCurrentItem = true;
                                    break;
                                }
                            }
                        }

                        if (showCurrentItem)
                        {
                            m_TaxCodeCollectionComboBox.Items.Add(entry.Value);
                        }
                    }
                }

                // Set the current item.
                if ((null != SelectedTaxCode) && m_TaxCodeCollectionComboBox.Items.Contains(SelectedTaxCode))
                {
                    // Putting back the same object fires the change handler, but the setter sees
                    // no difference, so stored rate changes are kept.
                    m_TaxCodeCollectionComboBox.SelectedItem = SelectedTaxCode;
                }

                else if (m_TaxCodeCollectionComboBox.Items.Count > 0)
                {
                    // Defaulting to the first entry fires the handler, which clears the rate
                    // changes when this code differs from the old one. An empty list selects
                    // nothing, and validation will then fail.
                    m_TaxCodeCollectionComboBox.SelectedIndex = 0;
                }

                retVal = true;
            }

            catch (Exception ex)
            {
                Operations.Manager.SEVERE_ERROR_MSG("Exception: {0}", ex.ToString());
            }

            return retVal;
        }

        protected override bool Field_Validating(Control controlToValidate,
                                                 out string response)
        {
            bool retVal = false;

            response = null;

            if (controlToValidate == m_TaxCodeCollectionComboBox)
            {
                // This step assumes at least one code was listed.
                Operations.Manager.DBG_ASSERT(m_TaxCodeCollectionComboBox.Items.Count > 0);

                // SelectedIndex is -1 when nothing is selected; any other index passes.
                if (-1 != m_TaxCodeCollectionComboBox.SelectedIndex)
                {
                    retVal = true;
                }
                else
                {
                    response = Intuit.FenriVex.TaxCenter.UI.Properties.Resources.ERR_MSG_NO_TAXCODE_SELECTED;
                }
            }
            else
            {
                // The combo box is the only control this step validates; any other control is
                // logged and rejected.
                Operations.Manager.SEVERE_ERROR_MSG("{0} is not a valid control", controlToValidate);
            }

            return retVal;
        }

        /// <summary>
        /// Reports the combo box as the invalid control so the caller can point the user to it. The
        /// message comes from Field_Validating.
        /// </summary>
        public override bool Step_Validating(out string response,
                                             out System.Windows.Forms.Control invalidControl)
        {
            invalidControl = null;

            if (!Field_Validating(m_TaxCodeCollectionComboBox, out response))
            {
                invalidControl = m_TaxCodeCollectionComboBox;

                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs after Step_Validating has passed, so SelectedTaxCode has been set by the change
        /// handler.
        /// </summary>
        public override void Step_Validated()
        {
            TaxCodeSetupWizard wizard = this.Wizard as TaxCodeSetupWizard;

            wizard.SelectedTaxCode = SelectedTaxCode;

            Dictionary<string, RateChangeWrapper> currentRateChangeDictionary = null;

            // Grab the existing list of rate changes (if it exists)
            if (Wizard.Data.ContainsKey(TaxCodeSetupWizard.DataIds.TAX_ITEM_RATE_CHANGES))
            {
                // An existing dictionary is reused, so rate-change data entered on an earlier pass
                // for the same code is kept.
                currentRateChangeDictionary = Wizard.Data[TaxCodeSetupWizard.DataIds.TAX_ITEM_RATE_CHANGES] as Dictionary<string, RateChangeWrapper>;
            }
            else
            {
                // Otherwise create a new list.
                currentRateChangeDictionary = new Dictionary<string, RateChangeWrapper>();
                // A new dictionary is stored in Wizard.Data at once, so later steps read the same
                // instance this method fills.
                Wizard.Data[TaxCodeSetupWizard.DataIds.TAX_ITEM_RATE_CHANGES] = currentRateChangeDictionary;
            }

            //Compare the existing RateChangeList against the new agency's tax item list
            //Add any missing tax items to the existing RateChangeList

            Operations.Manager.DBG_ASSERT(null != currentRateChangeDictionary);

            // Go through the tax code we just selected
            foreach (KeyValuePair<String, TaxItem> currentSalesTaxCodeEntry in SelectedTaxCode.SalesTaxItems)
            {
                TaxItem currentSalesTaxItem = currentSalesTaxCodeEntry.Value;

                // Entries are keyed by item Name, and hidden items are skipped, matching the list
                // filter. If a sales item and a purchase item share a name, only the sales item
                // gets an entry, because it is added first.
                if (!currentSalesTaxItem.IsHidden && !currentRateChangeDictionary.ContainsKey(currentSalesTaxItem.Name))
                {
                    // Add it if it isn't already in the list
                    currentRateChangeDictionary.Add(currentSalesTaxItem.Name, new RateChangeWrapper(currentSalesTaxItem));
                }
            }

            foreach (KeyValuePair<String, TaxItem> currentPurchTaxCodeEntry in SelectedTaxCode.PurchaseTaxItems)
            {
                TaxItem currentPurchTaxItem = currentPurchTaxCodeEntry.Value;

                // Same rule as for sales items; a name already present from the sales loop or an
                // earlier pass is not replaced.
                if (!currentPurchTaxItem.IsHidden && !currentRateChangeDictionary.ContainsKey(currentPurchTaxItem.Name))
                {
                    // Add it if it isn't already in the list
                    currentRateChangeDictionary.Add(currentPurchTaxItem.Name, new RateChangeWrapper(currentPurchTaxItem));
                }
            }
        }

        #endregion

        #region Windows Form Designer generated code

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The step's only input control; filled by GetContent and watched by
        /// OnSelectedTaxCodeChanged.
        /// </summary>
        private Intuit.FenriVex.UI.CustomControls.ComboBox m_TaxCodeCollectionComboBox;

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Intuit.FenriVex.UI.CustomControls.Label TaxCodeLabel;
            Intuit.FenriVex.UI.CustomControls.Label titleLabel;
            Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel verticalLayoutPanel;
            Intuit.FenriVex.UI.CustomControls.GroupBox groupBox;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseTaxCodeStep));

            this.m_TaxCodeCollectionComboBox = new Intuit.FenriVex.UI.CustomControls.ComboBox();
            groupBox = new Intuit.FenriVex.UI.CustomControls.GroupBox();
            TaxCodeLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            titleLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            verticalLayoutPanel = new Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel();
            groupBox.SuspendLayout();
            verticalLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // GroupBox
            // 
            groupBox.AccessibleDescription = null;
            groupBox.AccessibleName = null;
            resources.ApplyResources(groupBox, "GroupBox");
            groupBox.BackgroundImage = null;
            groupBox.Controls.Add(TaxCodeLabel);
            groupBox.Controls.Add(this.m_TaxCodeCollectionComboBox);
            groupBox.Name = "GroupBox";
            groupBox.TabStop = false;
            // 
            // m_TaxCodeCollectionComboBox
            // 
            this.m_TaxCodeCollectionComboBox.AccessibleDescription = null;
            this.m_TaxCodeCollectionComboBox.AccessibleName = null;
            resources.ApplyResources(this.m_TaxCodeCollectionComboBox, "m_TaxCodeCollectionComboBox");
            this.m_TaxCodeCollectionComboBox.BackgroundImage = null;
            this.m_TaxCodeCollectionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_TaxCodeCollectionComboBox.FormattingEnabled = true;
            this.m_TaxCodeCollectionComboBox.Name = "m_TaxCodeCollectionComboBox";
            this.m_TaxCodeCollectionComboBox.SelectedIndexChanged += new EventHandler(OnSelectedTaxCodeChanged);
            // 
            // TaxCodeLabel
            // 
            TaxCodeLabel.AccessibleDescription = null;
            TaxCodeLabel.AccessibleName = null;
            resources.ApplyResources(TaxCodeLabel, "TaxCodelabel");
            TaxCodeLabel.Name = "TaxCodelabel";
            // 
            // TitleLabel
            // 
            titleLabel.AccessibleDescription = null;
            titleLabel.AccessibleName = null;
            resources.ApplyResources(titleLabel, "TitleLabel");
            titleLabel.Name = "TitleLabel";
            // 
            // VerticalLayoutPanel
            // 
            verticalLayoutPanel.AccessibleDescription = null;
            verticalLayoutPanel.AccessibleName = null;
            resources.ApplyResources(verticalLayoutPanel, "VerticalLayoutPanel");
            verticalLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            verticalLayoutPanel.BackgroundImage = null;
            verticalLayoutPanel.Controls.Add(titleLabel);
            verticalLayoutPanel.Controls.Add(groupBox);
            verticalLayoutPanel.Name = "VerticalLayoutPanel";
            // 
            // this
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(verticalLayoutPanel);
            this.Name = "ChooseTaxCodeStep";
            groupBox.ResumeLayout(false);
            groupBox.PerformLayout();
            verticalLayoutPanel.ResumeLayout(false);
            verticalLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Cleanup

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #endregion
    }
}
