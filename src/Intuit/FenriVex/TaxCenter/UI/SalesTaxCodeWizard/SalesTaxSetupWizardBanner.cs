using Intuit.FenriVex.UI.CustomControls.Wizard;

namespace Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard
{
    /// <summary>
    /// The sales tax wizard's banner: its title over the list of the wizard's steps.
    /// </summary>
    internal class SalesTaxSetupWizardBanner : WizardBanner
    {
    }
}
