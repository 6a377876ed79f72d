/*
 * Drives TaxCodeSetupWizard step by step against a TestApplication host. Each test checks radio
 * buttons, types into text boxes and ticks check box cells on the current step, then calls
 * GotoNextStep or GotoPreviousStep. It asserts on the messages the host showed, the single XML
 * payload it was sent, the chain of steps, or the code being built. xUnit creates a new instance
 * per test, so each test gets its own wizard, host and shown form, and Dispose releases the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Intuit.FenriVex.TaxCenter.UI.Properties;
using Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard;
using Intuit.FenriVex.UI.CustomControls.Wizard;
using Intuit.FenriVex.UTM;
using Xunit;

namespace TaxCenterUI.Tests
{
    public sealed class WizardCreationTests : IDisposable
    {
        private readonly TestApplication m_Host = new TestApplication();
        private readonly Form m_Form = new Form();
        private readonly TaxCodeSetupWizard m_Wizard;

        public WizardCreationTests()
        {
            m_Wizard = new TaxCodeSetupWizard(m_Host);
            // The code table is bound to its list, which fills only in a shown window.
            m_Form.Controls.Add(m_Wizard);
            m_Form.Show();
        }

        public void Dispose()
        {
            // Disposing the form also disposes the wizard it contains.
            m_Form.Dispose();
        }

        private T Find<T>(string name) where T : Control
        {
            // Searches only the current step, so a control can be found only while its step is
            // showing; Single throws if the name is missing or repeated.
            return (T)m_Wizard.CurrentStep.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// By default the wizard moves on after the text is set; pass false to fill several boxes
        /// on one step.
        /// </summary>
        private void Type(string name, string text, bool next = true)
        {
            Find<TextBox>(name).Text = text;
            if (next)
            {
                m_Wizard.GotoNextStep();
            }
        }

        private void Tick(string gridName, int row)
        {
            DataGridView grid = Find<DataGridView>(gridName);
            // Each row must hold exactly one check box cell.
            DataGridViewCheckBoxCell cell = grid.Rows[row].Cells.OfType<DataGridViewCheckBoxCell>().Single();
            // As a click does: the cell is current and in edit, and the grid commits it on leaving.
            grid.CurrentCell = cell;
            grid.BeginEdit(false);
            cell.Value = cell.TrueValue;
            grid.EndEdit();
        }

        private string[] Chain()
        {
            List<string> steps = new List<string>();
            // Follows NextStep links from FirstStep, so the result shows steps that check boxes
            // inserted or removed, not only the steps visited.
            for (StepPanel step = m_Wizard.FirstStep; null != step; step = step.NextStep)
            {
                steps.Add(step.GetType().Name);
            }
            return steps.ToArray();
        }

        private void StartFlow(string radioButtonName)
        {
            Find<RadioButton>(radioButtonName).Checked = true;
            m_Wizard.GotoNextStep();
        }

        private void EnterNewAgency()
        {
            // Fills the agency name, tax label, reporting period (index 1, sent as ReportingPeriod
            // 1) and tax name, then ends on ApplicationOfTaxStep.
            StartFlow("m_AddNewTaxAndAgencyFlowRadioButton");
            Type("m_AgencyNameTextBox", "Green Levy Office", false);
            Type("m_TaxLabelTextBox", "GL", false);
            Find<ComboBox>("m_ReportingPeriodComboBox").SelectedIndex = 1;
            Type("m_TaxNameTextBox", "Green Levy");
        }

        [Fact]
        public void AddAnotherRate_SendsAgencyItemsAndCode()
        {
            StartFlow("m_AddAnotherRateForExistingTaxFlowRadioButton");
            // Moving on with no agency picked shows the no-agency message once and stays on the
            // step.
            m_Wizard.GotoNextStep();
            Assert.Equal(Resources.ERR_MSG_NO_AGENCY_SELECTED, m_Host.Messages.Single());
            ComboBox agencies = Find<ComboBox>("m_AgencyComboBox");
            Assert.Equal(new[] { Resources.DEFAULT_SALES_TAX_AGENCY, "Receiver General", "Ministry of Finance" },
                agencies.Items.Cast<object>().Select(item => item.ToString()));
            agencies.SelectedIndex = 2;
            m_Wizard.GotoNextStep();
            Type("m_TaxNameTextBox", "PST Reduced");
            // The rate is typed twice, once on the sales rate step and once on the purchases rate
            // step.
            Type("m_TaxRateTextBox", "4");
            Type("m_TaxRateTextBox", "4");
            Type("m_NewTaxCodeTextBox", "PR");
            Assert.IsType<NewTaxSummaryStep>(m_Wizard.CurrentStep);
            // Finishing on the summary sends exactly one payload and closes the form once.
            m_Wizard.GotoNextStep();

            Assert.Equal("<AddAnotherRateForExistingTaxFlow><TaxAgency Name=\"Ministry of Finance\" ExportableID=\"202\" /><Items>" +
                "<TaxItem Name=\"PST Reduced (Purchases)\" Description=\"PST Reduced (Purchases)\" Rate=\"4\" IsPercent=\"True\" ReturnLineID=\"12\" />" +
                "<TaxItem Name=\"PST Reduced\" Description=\"PST Reduced\" Rate=\"4\" IsPercent=\"True\" ReturnLineID=\"11\" /></Items><Groups />" +
                "<Codes><SalesTaxCode Code=\"PR\" Description=\"PST Reduced\"><PurchasesTaxItem Name=\"PST Reduced (Purchases)\" ExportableID=\"0\" />" +
                "<SalesTaxItem Name=\"PST Reduced\" ExportableID=\"0\" /></SalesTaxCode></Codes></AddAnotherRateForExistingTaxFlow>", m_Host.Sent.Single());
            Assert.Equal(1, m_Host.CloseCount);
        }

        [Fact]
        public void AddNewTaxAndAgency_SendsAccountsAgencyItemsGroupsAndCodes()
        {
            // A cash application method shows up as IsTaxAppMethodAccrual False in the sent
            // agency.
            m_Host.ApplicationMethod = "<application_method accrual=\"false\"/>";
            EnterNewAgency();
            // Neither collect nor pay is ticked yet, so moving on shows the cannot-create-items
            // message and stays on the step.
            m_Wizard.GotoNextStep();
            Assert.Equal(Resources.ERR_MSG_CANNOT_CREATE_TAX_ITEMS, m_Host.Messages.Single());
            Find<CheckBox>("m_CollectTaxOnSaleCheckBox").Checked = true;
            Find<CheckBox>("m_PayTaxOnPurchaseCheckBox").Checked = true;
            // Account number 2350 goes on the new Sales Tax Payable account, which is typed 7 with
            // an opening balance of 0 as of today.
            Type("m_AccountNumberTextBox", "2350");
            Type("m_TaxRateTextBox", "2");
            Type("m_TaxRateTextBox", "2");
            // The first code uses this rate alone; ticking make-another inserts a second code step
            // before the summary.
            Find<RadioButton>("m_ThisTaxRateAloneRadioButton").Checked = true;
            Type("m_NewTaxCodeTextBox", "GL", false);
            Find<CheckBox>("m_MakeAnotherTaxCodeCheckBox").Checked = true;
            m_Wizard.GotoNextStep();
            // The second code combines the new rate with the code in row 0 of the table. The
            // payload shows that code is G, so GLG and GLG (Purchases) gain GST and GST
            // (Purchases) with their ids 401 and 402.
            Find<RadioButton>("m_ThisTaxRatePlusOthersRadioButton").Checked = true;
            Tick("m_TaxCodesTable", 0);
            Type("m_NewTaxCodeTextBox", "GLG");
            m_Wizard.GotoNextStep();

            Assert.Equal("<AddNewTaxAndAgencyFlow><Accounts><Account Name=\"Sales Tax Payable\" Number=\"2350\" OpeningBalance=\"0\" AsOf=\"" +
                DateTime.Today.ToShortDateString() + "\" AccountType=\"7\" /></Accounts>" +
                "<TaxAgency Name=\"Green Levy Office\" ExportableID=\"0\" SalesAccount=\"Sales Tax Payable\" TaxLabel=\"GL\" PrintOnChequeAs=\"\" IsTaxOnTax=\"False\"" +
                " TaxAgencyNumber=\"\" ReturnID=\"0\" ReportingPeriod=\"1\" ReportingPeriodEnding=\"14\" IsTaxAppMethodAccrual=\"False\" /><Items>" +
                "<TaxItem Name=\"Green Levy (Purchases)\" Description=\"Green Levy (Purchases)\" Rate=\"2\" IsPercent=\"True\" ReturnLineID=\"2\" />" +
                "<TaxItem Name=\"Green Levy\" Description=\"Green Levy\" Rate=\"2\" IsPercent=\"True\" ReturnLineID=\"1\" /></Items><Groups>" +
                "<SalesTaxGroup Name=\"GLG (Purchases)\" Description=\"Green Levy (Purchases)\"><TaxItem Name=\"Green Levy (Purchases)\" ExportableID=\"0\" />" +
                "<TaxItem Name=\"GST (Purchases)\" ExportableID=\"402\" /></SalesTaxGroup><SalesTaxGroup Name=\"GLG\" Description=\"Green Levy\">" +
                "<TaxItem Name=\"Green Levy\" ExportableID=\"0\" /><TaxItem Name=\"GST\" ExportableID=\"401\" /></SalesTaxGroup></Groups><Codes>" +
                "<SalesTaxCode Code=\"GL\" Description=\"Green Levy\"><PurchasesTaxItem Name=\"Green Levy (Purchases)\" ExportableID=\"0\" />" +
                "<SalesTaxItem Name=\"Green Levy\" ExportableID=\"0\" /></SalesTaxCode><SalesTaxCode Code=\"GLG\" Description=\"Green Levy - G\">" +
                "<PurchasesTaxItem Name=\"GLG (Purchases)\" ExportableID=\"0\" /><SalesTaxItem Name=\"GLG\" ExportableID=\"0\" /></SalesTaxCode></Codes>" +
                "</AddNewTaxAndAgencyFlow>", m_Host.Sent.Single());
        }

        [Fact]
        public void TaxApplicationAndAnotherCodeBoxes_InsertAndRemoveSteps()
        {
            EnterNewAgency();
            Find<CheckBox>("m_PayTaxOnPurchaseCheckBox").Checked = true;
            Find<CheckBox>("m_CollectTaxOnSaleCheckBox").Checked = true;
            // With both boxes ticked, the chain has a sales rate step and a purchases rate step.
            Assert.Equal(new[] { "IntroductionStep", "CreateNewTaxAgencyStep", "ApplicationOfTaxStep", "EnterSalesRateStep",
                "EnterPurchasesRateStep", "CreateNewTaxCodeStep", "NewTaxSummaryStep" }, Chain());
            // Unticking collect takes the sales rate step out of the chain at once, before any
            // step is visited.
            Find<CheckBox>("m_CollectTaxOnSaleCheckBox").Checked = false;
            Assert.Equal(new[] { "IntroductionStep", "CreateNewTaxAgencyStep", "ApplicationOfTaxStep",
                "EnterPurchasesRateStep", "CreateNewTaxCodeStep", "NewTaxSummaryStep" }, Chain());

            // Moves from ApplicationOfTaxStep to the purchases rate step.
            m_Wizard.GotoNextStep();
            Type("m_TaxRateTextBox", "2");
            Type("m_NewTaxCodeTextBox", "GL", false);
            CheckBox anotherCode = Find<CheckBox>("m_MakeAnotherTaxCodeCheckBox");
            anotherCode.Checked = true;
            // Ticking make-another inserts a second code step and unticking removes it; no message
            // is shown along the way.
            Assert.Equal(2, Chain().Count(step => step == "CreateNewTaxCodeStep"));
            anotherCode.Checked = false;
            Assert.Equal(1, Chain().Count(step => step == "CreateNewTaxCodeStep"));
            Assert.Empty(m_Host.Messages);
        }

        [Fact]
        public void SeveralReturnLines_MakeATaxGroupWithItemNamesWithin20Characters()
        {
            StartFlow("m_AddAnotherRateForExistingTaxFlowRadioButton");
            // Index 1 is Receiver General, whose return offers several lines to tick.
            Find<ComboBox>("m_AgencyComboBox").SelectedIndex = 1;
            m_Wizard.GotoNextStep();
            Type("m_TaxNameTextBox", "Reduced GST Rate");
            Tick("m_MultipleReturnLineSelectTable", 0);
            // Ticking two return lines makes the sales item a group with one item per line.
            Tick("m_MultipleReturnLineSelectTable", 1);
            Type("m_TaxRateTextBox", "3");

            TaxGroup group = Assert.IsType<TaxGroup>(m_Wizard.SelectedTaxCode.SalesTaxItem);
            Assert.Equal("Reduced GST Rate", group.Name);
            // Each generated item name is cut to fit within 20 characters; only the first line's
            // item gets the typed rate of 3, and the other gets 0.
            Assert.Equal(new[] { "Reduced G(103: 101%)", "from Import~]: 101%)" }, group.TaxItems.Select(item => item.Name));
            Assert.Equal(new[] { 3.0, 0.0 }, group.TaxItems.Select(item => item.Rate));
            Assert.IsType<EnterPurchasesRateStep>(m_Wizard.CurrentStep);
        }

        [Fact]
        public void UntickingCollectOnSales_DropsTheSalesItemAlreadyEntered()
        {
            EnterNewAgency();
            Find<CheckBox>("m_CollectTaxOnSaleCheckBox").Checked = true;
            Find<CheckBox>("m_PayTaxOnPurchaseCheckBox").Checked = true;
            m_Wizard.GotoNextStep();
            Type("m_TaxRateTextBox", "2");
            // Two steps back returns to ApplicationOfTaxStep, where unticking collect drops the
            // sales item already entered on the sales rate step.
            m_Wizard.GotoPreviousStep();
            m_Wizard.GotoPreviousStep();
            Find<CheckBox>("m_CollectTaxOnSaleCheckBox").Checked = false;

            Assert.Null(m_Wizard.SelectedTaxCode.SalesTaxItem);
        }
    }
}
