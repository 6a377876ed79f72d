/*
 * Tests for the sales tax code wizard that drive it as a user would: they set radio buttons, combo
 * boxes and text boxes, then step with GotoNextStep and GotoPreviousStep. Each test builds its own
 * wizard over the m_App test application. Permissions and data are set on m_App before the wizard
 * is constructed. After the wizard acts, the test reads the messages, help topics, commands, sent
 * XML and close count that m_App recorded. A few tests call the wizard's permission, agency, name
 * and error-parsing members directly.
 */
using System.Linq;
using System.Windows.Forms;
using Intuit.FenriVex.TaxCenter.UI.Properties;
using Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard;
using Intuit.FenriVex.UTM;
using Xunit;
using Flows = Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard.TaxCodeSetupWizard.WizardFlows;

namespace TaxCenterUI.Tests
{
    public class WizardTests
    {
        /// <summary>
        /// Grants all four flow permissions, so a theory row using it enables or disables flows
        /// through its data alone.
        /// </summary>
        private const string AllowAll = "<permissions><provincial_taxes access=\"true\"/><change_tax_rate access=\"true\"/>" +
            "<new_sales_tax_code access=\"true\"/><new_agency_and_sales_tax_code access=\"true\"/></permissions>";
        /// <summary>
        /// The order matches the character positions of the theories' T/F strings and the Flows
        /// array in the permission test; index 0 is the provincial flow and index 1 is the
        /// change-rate flow.
        /// </summary>
        private static readonly string[] FlowButtons = { "m_AddProvicialTaxFlowRadioButton", "m_ChangeRateOfExistingTaxFlowRadioButton",
            "m_AddAnotherRateForExistingTaxFlowRadioButton", "m_AddNewTaxAndAgencyFlowRadioButton" };

        /// <summary>
        /// xUnit creates a new class instance for each test, so every test starts from a fresh
        /// application and its own recorded lists.
        /// </summary>
        private readonly TestApplication m_App = new TestApplication();

        /// <summary>
        /// Searches the whole control tree. Assert.Single fails when the name is missing or used
        /// twice, so a renamed or duplicated control breaks the test here rather than later.
        /// </summary>
        private static T Find<T>(Control root, string name) where T : Control
        {
            return Assert.IsAssignableFrom<T>(Assert.Single(root.Controls.Find(name, true)));
        }

        /// <summary>
        /// Sets Text directly, without keystrokes; any checks run only when the wizard next steps.
        /// </summary>
        private static void Type(Control root, string name, string text)
        {
            Find<TextBox>(root, name).Text = text;
        }

        /// <summary>
        /// Opens the wizard and walks the change-rate flow to the rates of the code at codeIndex;
        /// only visible codes with a visible item are offered.
        /// </summary>
        private TaxCodeSetupWizard ToRates(int codeIndex)
        {
            TaxCodeSetupWizard wizard = new TaxCodeSetupWizard(m_App);
            // Index 1 selects the change-rate flow.
            Find<RadioButton>(wizard, FlowButtons[1]).Checked = true;
            wizard.GotoNextStep();
            ComboBox codes = Find<ComboBox>(wizard, "m_TaxCodeCollectionComboBox");
            // The code list must be exactly G, GP, Z, so codeIndex 0 means G and 1 means GP.
            Assert.Equal(new[] { "G", "GP", "Z" }, codes.Items.Cast<SalesTaxCode>().Select(code => code.CodeName));
            codes.SelectedIndex = codeIndex;
            wizard.GotoNextStep();
            Assert.IsType<ModifyTaxRateStep>(wizard.CurrentStep);
            return wizard;
        }

        /// <summary>
        /// Each character of the last argument is one flow button, and 'T' means enabled. The third
        /// row has no codes, so both flows that work on existing codes are disabled. In the fourth
        /// row the only code is hidden, and that row gives the same result.
        /// </summary>
        [Theory]
        [InlineData(AllowAll, null, "TTTT")]
        [InlineData("<permissions><provincial_taxes access=\"true\"/><change_tax_rate access=\"false\"/><new_sales_tax_code access=\"true\"/>" +
            "<new_agency_and_sales_tax_code access=\"true\"/></permissions>", null, "TFTT")]
        [InlineData(AllowAll, "<SalesTaxConfiguration/>", "TFFT")]
        [InlineData(AllowAll, "<SalesTaxConfiguration><SalesTaxCodes><SalesTaxCode Id=\"1\" Name=\"H\" IsHidden=\"true\"/></SalesTaxCodes></SalesTaxConfiguration>", "TFFT")]
        public void Open_ShowsIntroductionWithFlowsEnabledByPermissionsAndData(string permissions, string data, string enabled)
        {
            m_App.Permissions = permissions;
            // A null row keeps the application's default data.
            m_App.Data = data ?? m_App.Data;
            TaxCodeSetupWizard wizard = new TaxCodeSetupWizard(m_App);

            Assert.IsType<IntroductionStep>(wizard.CurrentStep);
            for (int i = 0; i < FlowButtons.Length; i++)
            {
                RadioButton button = Find<RadioButton>(wizard, FlowButtons[i]);
                Assert.Equal('T' == enabled[i], button.Enabled);
                Assert.False(button.Checked);
            }
        }

        [Fact]
        public void Open_WithoutAProxyAllowsNoFlow()
        {
            // Built without an application, so no permissions can be read and every flow stays
            // disabled.
            TaxCodeSetupWizard wizard = new TaxCodeSetupWizard();

            Assert.IsType<IntroductionStep>(wizard.CurrentStep);
            Assert.All(FlowButtons, name => Assert.False(Find<RadioButton>(wizard, name).Enabled));
        }

        [Fact]
        public void NextWithNoFlow_WarnsAndStays()
        {
            TaxCodeSetupWizard wizard = new TaxCodeSetupWizard(m_App);
            // No radio button is checked here.
            wizard.GotoNextStep();

            Assert.Equal(new[] { Resources.ERR_MSG_NO_FLOW_SELECTED }, m_App.Messages);
            Assert.IsType<IntroductionStep>(wizard.CurrentStep);
            Assert.Equal(Flows.None, wizard.ActiveFlow);
        }

        [Fact]
        public void HelpShowsTheStepsOrTheWizardsTopic_CancelCloses()
        {
            // The wizard ends on ModifyTaxRateStep. Two back steps lead from there through the
            // code-choice step to the introduction. So the first help topic belongs to the rates
            // step and the second to the wizard.
            TaxCodeSetupWizard wizard = ToRates(0);
            wizard.ShowHelp();
            wizard.GotoPreviousStep();
            wizard.GotoPreviousStep();
            wizard.ShowHelp();
            wizard.Cancelled();

            Assert.Equal(new[] { "qbw:help?topic=change_tax_rate", "qbw:help?topic=sales_tax_code_wizard" }, m_App.HelpShown);
            Assert.Equal(1, m_App.CloseCount);
        }

        [Fact]
        public void ProvincialFinish_SendsCreateSalesTaxAndCloses()
        {
            TaxCodeSetupWizard wizard = new TaxCodeSetupWizard(m_App);
            // From the introduction, Next on the provincial flow finishes at once: it issues a
            // command and closes, with no further steps.
            Find<RadioButton>(wizard, FlowButtons[0]).Checked = true;
            wizard.GotoNextStep();

            Assert.Equal(new[] { "qbw:create_sales_tax" }, m_App.Commands);
            Assert.Equal(1, m_App.CloseCount);
        }

        [Fact]
        public void ChangeRate_SendsOnlyTheChangedItemWithItsNewRateAndName()
        {
            // Code G. Rate box 1 goes from its old value to 6, and the next step renames item 4.
            // Only that changed item, id 401, is sent, carrying both its new name and its new
            // rate.
            TaxCodeSetupWizard wizard = ToRates(0);
            Type(wizard, "m_NewRateTextBox1", "6");
            wizard.GotoNextStep();
            Type(wizard, "m_ItemNameTextBox4", "GST 6%");
            wizard.GotoNextStep();
            Assert.IsType<TaxRateChangeSummaryStep>(wizard.CurrentStep);
            wizard.GotoNextStep();

            Assert.Equal(new[] { "<changetaxitemratesflow><item exportable_id=\"401\" name=\"GST 6%\" rate=\"6\" is_percent=\"True\" /></changetaxitemratesflow>" }, m_App.Sent);
            Assert.Equal(1, m_App.CloseCount);
            Assert.Empty(m_App.Messages);
        }

        [Fact]
        public void ChangeRate_BackAndAnotherCodeDropsTheEarlierChanges()
        {
            TaxCodeSetupWizard wizard = ToRates(0);
            Type(wizard, "m_NewRateTextBox1", "6");
            wizard.GotoNextStep();
            // Two back steps return to the code choice; choosing GP must discard the rate typed
            // for G.
            wizard.GotoPreviousStep();
            wizard.GotoPreviousStep();
            Find<ComboBox>(wizard, "m_TaxCodeCollectionComboBox").SelectedIndex = 1;
            wizard.GotoNextStep();
            // Box 1 shows GP's current "5%", not the 6 typed earlier, so the earlier changes are
            // gone.
            Assert.Equal("5%", Find<TextBox>(wizard, "m_NewRateTextBox1").Text);
            Type(wizard, "m_NewRateTextBox2", "8");
            Type(wizard, "m_NewRateTextBox4", "8");
            wizard.GotoNextStep();
            Type(wizard, "m_SalesGroupDescriptionTextBox", "GST and PST at 8%");
            wizard.GotoNextStep();
            // The first Next reaches the summary and the second sends the changes. The sent XML
            // holds the group with its new description and items 403 and 404 only; unchanged box 1
            // and the dropped G change are absent.
            wizard.GotoNextStep();

            Assert.Equal(new[] { "<changetaxitemratesflow><salestaxgroup exportable_id=\"451\" description=\"GST and PST at 8%\" />" +
                "<item exportable_id=\"403\" rate=\"8\" is_percent=\"True\" /><item exportable_id=\"404\" rate=\"8\" is_percent=\"True\" />" +
                "</changetaxitemratesflow>" }, m_App.Sent);
        }

        /// <summary>
        /// The message argument is a resource key, or literal text when no resource has that name.
        /// The rows cover a blank rate, a bad character, a rate over the allowed maximum, a rate
        /// equal to the current 5%, a blank group name, a blank item name and a refused name.
        /// </summary>
        [Theory]
        [InlineData("m_NewRateTextBox1", "", "ERR_MSG_RATE_FIELD_BLANK")]
        [InlineData("m_NewRateTextBox1", "6x", "ERR_MSG_INVALID_CHAR")]
        [InlineData("m_NewRateTextBox1", "100000000", "W_MAXIMUM_ALLOWED_BALTYPE_DEC")]
        [InlineData("m_NewRateTextBox1", "5", "ERR_MSG_NO_RATE_CHANGE")]
        [InlineData("m_SalesGroupNameTextBox", "", "ERR_MSG_GROUP_NAME_FIELD_BLANK")]
        [InlineData("m_ItemNameTextBox4", "", "ERR_MSG_TAX_NAME_FIELD_BLANK")]
        [InlineData("m_ItemNameTextBox4", "GST 8%", "Name in use")]
        public void ChangeRate_ErrorShowsItsMessageAndStays(string box, string text, string message)
        {
            // The application refuses "GST 8%", so the last row expects the refusal's text "Name
            // in use".
            m_App.RefusedNames.Add("GST 8%");
            TaxCodeSetupWizard wizard = ToRates(1);
            // Rows for later steps first make a valid change (box 1 to 8) so the wizard moves past
            // the rates step.
            if (!box.StartsWith("m_NewRate"))
            {
                Type(wizard, "m_NewRateTextBox1", "8");
                wizard.GotoNextStep();
            }
            // Records the step before the failing Next so the test can check the wizard did not
            // move.
            System.Type step = wizard.CurrentStep.GetType();
            Type(wizard, box, text);
            wizard.GotoNextStep();

            string expected = Resources.ResourceManager.GetString(message) ?? message;
            // Exactly one message must appear. Only the text before the first '{' is compared,
            // because format placeholders are filled in the message shown.
            Assert.StartsWith(expected.Split('{')[0], Assert.Single(m_App.Messages));
            Assert.Equal(step, wizard.CurrentStep.GetType());
        }

        /// <summary>
        /// Row one: a missing access attribute is not permitted, "1" counts as permitted and
        /// "false" does not. Row two: after "yes", that flow and every later one are reported not
        /// permitted, even where "true" follows. Row three: a document without permissions permits
        /// nothing.
        /// </summary>
        [Theory]
        [InlineData("<permissions><provincial_taxes/><change_tax_rate access=\"1\"/><new_sales_tax_code access=\"true\"/>" +
            "<new_agency_and_sales_tax_code access=\"false\"/></permissions>", "FTTF")]
        [InlineData("<permissions><provincial_taxes access=\"true\"/><change_tax_rate access=\"yes\"/><new_sales_tax_code access=\"true\"/>" +
            "<new_agency_and_sales_tax_code access=\"true\"/></permissions>", "TFFF")]
        [InlineData("<rights/>", "FFFF")]
        public void Permissions_MissingOrBadValuesLeaveFlowsNotPermitted(string permissions, string expected)
        {
            m_App.Permissions = permissions;
            TaxCodeSetupWizard wizard = new TaxCodeSetupWizard(m_App);

            // Same order as FlowButtons.
            Flows[] flows = { Flows.AddProvincialTaxFlow, Flows.ChangeRateOfExistingTaxFlow, Flows.AddAnotherRateForExistingTaxFlow, Flows.AddNewTaxAndAgencyFlow };
            for (int i = 0; i < flows.Length; i++)
            {
                Assert.Equal('T' == expected[i], wizard.UserHasPermissionForFlow(flows[i]));
            }
        }

        /// <summary>
        /// A numeric Number parses and yields its Description, except that the second row's number
        /// gives a null description while still parsing. A non-numeric Number, a missing Error or
        /// non-XML text returns false with null output.
        /// </summary>
        [Theory]
        [InlineData("<Response><Error Number=\"1\" Description=\"Name in use\"/></Response>", true, "Name in use")]
        [InlineData("<Response><Error Number=\"-2147418113\" Description=\"Unexpected\"/></Response>", true, null)]
        [InlineData("<Response><Error Number=\"one\" Description=\"Name in use\"/></Response>", false, null)]
        [InlineData("<Response/>", false, null)]
        [InlineData("not xml", false, null)]
        public void TryParseErrorXML_ReadsTheErrorDescription(string input, bool parsed, string description)
        {
            string output;
            Assert.Equal(parsed, TaxCodeSetupWizard.TryParseErrorXML(input, out output));
            Assert.Equal(description, output);
        }

        [Fact]
        public void NewTaxName_IsCutToTwentyCharacters()
        {
            TaxCodeSetupWizard wizard = new TaxCodeSetupWizard(m_App);
            // 23 characters are cut to the first 20: "Provincial Harbour L".
            wizard.NewTaxName = "Provincial Harbour Levy";

            Assert.Equal("Provincial Harbour L", wizard.NewTaxName);
        }

        [Theory]
        [InlineData("Receiver General", true, true)]
        [InlineData("Municipal Tax Office", false, false)]
        [InlineData("Harbour Levy Board", true, false)]
        [InlineData(null, false, true)]
        public void Agency_CanCreateItemsByAccountsNewAgencyFlagsOrItems(string agencyName, bool sales, bool purchases)
        {
            // The harbour board keeps no account: only its item on a sales line lets it take one.
            m_App.Data = m_App.Data.Replace(" SalesAccount=\"304\"", "");
            // With that account removed, the rows show the harbour board can still create a sales
            // item but not a purchase item.
            TaxCodeSetupWizard wizard = new TaxCodeSetupWizard(m_App);
            // A null name builds an unsaved new agency that pays tax on purchases. The expected
            // result is that it may create a purchase item but not a sales item.
            SalesTaxAgency agency = (null == agencyName)
                ? new SalesTaxAgency { IsNewAgency = true, PayTaxOnPurchases = true }
                : wizard.SalesTaxInfo.TaxAgencies[agencyName];

            Assert.Equal(sales, wizard.AgencyCanCreateSalesTaxItem(agency));
            Assert.Equal(purchases, wizard.AgencyCanCreatePurchaseTaxItem(agency));
        }

        [Fact]
        public void FlowChange_RemovesEveryStepButTheIntroduction()
        {
            TaxCodeSetupWizard wizard = new TaxCodeSetupWizard(m_App);
            Find<RadioButton>(wizard, FlowButtons[1]).Checked = true;
            wizard.GotoNextStep();
            // Keeps the code-choice step so the test can check it is later removed from the
            // wizard's controls.
            Control chooseStep = wizard.CurrentStep;
            wizard.GotoPreviousStep();
            // Changing the flow after visiting a later step must remove that step and leave the
            // introduction with no next step.
            Find<RadioButton>(wizard, FlowButtons[0]).Checked = true;

            Assert.Same(wizard.FirstStep, wizard.CurrentStep);
            Assert.Null(wizard.CurrentStep.NextStep);
            Assert.DoesNotContain(chooseStep, wizard.Controls.Cast<Control>());
        }
    }
}
