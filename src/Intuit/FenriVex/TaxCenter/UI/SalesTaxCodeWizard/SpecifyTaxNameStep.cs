using Intuit.FenriVex.UI.CustomControls.Wizard;

namespace Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard
{
    internal class SpecifyTaxNameStep : StepPanel
    {
    }
}
