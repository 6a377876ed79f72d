namespace Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard
{
    internal class EnterPurchasesRateStep : EnterNewTaxRateStep
    {
    }
}
