using Intuit.FenriVex.UTM;

namespace Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard
{
    /// <summary>
    /// Rate step for the new tax's purchases side: the item it builds is the new code's purchase
    /// item.
    /// </summary>
    internal class EnterPurchasesRateStep : EnterNewTaxRateStep
    {
        public EnterPurchasesRateStep()
        {
            InitializeComponent();
            // Any of the agency's purchases lines can be chosen. A new agency's step switches to
            // the one line of the default return when it is shown.
            UsingSingleLineSelection = false;
        }

        protected override TaxItem TargetTaxItem
        {
            get { return GetSelectedTaxCode().PurchaseTaxItem; }
            set { GetSelectedTaxCode().PurchaseTaxItem = value; }
        }

        protected override SalesTaxReturnLine.SalesTaxLineType GenericTaxLineType
        {
            get { return SalesTaxReturnLine.SalesTaxLineType.TaxOnPurchases; }
        }

        protected override bool CanAddGroupLine(SalesTaxReturnGroupLine returnGroupLine)
        {
            return base.CanAddGroupLine(returnGroupLine) && returnGroupLine.IsTaxOnPurchases();
        }

        /// <summary>
        /// A group line without a tax line reports only the taxable amount, so its item pays
        /// no tax.
        /// </summary>
        protected override double ModifyRateForGroupLine(double originalRate, SalesTaxReturnGroupLine groupLine)
        {
            return (null == groupLine.TaxLine) ? 0.0 : originalRate;
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnterPurchasesRateStep));
            resources.ApplyResources(this.m_TitleLabel, "m_TitleLabel");
            resources.ApplyResources(this.m_NoRateAppliedCheckBox, "m_NoRateAppliedCheckBox");
            resources.ApplyResources(this.m_TaxRateLabel, "m_TaxRateLabel");
            resources.ApplyResources(this.m_MultiSelectTaxLinesLabel, "m_MultiSelectTaxLinesLabel");
            resources.ApplyResources(this, "$this");
            this.Name = "EnterPurchasesRateStep";
        }

        #endregion
    }
}
