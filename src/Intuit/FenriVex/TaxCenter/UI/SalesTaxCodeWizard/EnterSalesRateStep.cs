namespace Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard
{
    internal class EnterSalesRateStep : EnterNewTaxRateStep
    {
    }
}
