/*
 * A Windows Forms wizard that lets a user change tax rates, add another rate for an existing tax,
 * or add a new tax and agency, and then sends the result to a host application as XML.
 * Construction reads per-flow permissions from the host and shows only the introduction step.
 * Setting ActiveFlow discards every step after the introduction and adds the steps for the chosen
 * flow. The steps and the write-back helpers share state through the wizard's Data cache, keyed by
 * DataIds. Finished builds the XML for the active flow from that cache and hands it to the host
 * with SetData, closing the form only when the host reports success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;

using Intuit.FenriVex.UI.CustomControls;
using Intuit.FenriVex.UI.CustomControls.Wizard;
using Intuit.FenriVex.UI.InterOpUtils;
using Intuit.FenriVex.UTM;

namespace Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard
{
    /// <summary>
    /// Every call to the host goes through HostApplication, which throws when no proxy was given,
    /// so only the proxy constructor gives a wizard that can load data, finish, cancel or show
    /// help.
    /// </summary>
    public class TaxCodeSetupWizard : Wizard
    {
        #region Enums
        /// <summary>
        /// Keys into the wizard's Data cache; steps store user input under these keys, and the
        /// write-back helpers and the Selected… properties read it back.
        /// </summary>
        internal enum DataIds
        {
            /// <summary>
            /// Holds a Dictionary&lt;String, RateChangeWrapper&gt;;
            /// GetXmlForChangeRateOfExistingTaxFlow needs it and writes only the entries whose
            /// HasChanged is true.
            /// </summary>
            TAX_ITEM_RATE_CHANGES,
            SELECTED_TAX_CODE,
            SALES_TAX_CODE_DESCRIPTION,
            SALES_GROUP_NAME,
            SALES_GROUP_DESCRIPTION,
            PURCHASES_GROUP_NAME,
            PURCHASES_GROUP_DESCRIPTION,
            NEW_TAX_NAME,
            /// <summary>
            /// Holds a Dictionary&lt;String, SalesTaxCode&gt;; AddXmlForNewGroupsAndCodes reads it
            /// without a presence check, so both add flows need it set before Finished.
            /// </summary>
            NEW_TAX_CODES,
            SELECTED_AGENCY,
            /// <summary>
            /// Holds a Dictionary&lt;String, Account&gt;; if it is absent, the new-agency XML still
            /// gets an empty Accounts element.
            /// </summary>
            AGENCY_ACCOUNTS,
        }

        /// <summary>
        /// Request ids passed to IApplicationProxy.GetData as int; the explicit values are what the
        /// host receives, so they must not be renumbered.
        /// </summary>
        internal enum GetDataRequestId
        {
            SALES_TAX_INFORMATION = 1,
            SALES_TAX_PERMISSIONS = 10,
            SALES_TAX_APPLICATION_METHOD = 20,
        }

        /// <summary>
        /// The flow chosen on the introduction step; it picks the steps added in
        /// OnActiveFlowChanged and the write-back done in Finished.
        /// </summary>
        protected internal enum WizardFlows
        {
            /// <summary>
            /// Default value of ActiveFlow; it has no entry in UserPermissions, so
            /// UserHasPermissionForFlow(None) is always false.
            /// </summary>
            None,
            /// <summary>
            /// Adds no steps in OnActiveFlowChanged; Finished handles it by asking the host to run
            /// a command instead of sending XML.
            /// </summary>
            AddProvincialTaxFlow,
            ChangeRateOfExistingTaxFlow,
            AddAnotherRateForExistingTaxFlow,
            AddNewTaxAndAgencyFlow,
        }

        #endregion

        #region WndProc Method
        private const int _VK_TAB = 0x9;
        private const int _VK_SHIFT = 0x10;
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WM_SYSKEYUP = 0x105;

        /// <summary>
        /// Takes over Tab key-down messages so focus moves between the wizard's controls, apart
        /// from the custom DataGridView, which is left to the normal handling.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            if ((WM_KEYDOWN == msg.Msg) &&
                (_VK_TAB == ((Int32)msg.WParam)))
            {
                // Focus moves backward only when LParam equals _VK_SHIFT; any other LParam moves
                // it forward.
                Boolean SelectingNext = (_VK_SHIFT != ((Int32)msg.LParam));
                // With no active control found, the message goes to the base handler unchanged.
                Control CurrentControl = Util.FindActiveControl(this);
                if (null != CurrentControl)
                {
                    // A focused custom grid is skipped here, so Tab reaches base.WndProc and the
                    // grid handles it.
                    Intuit.FenriVex.UI.CustomControls.DataGridView CurrentDgv = CurrentControl as Intuit.FenriVex.UI.CustomControls.DataGridView;
                    if (null == CurrentDgv)
                    {
                        // The arguments ask for tab stops only, include nested controls, and wrap
                        // from the last control back to the first.
                        if (this.SelectNextControl(CurrentControl, SelectingNext, true, true, true))
                        {
                            // A non-zero Result marks the message as handled, which keeps it away
                            // from base.WndProc below.
                            msg.Result = new IntPtr(1);
                        }
                    }
                }
            }
            // Only messages not handled above reach the base window procedure; for other messages
            // Result is expected to be zero on entry.
            if (IntPtr.Zero == msg.Result)
            {
                base.WndProc(ref msg);
            }
        }
        #endregion Methods
        #region Constructors
        /// <summary>
        /// Has no host proxy: the permissions read in Initialize is skipped, and any later use of
        /// HostApplication throws.
        /// </summary>
        public TaxCodeSetupWizard()
        {
            Initialize();
        }

        /// <summary>
        /// Stores the proxy before Initialize runs, because Initialize reads permissions from it.
        /// </summary>
        public TaxCodeSetupWizard(IApplicationProxy hostApplication)
        {
            HostApplication = hostApplication;
            Initialize();
        }

        /// <summary>
        /// The UI culture must be set before InitializeComponent, because the
        /// ComponentResourceManager there looks up resources by the thread's current UI culture.
        /// </summary>
        private void Initialize()
        {
            // Set the UI culture for the current thread to en-GB.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-GB");

            // Read user permissions data from host application
            String xmlUserPermissions;
            // Without a proxy (the parameterless constructor), if the host gives no permission data,
            // or if the XML fails to parse, every flow stays at the default of false from
            // UserPermissions.
            if (null != m_HostApplication && HostApplication.GetData((int)GetDataRequestId.SALES_TAX_PERMISSIONS, out xmlUserPermissions))
            {
                // A load or parse failure is only logged; permissions parsed before the failure
                // keep their values and the rest stay false.
                try
                {
                    XmlDocument UserPermissions = new XmlDocument();
                    UserPermissions.LoadXml(xmlUserPermissions);
                    ParseUserPermissionsFromXML(UserPermissions);
                }
                catch (Exception e)
                {
                    Operations.Manager.SEVERE_ERROR_MSG("Exception: {0}", e.ToString());
                }
            }

            // Creates m_TaxIntroductionStep, so the two assignments below must come after it.
            InitializeComponent();

            // The introduction step starts as both the first and the current step; flow steps are
            // added later, when ActiveFlow changes.
            FirstStep = m_TaxIntroductionStep;
            CurrentStep = m_TaxIntroductionStep;
        }
        #endregion


        #region Events and Event Handlers
        /// <summary>
        /// Raised after RefreshContent loads fresh data from the host into SalesTaxInfo.
        /// </summary>
        internal event EventHandler TaxCodeDataChanged;
        /// <summary>
        /// Raised after OnActiveFlowChanged has rebuilt the step list, so handlers see the new
        /// flow's steps.
        /// </summary>
        internal event EventHandler ActiveFlowChanged;
        
        /// <summary>
        /// Called from the ActiveFlow setter only when the value changes; each flow gets new step
        /// instances, so input held in the previous flow's step panels is dropped.
        /// </summary>
        protected virtual void OnActiveFlowChanged(Object sender, EventArgs e)
        {
            // WinForms counts nested SuspendLayout calls, so the suspend inside
            // RemoveAllStepsExcept does not resume layout early; layout runs once, at the
            // ResumeLayout below.
            SuspendLayout();

            // Remove all the steps (except the introduction step) from the wizard
            RemoveAllStepsExcept(m_TaxIntroductionStep);

            // None and AddProvincialTaxFlow add no steps and leave only the introduction step; the
            // other flows add four, six and four steps, in the order written.
            switch (ActiveFlow)
            {
                // Edits an existing code: choose the code, change item rates, change names and
                // descriptions, then review the summary.
                case WizardFlows.ChangeRateOfExistingTaxFlow:
                    AddStep(new ChooseTaxCodeStep());
                    AddStep(new ModifyTaxRateStep());
                    AddStep(new ModifyNamesAndDescriptionsStep());
                    AddStep(new TaxRateChangeSummaryStep());
                    break;

                // CreateNewTaxCodeStep and NewTaxSummaryStep are shared with the new-agency flow;
                // both flows write their result through AddXmlForNewPurchasesSalesItems and
                // AddXmlForNewGroupsAndCodes.
                case WizardFlows.AddAnotherRateForExistingTaxFlow:
                    AddStep(new ChooseAgencyStep());
                    AddStep(new SpecifyTaxNameStep());
                    AddStep(new EnterSalesRateStep());
                    AddStep(new EnterPurchasesRateStep());
                    AddStep(new CreateNewTaxCodeStep());
                    AddStep(new NewTaxSummaryStep());
                    break;

                // Starts by creating an agency instead of choosing one;
                // GetXmlForAddNewTaxAndAgencyFlow writes out that agency's full settings.
                case WizardFlows.AddNewTaxAndAgencyFlow:
                    AddStep(new CreateNewTaxAgencyStep());
                    AddStep(new ApplicationOfTaxStep());
                    AddStep(new CreateNewTaxCodeStep());
                    AddStep(new NewTaxSummaryStep());
                    break;
            }

            // The event is raised only after layout resumes, so listeners see the finished step
            // list.
            ResumeLayout();

            if (null != ActiveFlowChanged)
            {
                ActiveFlowChanged(sender, e);
            }
        }

        /// <summary>
        /// Has no other logic; raising is done here so subclasses can override it.
        /// </summary>
        protected virtual void OnTaxCodeDataChanged(Object sender, EventArgs e)
        {
            if (null != TaxCodeDataChanged)
            {
                TaxCodeDataChanged(sender, e);
            }
        }
        #endregion


        #region Properties
        /// <summary>
        ///     Dictionary indicating whether the user has permission / rights to start a particular wizard flow.
        /// </summary>
        [Browsable(false)]
        protected internal Dictionary<WizardFlows, Boolean> UserPermissions
        {
            // The lazily built default lists all four real flows as false; None gets no entry.
            get
            {
                // Built on first access, so ParseUserPermissionsFromXML, which writes through the
                // indexer, always starts from these defaults.
                if (null == m_UserPermissions)
                {
                    // Set all the known flows as not permissible by default
                    m_UserPermissions = new Dictionary<WizardFlows, Boolean>();
                    m_UserPermissions.Add(WizardFlows.AddProvincialTaxFlow, false);
                    m_UserPermissions.Add(WizardFlows.ChangeRateOfExistingTaxFlow, false);
                    m_UserPermissions.Add(WizardFlows.AddAnotherRateForExistingTaxFlow, false);
                    m_UserPermissions.Add(WizardFlows.AddNewTaxAndAgencyFlow, false);
                }
                return m_UserPermissions;
            }
            set
            {
                // A replacement dictionary that lacks a flow makes UserHasPermissionForFlow report
                // it and return false for that flow.
                m_UserPermissions = value;
            }
        }
        Dictionary<WizardFlows, Boolean> m_UserPermissions;

        /// <summary>
        ///     Specifies the wizard flow that the user chose to perform.
        /// </summary>
        internal WizardFlows ActiveFlow
        {
            get { return m_ActiveFlow; }
            set
            {
                // Assigning the current flow again does nothing, so the steps and their entered
                // data are kept.
                if (m_ActiveFlow != value)
                {
                    m_ActiveFlow = value;
                    OnActiveFlowChanged(this, EventArgs.Empty);
                }
            }
        }
        WizardFlows m_ActiveFlow = WizardFlows.None;

        /// <summary>
        ///     Stores the proxy object which acts as tha communication/abstraction module between the host application and the wizard.
        /// </summary>
        internal IApplicationProxy HostApplication
		{
			get
			{
				// The null check turns use without a proxy into a NotImplementedException;
				// Initialize reads m_HostApplication directly to avoid this throw.
				if (null == m_HostApplication)
				{
					throw new System.NotImplementedException("Host application proxy should be set when wizard object is instantiated");
				}

				return m_HostApplication;
			}
            private set
            {
                // The field is set only when VERIFY_MSG returns true for the non-null check;
                // otherwise the previous proxy, or null, remains.
                if (Operations.Manager.VERIFY_MSG((null != value), "Cannot set host application proxy to null"))
                {
                    m_HostApplication = value;
                }
            }
        }
        IApplicationProxy m_HostApplication = null;

        /// <summary>
        ///     Stores the editable snapshot of the existing tax information configured in FenriVex. 
        ///     Different flows in the wizard present different sets of this information for editing / modification, or accept user input and add it to this information to be used to create tha data in FenriVex.
        /// </summary>
        [Browsable(false)]
        internal SalesTaxConfiguration SalesTaxInfo
        {
            get
            {
                // Created on first read and filled at once from the host; this ordering matters
                // because RefreshContent loads into the field and does not create it.
                if (null == m_SalesTaxInfo)
                {
                    m_SalesTaxInfo = new SalesTaxConfiguration();
                    RefreshContent();
                }
                return m_SalesTaxInfo;
            }
        }
        SalesTaxConfiguration m_SalesTaxInfo = null;

        /// <summary>
        ///     Gets or sets the agency that was selected by the user to add a new sales tax item for.
        /// </summary>
        [Browsable(false)]
        internal SalesTaxAgency SelectedAgency
        {
            get
            {
                SalesTaxAgency SelectedAgency = null;
                // Returns null when the key is missing or the stored object is not a
                // SalesTaxAgency.
                if (Data.ContainsKey(DataIds.SELECTED_AGENCY))
                {
                    SelectedAgency = Data[DataIds.SELECTED_AGENCY] as SalesTaxAgency;
                }
                return SelectedAgency;
            }
            set
            {
                // Null removes the key instead of storing null, so ContainsKey in other code means
                // a value is present.
                if (null == value)
                {
                    Data.Remove(DataIds.SELECTED_AGENCY);
                }
                else
                {
                    Data[DataIds.SELECTED_AGENCY] = value;
                }
            }
        }

        /// <summary>
        ///     Gets or sets the code that was selected by the user for some operation eg: editing of tax/tax group rate(s)
        /// </summary>
        [Browsable(false)]
        internal SalesTaxCode SelectedTaxCode
        {
            // Unlike SelectedAgency, a missing code also triggers a debug assertion, because the
            // write-back helpers dereference the result right away.
            get
            {
                SalesTaxCode SelectedTaxCode = null;
                if (Data.ContainsKey(DataIds.SELECTED_TAX_CODE))
                {
                    SelectedTaxCode = Data[DataIds.SELECTED_TAX_CODE] as SalesTaxCode;
                }
                // The assertion only reports; null is still returned to the caller.
                Operations.Manager.DBG_ASSERT_MSG((null != SelectedTaxCode), "Selected tax code has not been set in the wizard data cache.");
                return SelectedTaxCode;
            }
            set
            {
                if (null == value)
                {
                    Data.Remove(DataIds.SELECTED_TAX_CODE);
                }
                else
                {
                    Data[DataIds.SELECTED_TAX_CODE] = value;
                }
            }
        }

        /// <summary>
        /// The name of the new tax, stored in Data under NEW_TAX_NAME.
        /// </summary>
        [Browsable(false)]
        internal String NewTaxName
        {
            get
            {
                // A missing key gives String.Empty; a stored value that is not a string gives
                // null, since the cast uses as.
                String TaxName = String.Empty;
                if (Data.ContainsKey(DataIds.NEW_TAX_NAME))
                {
                    TaxName = Data[DataIds.NEW_TAX_NAME] as String;
                }
                Operations.Manager.DBG_ASSERT_MSG((false == String.IsNullOrEmpty(TaxName)), "Name for new tax has not been set in the wizard data cache.");
                return TaxName;
            }
            set
            {
                // Null or empty clears the entry, so the getter's assertion fires until a real
                // name is set.
                if (String.IsNullOrEmpty(value))
                {
                    Data.Remove(DataIds.NEW_TAX_NAME);
                }
                else
                {
                    String sNewTaxName = value;
                    // VERIFY reports an over-long name, and the value is still stored after
                    // truncation; for example, with a limit of 20, a 25-character name keeps its
                    // first 20 characters.
                    if (false == Operations.Manager.VERIFY(value.Length <= SpecifyTaxNameStep.MAX_TAX_NAME_LENGTH))
                    {
                        // Limit the new tax name to 20 characters
                        sNewTaxName = sNewTaxName.Substring(0, SpecifyTaxNameStep.MAX_TAX_NAME_LENGTH);
                    }
                    Data[DataIds.NEW_TAX_NAME] = sNewTaxName;
                }
            }
        }
        #endregion

        #region Common Utilities
        /// <summary>
        /// Reads the host's error XML and returns true when Response/Error has a Number attribute
        /// that parses as an integer; output gets that element's Description, except for the one
        /// number checked below.
        /// </summary>
        internal static Boolean TryParseErrorXML(String input, out String output)
        {
            Boolean Parsed = false;
            output = null;
            try
            {
                // Overwritten by TryParse; the initial value is never read.
                Int32 iErrorNumber = Int32.MinValue;
                XmlDocument ErrorResponse = new XmlDocument();
                ErrorResponse.LoadXml(input);
                // A missing Response/Error node, or a missing attribute, throws
                // NullReferenceException, which is caught below and gives false with output left
                // null.
                XmlNode ErrorNode = ErrorResponse.SelectSingleNode("./Response/Error");
                // NumberStyles.Number with the invariant culture accepts signs, surrounding
                // spaces, a decimal point and thousands separators, so "1,200" parses as 1200;
                // "abc" fails and gives false.
                if (Int32.TryParse(ErrorNode.Attributes["Number"].Value, NumberStyles.Number, CultureInfo.InvariantCulture, out iErrorNumber))
                {
                    // For this one number the parse still counts as success, but output stays
                    // null, so callers get true with no message.
                    if (unchecked((Int32)0x8000FFFF) != iErrorNumber)
                    {
                        output = ErrorNode.Attributes["Description"].Value;
                    }
                    Parsed = true;
                }
            }
            catch (Exception e)
            {
                Operations.Manager.SEVERE_ERROR_MSG("Exception: {0}", e.ToString());
            }
            return Parsed;
        }

        /// <summary>
        /// Lets code jump straight into a flow, bypassing the introduction page; the step's
        /// SelectFlow decides what becomes its next step.
        /// </summary>
        internal void StartFlow(WizardFlows flowToStart)
        {
            m_TaxIntroductionStep.SelectFlow(flowToStart);
            // If no next step exists after the selection, the wizard stays on the introduction
            // step.
            if (null != m_TaxIntroductionStep.NextStep)
            {
                GotoStep(m_TaxIntroductionStep.NextStep);
            }
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Moves forward only when the current step validates; otherwise it warns the user and puts
        /// focus back on the control that holds bad input.
        /// </summary>
        public override void GotoNextStep()
        {
            String ValidationMsg = null;
            Control FocusControl = null;

            // Step_Validating fills in the message and the control to focus; Step_Validated runs
            // only after it passes, and before the move.
            if (CurrentStep.Step_Validating(out ValidationMsg, out FocusControl))
            {
                CurrentStep.Step_Validated();
                CurrentStep = NextStep;
            }
            else
            {
                // A failed validation with no message blocks the move without a dialog and without
                // moving focus.
                if (false == String.IsNullOrEmpty(ValidationMsg))
                {
                    String caption = Properties.Resources.WORD_WARNING;
                    HostApplication.DisplayMsg(ValidationMsg, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // Set tab focus back to the control with invalid input
                    if (null != FocusControl)
                    {
                        FocusControl.Focus();
                        // Only the custom TextBox gets its text selected; other controls just
                        // receive focus.
                        Intuit.FenriVex.UI.CustomControls.TextBox CurrentTextBox = FocusControl as Intuit.FenriVex.UI.CustomControls.TextBox;
                        if (null != CurrentTextBox)
                        {
                            // Select the entire text in the control for ease of ediitng
                            CurrentTextBox.SelectAll();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the write-back for the active flow; the form closes only when the host reports
        /// success, so on failure the user stays in the wizard with the data still entered.
        /// </summary>
        public override void Finished()
        {
            Boolean taskPerformed = false;
            String response = null;

            switch (ActiveFlow)
            {
                // This flow sends no XML; it only asks the host to run a command, later.
                case WizardFlows.AddProvincialTaxFlow:
                    taskPerformed = HostApplication.ExecuteCommandDelayed("qbw:create_sales_tax");
                    break;
                // The three XML flows all call SetData with request id 0 and tell each other apart
                // by the document's root element name.
                case WizardFlows.ChangeRateOfExistingTaxFlow:
                    {
                        XmlDocument ChangeRateFlowData = GetXmlForChangeRateOfExistingTaxFlow();
                        // The braces scope each case's locals so the three cases can declare their
                        // own XmlDocument.
                        taskPerformed = HostApplication.SetData(0, ChangeRateFlowData.OuterXml, out response);
                    }
                    break;
                case WizardFlows.AddAnotherRateForExistingTaxFlow:
                    {
                        XmlDocument NewCodeFlowData = GetXmlForAddAnotherRateForExistingTaxFlow();
                        taskPerformed = HostApplication.SetData(0, NewCodeFlowData.OuterXml, out response);
                    }
                    break;
                case WizardFlows.AddNewTaxAndAgencyFlow:
                    {
                        XmlDocument NewTaxCodeFlowData = GetXmlForAddNewTaxAndAgencyFlow();
                        taskPerformed = HostApplication.SetData(0, NewTaxCodeFlowData.OuterXml, out response);
                    }
                    break;
                default:
                    Operations.Manager.SEVERE_ERROR_MSG("Active Flow [{0}] is invalid / not handled", ActiveFlow);
                    break;
            }
            // The default case leaves taskPerformed false, so an unhandled flow logs an error and
            // leaves the form open.
            if (taskPerformed)
            {
                HostApplication.CloseForm();
            }
        }

        /// <summary>
        /// Prefers the current step's help access point and falls back to the wizard's own; if
        /// neither is set, nothing is shown.
        /// </summary>
        public override void ShowHelp()
        {
            if (Operations.Manager.VERIFY_MSG((null != CurrentStep), "Help topic cannot be displayed as no current step is defined."))
            {
                // Go with the help access point associated with the current step
                if (!String.IsNullOrEmpty(CurrentStep.HelpAccessPointId))
                {
                    HostApplication.ShowHelp(CurrentStep.HelpAccessPointId);
                }
                else if (!String.IsNullOrEmpty(HelpAccessPointId))
                {
                    // Go with the help access point associated with the wizard
                    HostApplication.ShowHelp(HelpAccessPointId);
                }
            }
        }

        /// <summary>
        /// Closes through the host without sending any data back.
        /// </summary>
        public override void Cancelled()
        {
            HostApplication.CloseForm();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Fetches sales tax information from the host and loads it into m_SalesTaxInfo;
        /// m_SalesTaxInfo must already exist, and the SalesTaxInfo getter creates it before calling
        /// here.
        /// </summary>
        internal void RefreshContent()
        {
            String xmlSalesTaxInfo = null;
            // If the host returns false, the existing data is kept and no event is raised.
            if (HostApplication.GetData((int)GetDataRequestId.SALES_TAX_INFORMATION, out xmlSalesTaxInfo))
            {
                try
                {
                    XmlDocument SalesTaxInfo = new XmlDocument();
                    SalesTaxInfo.LoadXml(xmlSalesTaxInfo);
                    m_SalesTaxInfo.LoadFromXML(SalesTaxInfo);
                    // Raised only after a successful load; a parse or load exception is logged and
                    // the event is skipped.
                    OnTaxCodeDataChanged(this, EventArgs.Empty);
                }
                catch (Exception e)
                {
                    Operations.Manager.SEVERE_ERROR_MSG("Exception: {0}", e.ToString());
                }
            }
        }

        /// <summary>
        /// Empties the wizard down to one step by walking the NextStep chain from FirstStep and
        /// removing every other step.
        /// </summary>
        private void RemoveAllStepsExcept(StepPanel stepToKeep)
        {
            SuspendLayout();
            // This local shadows the wizard's CurrentStep property; it is just the cursor for the
            // walk.
            StepPanel CurrentStep = FirstStep;
            // FirstStep is read before this call, and the wizard moves to the kept step before any
            // removal, so the step on display is not one of those removed.
            GotoStep(stepToKeep);
            // The chain is followed through NextStep on each visited step, including steps already
            // removed.
            for (; (null != CurrentStep); CurrentStep = CurrentStep.NextStep)
            {
                if (CurrentStep != stepToKeep)
                {
                    RemoveStep(CurrentStep);
                }
            }
            ResumeLayout();
        }

        /// <summary>
        /// True when the agency can back a sales tax item: it has a sales account, or it is new and
        /// collects tax on sales, or an existing tax item of this agency maps to a return line for
        /// tax on sales.
        /// </summary>
        internal Boolean AgencyCanCreateSalesTaxItem(SalesTaxAgency taxAgency)
        {
            Boolean CanCreateSalesTaxItem = false;
            if (null != taxAgency)
            {
                // A null agency skips every test and returns false.
                if (null != taxAgency.SalesAccount)
                {
                    CanCreateSalesTaxItem = true;
                }
                else if (taxAgency.IsNewAgency && taxAgency.CollectTaxOnSales)
                {
                    CanCreateSalesTaxItem = true;
                }
                else
                {
                    // Another way to ascertain that the agency can collect sales tax is to check if it is already being associated with some sales tax item
                    // which collects tax on sales.
                   foreach (KeyValuePair<String, TaxItem> TaxItemEntry in SalesTaxInfo.TaxItems)
                   {
                       TaxItem Item = TaxItemEntry.Value;
                       // Agencies are compared by reference, so only the same object that
                       // SalesTaxInfo holds will match.
                       if (Item.Agency == taxAgency)
                       {
                           foreach (KeyValuePair<Int16, SalesTaxReturnGroupLine> GroupLine in taxAgency.Return.GroupLines)
                           {
                               SalesTaxReturnGroupLine Line = GroupLine.Value;
                               if ((Item.ReturnLineID == Line.Id) && Line.IsTaxOnSales())
                               {
                                   CanCreateSalesTaxItem = true;
                                   // The break leaves only the group-line loop; the outer loop
                                   // goes on, but nothing resets the result to false.
                                   break;
                               }
                           }
                       }
                   }
                }
            }
            return CanCreateSalesTaxItem;
        }

        /// <summary>
        /// Mirrors AgencyCanCreateSalesTaxItem for purchases: purchase account, new agency paying
        /// tax on purchases, or an existing item mapped to a purchases return line.
        /// </summary>
        internal Boolean AgencyCanCreatePurchaseTaxItem(SalesTaxAgency taxAgency)
        {
            Boolean CanCreatePurchaseTaxItem = false;
            if (null != taxAgency)
            {
                if (null != taxAgency.PurchaseAccount)
                {
                    CanCreatePurchaseTaxItem = true;
                }
                else if (taxAgency.IsNewAgency && taxAgency.PayTaxOnPurchases)
                {
                    CanCreatePurchaseTaxItem = true;
                }
                else
                {
                    // Another way to ascertain that the agency can collect sales tax is to check if it is already being associated with some sales tax item
                    // which collects tax on purchases.
                    foreach (KeyValuePair<String, TaxItem> TaxItemEntry in SalesTaxInfo.TaxItems)
                    {
                        TaxItem Item = TaxItemEntry.Value;
                        if (Item.Agency == taxAgency)
                        {
                            foreach (KeyValuePair<Int16, SalesTaxReturnGroupLine> GroupLine in taxAgency.Return.GroupLines)
                            {
                                SalesTaxReturnGroupLine Line = GroupLine.Value;
                                // Same test as the sales version, with IsTaxOnPurchases instead of
                                // IsTaxOnSales.
                                if ((Item.ReturnLineID == Line.Id) && Line.IsTaxOnPurchases())
                                {
                                    CanCreatePurchaseTaxItem = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return CanCreatePurchaseTaxItem;
        }

        /// <summary>
        /// Looks up the flow in UserPermissions; a missing entry is reported by VERIFY_MSG and
        /// gives false, which is how None is treated.
        /// </summary>
        internal Boolean UserHasPermissionForFlow(WizardFlows flowToCheck)
        {
            Boolean UserHasPermission = false;
            Operations.Manager.VERIFY_MSG(UserPermissions.TryGetValue(flowToCheck, out UserHasPermission), "Failed to find user permission entry for wizard flow [{0}].", flowToCheck);
            return UserHasPermission;
        }

        /// <summary>
        /// Asks the host to check a proposed tax item name; it returns false when the host rejects
        /// the name, and response then holds the host's description if one could be parsed.
        /// </summary>
        internal bool ValidateItemName(String nameToValidate, out String response)
        {
            response = null;
            XmlDocument XmlItemName = new XmlDocument();
            // Sends a single element, TaxItemToValidate, whose Name attribute holds the candidate;
            // SetAttribute escapes any XML special characters in the name.
            XmlElement TaxItemToValidate = XmlItemName.CreateElement("TaxItemToValidate");
            TaxItemToValidate.SetAttribute("Name", nameToValidate);
            XmlItemName.AppendChild(TaxItemToValidate);
            String szItemData = XmlItemName.OuterXml;
            String liveResponse = null;
            // Uses request id 0; true means the name was accepted, and response stays null.
            if (false == HostApplication.Validate(0, szItemData, out liveResponse))
            {
                // The parse result is ignored: the method returns false even when the error XML
                // cannot be read, and response may then be null.
                TryParseErrorXML(liveResponse, out response);
                return false;
            }
            return true;
        }

        #region Write-back helpers
        /// <summary>
        /// Builds the changetaxitemratesflow document from the edits in Data, writing only what
        /// changed, each element keyed by exportable_id.
        /// </summary>
        XmlDocument GetXmlForChangeRateOfExistingTaxFlow()
        {
            XmlDocument SalesTaxChanges = new XmlDocument();
            XmlNode ChangeTaxRateFlowNode = SalesTaxChanges.CreateElement("changetaxitemratesflow");

            // The code description goes out only when a step stored it; it needs SelectedTaxCode
            // for the id.
            if (Data.ContainsKey(DataIds.SALES_TAX_CODE_DESCRIPTION))
            {
                // Changes made to the description of the sales tax code
                XmlElement SalesTaxCodeElement = SalesTaxChanges.CreateElement("salestaxcode");
                SalesTaxCodeElement.SetAttribute("exportable_id", SelectedTaxCode.ExportableID.ToString(CultureInfo.InvariantCulture));
                SalesTaxCodeElement.SetAttribute("description", Data[DataIds.SALES_TAX_CODE_DESCRIPTION] as String);
                ChangeTaxRateFlowNode.AppendChild(SalesTaxCodeElement);
            }

            // Group names and descriptions apply only when the code's sales item is a TaxGroup; a
            // single tax item gives no group element here.
            TaxGroup SalesGroup = SelectedTaxCode.SalesTaxItem as TaxGroup;
            if (null != SalesGroup)
            {
                // One element carries name and description, each written only if present, so a
                // rename without a new description leaves the description out.
                if (Data.ContainsKey(DataIds.SALES_GROUP_NAME) || Data.ContainsKey(DataIds.SALES_GROUP_DESCRIPTION))
                {
                    // Changes made to the name or description of the sales tax group (if any)
                    XmlElement SalesTaxGroupElement = SalesTaxChanges.CreateElement("salestaxgroup");
                    SalesTaxGroupElement.SetAttribute("exportable_id", SalesGroup.ExportableID.ToString(CultureInfo.InvariantCulture));
                    if (Data.ContainsKey(DataIds.SALES_GROUP_NAME))
                    {
                        SalesTaxGroupElement.SetAttribute("name", Data[DataIds.SALES_GROUP_NAME] as String);
                    }
                    if (Data.ContainsKey(DataIds.SALES_GROUP_DESCRIPTION))
                    {
                        SalesTaxGroupElement.SetAttribute("description", Data[DataIds.SALES_GROUP_DESCRIPTION] as String);
                    }
                    ChangeTaxRateFlowNode.AppendChild(SalesTaxGroupElement);
                }
            }

            // Purchases groups use the same element name, salestaxgroup, as sales groups;
            // exportable_id tells them apart.
            TaxGroup PurchasesGroup = SelectedTaxCode.PurchaseTaxItem as TaxGroup;
            if (null != PurchasesGroup)
            {
                if (Data.ContainsKey(DataIds.PURCHASES_GROUP_NAME) || Data.ContainsKey(DataIds.PURCHASES_GROUP_DESCRIPTION))
                {
                    XmlElement SalesTaxGroupElement = SalesTaxChanges.CreateElement("salestaxgroup");
                    SalesTaxGroupElement.SetAttribute("exportable_id", PurchasesGroup.ExportableID.ToString(CultureInfo.InvariantCulture));
                    if (Data.ContainsKey(DataIds.PURCHASES_GROUP_NAME))
                    {
                        SalesTaxGroupElement.SetAttribute("name", Data[DataIds.PURCHASES_GROUP_NAME] as String);
                    }
                    if (Data.ContainsKey(DataIds.PURCHASES_GROUP_DESCRIPTION))
                    {
                        SalesTaxGroupElement.SetAttribute("description", Data[DataIds.PURCHASES_GROUP_DESCRIPTION] as String);
                    }
                    ChangeTaxRateFlowNode.AppendChild(SalesTaxGroupElement);
                }
            }

            // Changes made to tax items (if any)
            Operations.Manager.DBG_ASSERT(Data.ContainsKey(DataIds.TAX_ITEM_RATE_CHANGES));
            // Required for this flow; the debug assertions only report, and a missing or wrongly
            // typed entry fails in the foreach below.
            Dictionary<String, RateChangeWrapper> ItemRateChanges = Data[DataIds.TAX_ITEM_RATE_CHANGES] as Dictionary<String, RateChangeWrapper>;
            Operations.Manager.DBG_ASSERT(null != ItemRateChanges);
            foreach (KeyValuePair<String, RateChangeWrapper> changeEntry in ItemRateChanges)
            {
                RateChangeWrapper rateChange = changeEntry.Value;
                // Unchanged entries are skipped entirely, so a rate change with no other edits
                // still gives an item element with rate and is_percent.
                if (rateChange.HasChanged)
                {
                    XmlElement TaxItemElement = SalesTaxChanges.CreateElement("item");
                    TaxItemElement.SetAttribute("exportable_id", rateChange.ExportableID.ToString(CultureInfo.InvariantCulture));
                    // Name and description are sent only when they differ from the original, while
                    // rate and is_percent are always sent.
                    if (rateChange.OriginalItemName != rateChange.ModifiedItemName)
                    {
                        TaxItemElement.SetAttribute("name", rateChange.ModifiedItemName);
                    }
                    if (rateChange.OriginalItemDescription != rateChange.ModifiedItemDescription)
                    {
                        TaxItemElement.SetAttribute("description", rateChange.ModifiedItemDescription);
                    }
                    // Invariant formatting keeps the decimal separator a period whatever the
                    // culture, e.g. 13.5 becomes "13.5".
                    TaxItemElement.SetAttribute("rate", rateChange.ModifiedItemRate.ToString(CultureInfo.InvariantCulture));
                    // Written as "True" or "False".
                    TaxItemElement.SetAttribute("is_percent", (rateChange.ModifiedItemRateIsPercent ? Boolean.TrueString : Boolean.FalseString));

                    ChangeTaxRateFlowNode.AppendChild(TaxItemElement);
                }
            }

            // The root is attached last; its children were built on the detached node, which is
            // allowed because it belongs to this document.
            SalesTaxChanges.AppendChild(ChangeTaxRateFlowNode);

            return SalesTaxChanges;
        }

        /// <summary>
        /// Builds the document for adding a rate to an existing agency: the root holds a TaxAgency
        /// reference, then Items, Groups and Codes from the two helpers.
        /// </summary>
        XmlDocument GetXmlForAddAnotherRateForExistingTaxFlow()
        {
            XmlDocument AddAnotherRateFlowData = new XmlDocument();
            XmlElement TaxAddAnotherRateFlowNode = AddAnotherRateFlowData.CreateElement("AddAnotherRateForExistingTaxFlow");
            XmlNode RootNode = AddAnotherRateFlowData.AppendChild(TaxAddAnotherRateFlowNode);
            // Clearing the local only drops the reference; the element stays in the document
            // through RootNode.
            TaxAddAnotherRateFlowNode = null;

            // Needs SelectedAgency; only its name and id are written, unlike the full agency
            // written in the new-agency flow.
            XmlElement TaxAgencyNode = AddAnotherRateFlowData.CreateElement("TaxAgency");
            TaxAgencyNode.SetAttribute("Name", SelectedAgency.Name);
            TaxAgencyNode.SetAttribute("ExportableID", SelectedAgency.ExportableID.ToString(CultureInfo.InvariantCulture));
            RootNode.AppendChild(TaxAgencyNode);
            TaxAgencyNode = null;

            // Items must be added before Groups and Codes, because each helper appends its
            // elements to the end of the root.
            AddXmlForNewPurchasesSalesItems(RootNode);
            AddXmlForNewGroupsAndCodes(RootNode);

            return AddAnotherRateFlowData;
        }

        /// <summary>
        /// Builds the document for a new agency: the root holds Accounts, then the full TaxAgency,
        /// then Items, Groups and Codes.
        /// </summary>
        XmlDocument GetXmlForAddNewTaxAndAgencyFlow()
        {
            XmlDocument NewTaxCodeFlowData = new XmlDocument();
            XmlElement NewTaxCodeFlowNode = NewTaxCodeFlowData.CreateElement("AddNewTaxAndAgencyFlow");
            XmlNode RootNode = NewTaxCodeFlowData.AppendChild(NewTaxCodeFlowNode);
            NewTaxCodeFlowNode = null;

            // The Accounts element is always written, even when AGENCY_ACCOUNTS is absent and it
            // stays empty.
            XmlElement NewAccountsNode = NewTaxCodeFlowData.CreateElement("Accounts");
            XmlNode AccountsNode = RootNode.AppendChild(NewAccountsNode);
            NewAccountsNode = null;

            // NEW accounts created in the wizard come from this entry; the agency below refers to
            // accounts by name only.
            if (Data.ContainsKey(DataIds.AGENCY_ACCOUNTS))
            {
                Dictionary<String, Account> NewAccounts = Data[DataIds.AGENCY_ACCOUNTS] as Dictionary<string, Account>;
                foreach (KeyValuePair<String, Account> NewAccountEntry in NewAccounts)
                {
                    Account NewAccount = NewAccountEntry.Value;
                    XmlElement NewAccountElement = NewTaxCodeFlowData.CreateElement("Account");
                    NewAccountElement.SetAttribute("Name", NewAccount.Name);
                    NewAccountElement.SetAttribute("Number", NewAccount.Number);
                    NewAccountElement.SetAttribute("OpeningBalance", NewAccount.OpeningBalance.ToString(CultureInfo.InvariantCulture));
                    // ToShortDateString uses the thread's CurrentCulture; Initialize changes only
                    // CurrentUICulture, so the date format follows the machine settings.
                    NewAccountElement.SetAttribute("AsOf", NewAccount.AsOf.ToShortDateString());
                    // Enum values are written as their integer value, e.g. an enum member with
                    // value 2 becomes "2".
                    NewAccountElement.SetAttribute("AccountType", ((Int32)NewAccount.AccountType).ToString(CultureInfo.InvariantCulture));
                    AccountsNode.AppendChild(NewAccountElement);
                }
            }

            XmlElement NewAgencyElement = NewTaxCodeFlowData.CreateElement("TaxAgency");
            NewAgencyElement.SetAttribute("Name", SelectedAgency.Name);
            NewAgencyElement.SetAttribute("ExportableID", SelectedAgency.ExportableID.ToString(CultureInfo.InvariantCulture));
            // The account attributes are left out when the agency has no account of that kind;
            // when present they carry the account name, not an id.
            if (null != SelectedAgency.PurchaseAccount)
            {
                NewAgencyElement.SetAttribute("PurchasesAccount", SelectedAgency.PurchaseAccount.Name);
            }
            if (null != SelectedAgency.SalesAccount)
            {
                NewAgencyElement.SetAttribute("SalesAccount", SelectedAgency.SalesAccount.Name);
            }
            NewAgencyElement.SetAttribute("TaxLabel", SelectedAgency.TaxLabel);
            NewAgencyElement.SetAttribute("PrintOnChequeAs", SelectedAgency.PrintOnChequeAs);
            NewAgencyElement.SetAttribute("IsTaxOnTax", SelectedAgency.IsTaxOnTax ? Boolean.TrueString : Boolean.FalseString);
            NewAgencyElement.SetAttribute("TaxAgencyNumber", SelectedAgency.TaxAgencyNumber);
            NewAgencyElement.SetAttribute("ReturnID", SelectedAgency.Return.Id.ToString(CultureInfo.InvariantCulture));
            NewAgencyElement.SetAttribute("ReportingPeriod", ((Int32)SelectedAgency.ReportingPeriod).ToString(CultureInfo.InvariantCulture));
            NewAgencyElement.SetAttribute("ReportingPeriodEnding", ((Int32)SelectedAgency.ReportingPeriodEnding).ToString(CultureInfo.InvariantCulture));
            NewAgencyElement.SetAttribute("IsTaxAppMethodAccrual", SelectedAgency.IsTaxAppMethodAccrual ? Boolean.TrueString : Boolean.FalseString);
            // The agency must follow Accounts so the element order matches the sequence the host
            // receives: accounts, agency, items, groups, codes.
            RootNode.AppendChild(NewAgencyElement);
            NewAgencyElement = null;

            // Both helpers read SelectedTaxCode and NEW_TAX_CODES, so those must be set in Data
            // for this flow too.
            AddXmlForNewPurchasesSalesItems(RootNode);
            AddXmlForNewGroupsAndCodes(RootNode);

            return NewTaxCodeFlowData;
        }

        /// <summary>
        /// Writes one non-group tax item with its name, description, rate, percent flag and return
        /// line.
        /// </summary>
        private void AddXmlForTaxItem(XmlNode rootNode, TaxItem taxItemToAdd)
        {
            // Groups are rejected here; callers expand a group into its member items first.
            if (Operations.Manager.VERIFY(false == taxItemToAdd.IsTaxGroup()))
            {
                // Creating the element from rootNode.OwnerDocument is required, because
                // AppendChild throws for a node made by a different document.
                XmlElement NewTaxItemElement = rootNode.OwnerDocument.CreateElement("TaxItem");
                NewTaxItemElement.SetAttribute("Name", taxItemToAdd.Name);
                NewTaxItemElement.SetAttribute("Description", taxItemToAdd.Description);
                NewTaxItemElement.SetAttribute("Rate", taxItemToAdd.Rate.ToString(CultureInfo.InvariantCulture));
                NewTaxItemElement.SetAttribute("IsPercent", taxItemToAdd.RateIsPercent ? Boolean.TrueString : Boolean.FalseString);
                NewTaxItemElement.SetAttribute("ReturnLineID", taxItemToAdd.ReturnLineID.ToString(CultureInfo.InvariantCulture));
                rootNode.AppendChild(NewTaxItemElement);
            }
        }

        /// <summary>
        /// Adds an Items element holding every tax item behind the selected code, purchase items
        /// first, then sales items, with groups expanded into their members.
        /// </summary>
        private void AddXmlForNewPurchasesSalesItems(XmlNode rootNode)
        {
            Operations.Manager.DBG_ASSERT(null != rootNode);
            Operations.Manager.DBG_ASSERT(null != rootNode.OwnerDocument);

            // Items is appended even when the code has no items, so the element is always present.
            XmlElement ItemsElement = rootNode.OwnerDocument.CreateElement("Items");
            XmlNode ItemsNode = rootNode.AppendChild(ItemsElement);
            ItemsElement = null;

            SalesTaxAgency TaxAgency = Data[DataIds.SELECTED_AGENCY] as SalesTaxAgency;
            Operations.Manager.DBG_ASSERT(null != TaxAgency);

            // Requires SELECTED_TAX_CODE in Data, since the SelectedTaxCode getter only asserts
            // when it is missing.
            if (null != SelectedTaxCode.PurchaseTaxItem)
            {
                if (SelectedTaxCode.PurchaseTaxItem.IsTaxGroup())
                {
                    Operations.Manager.DBG_ASSERT(null != (SelectedTaxCode.PurchaseTaxItem as TaxGroup));
                    // Only a group's direct members are written; each member passes through
                    // AddXmlForTaxItem, which writes no nested groups.
                    foreach (TaxItem SubItem in (SelectedTaxCode.PurchaseTaxItem as TaxGroup).TaxItems)
                    {
                        AddXmlForTaxItem(ItemsNode, SubItem);
                    }
                }
                else
                {
                    AddXmlForTaxItem(ItemsNode, SelectedTaxCode.PurchaseTaxItem);
                }
            }
            // A code with both sides set gives purchase items followed by sales items, e.g. two
            // purchase members and one sales item give three TaxItem elements.
            if (null != SelectedTaxCode.SalesTaxItem )
            {
                if (SelectedTaxCode.SalesTaxItem.IsTaxGroup())
                {
                    Operations.Manager.DBG_ASSERT(null != (SelectedTaxCode.SalesTaxItem as TaxGroup));
                    foreach (TaxItem SubItem in (SelectedTaxCode.SalesTaxItem as TaxGroup).TaxItems)
                    {
                        AddXmlForTaxItem(ItemsNode, SubItem);
                    }
                }
                else
                {
                    AddXmlForTaxItem(ItemsNode, SelectedTaxCode.SalesTaxItem);
                }
            }
        }

        /// <summary>
        /// Writes a Groups element and a Codes element: each new code becomes a SalesTaxCode that
        /// refers to its items by name and ExportableID, and every group behind a code is also
        /// written out under Groups with its members.
        /// </summary>
        private void AddXmlForNewGroupsAndCodes(XmlNode rootNode)
        {
            Operations.Manager.DBG_ASSERT(null != rootNode);
            Operations.Manager.DBG_ASSERT(null != rootNode.OwnerDocument);

            // Groups comes before Codes in the root, and both are appended even when empty.
            XmlElement GroupsElement = rootNode.OwnerDocument.CreateElement("Groups");
            XmlNode GroupsNode = rootNode.AppendChild(GroupsElement);
            GroupsElement = null;

            XmlElement CodesElement = rootNode.OwnerDocument.CreateElement("Codes");
            XmlNode CodesNode = rootNode.AppendChild(CodesElement);
            CodesElement = null;

            // Read without a presence check; NEW_TAX_CODES must hold a Dictionary<String,
            // SalesTaxCode>.
            Dictionary<String, SalesTaxCode> NewTaxCodes = Data[DataIds.NEW_TAX_CODES] as Dictionary<String, SalesTaxCode>;
            foreach (KeyValuePair<String, SalesTaxCode> NewTaxCodeEntry in NewTaxCodes)
            {
                SalesTaxCode TaxCode = NewTaxCodeEntry.Value;
                XmlElement CodeElement = rootNode.OwnerDocument.CreateElement("SalesTaxCode");
                CodeElement.SetAttribute("Code", TaxCode.CodeName);
                CodeElement.SetAttribute("Description", TaxCode.Description);

                // Example: a code whose purchase item is a group of two items adds one
                // SalesTaxGroup with two TaxItem children to Groups, plus a PurchasesTaxItem
                // naming that group inside the code.
                if (null != TaxCode.PurchaseTaxItem)
                {
                    if (TaxCode.PurchaseTaxItem.IsTaxGroup())
                    {
                        TaxGroup TaxGroupItem = TaxCode.PurchaseTaxItem as TaxGroup;
                        XmlElement GroupElement = rootNode.OwnerDocument.CreateElement("SalesTaxGroup");
                        GroupElement.SetAttribute("Name", TaxGroupItem.Name);
                        GroupElement.SetAttribute("Description", TaxGroupItem.Description);
                        // Members are written as references, name and ExportableID only, not with
                        // rates.
                        foreach (TaxItem TaxItem in TaxGroupItem.TaxItems)
                        {
                            XmlElement TaxElement = rootNode.OwnerDocument.CreateElement("TaxItem");
                            TaxElement.SetAttribute("Name", TaxItem.Name);
                            TaxElement.SetAttribute("ExportableID", TaxItem.ExportableID.ToString(CultureInfo.InvariantCulture));
                            GroupElement.AppendChild(TaxElement);
                        }
                        GroupsNode.AppendChild(GroupElement);
                    }
                    // The reference is written whether the item is a group or a single item, so
                    // the code always names its purchases side when one exists.
                    XmlElement PurchasesTaxItemElement = rootNode.OwnerDocument.CreateElement("PurchasesTaxItem");
                    PurchasesTaxItemElement.SetAttribute("Name", TaxCode.PurchaseTaxItem.Name);
                    PurchasesTaxItemElement.SetAttribute("ExportableID", TaxCode.PurchaseTaxItem.ExportableID.ToString(CultureInfo.InvariantCulture));
                    CodeElement.AppendChild(PurchasesTaxItemElement);
                }

                if (null != TaxCode.SalesTaxItem)
                {
                    if (TaxCode.SalesTaxItem.IsTaxGroup())
                    {
                        TaxGroup TaxGroupItem = TaxCode.SalesTaxItem as TaxGroup;
                        XmlElement GroupElement = rootNode.OwnerDocument.CreateElement("SalesTaxGroup");
                        GroupElement.SetAttribute("Name", TaxGroupItem.Name);
                        GroupElement.SetAttribute("Description", TaxGroupItem.Description);
                        foreach (TaxItem TaxItem in TaxGroupItem.TaxItems)
                        {
                            XmlElement TaxElement = rootNode.OwnerDocument.CreateElement("TaxItem");
                            TaxElement.SetAttribute("Name", TaxItem.Name);
                            TaxElement.SetAttribute("ExportableID", TaxItem.ExportableID.ToString(CultureInfo.InvariantCulture));
                            GroupElement.AppendChild(TaxElement);
                        }
                        GroupsNode.AppendChild(GroupElement);
                    }
                    XmlElement SalesTaxItemElement = rootNode.OwnerDocument.CreateElement("SalesTaxItem");
                    SalesTaxItemElement.SetAttribute("Name", TaxCode.SalesTaxItem.Name);
                    SalesTaxItemElement.SetAttribute("ExportableID", TaxCode.SalesTaxItem.ExportableID.ToString(CultureInfo.InvariantCulture));
                    CodeElement.AppendChild(SalesTaxItemElement);
                }
                // The code is attached after both sides are filled in; a code with neither side
                // set still gets a bare SalesTaxCode element.
                CodesNode.AppendChild(CodeElement);
            }
        }

        #endregion

        /// <summary>
        /// Maps four access attributes under the permissions root onto the four flows; each one
        /// absent leaves that flow's current value.
        /// </summary>
        private void ParseUserPermissionsFromXML(XmlDocument xmlUserPermissions)
        {
            try
            {
                // The path is taken from the document node, so the root element itself must be
                // named permissions.
                System.Xml.XPath.XPathNavigator PermissionsNode = xmlUserPermissions.CreateNavigator().SelectSingleNode("./permissions");
                if (Operations.Manager.VERIFY(null != PermissionsNode))
                {
                    // ValueAsBoolean accepts the XML Schema forms, such as "true", "false", "1"
                    // and "0"; any other text throws and is caught below.
                    System.Xml.XPath.XPathNavigator AccessNode = PermissionsNode.SelectSingleNode("./provincial_taxes/@access");
                    if (Operations.Manager.VERIFY(null != AccessNode))
                    {
                        // Flows are set in this order, so if change_tax_rate holds bad text, the
                        // provincial value already read stays and the later three keep their
                        // defaults.
                        UserPermissions[WizardFlows.AddProvincialTaxFlow] = AccessNode.ValueAsBoolean;
                    }

                    AccessNode = PermissionsNode.SelectSingleNode("./change_tax_rate/@access");
                    if (Operations.Manager.VERIFY(null != AccessNode))
                    {
                        UserPermissions[WizardFlows.ChangeRateOfExistingTaxFlow] = AccessNode.ValueAsBoolean;
                    }

                    AccessNode = PermissionsNode.SelectSingleNode("./new_sales_tax_code/@access");
                    if (Operations.Manager.VERIFY(null != AccessNode))
                    {
                        UserPermissions[WizardFlows.AddAnotherRateForExistingTaxFlow] = AccessNode.ValueAsBoolean;
                    }

                    AccessNode = PermissionsNode.SelectSingleNode("./new_agency_and_sales_tax_code/@access");
                    if (Operations.Manager.VERIFY(null != AccessNode))
                    {
                        UserPermissions[WizardFlows.AddNewTaxAndAgencyFlow] = AccessNode.ValueAsBoolean;
                    }
                }
            }
            catch (Exception e)
            {
                // Catching here means Initialize's own catch does not see permission parsing
                // errors.
                Operations.Manager.SEVERE_ERROR_MSG("Exception: {0}", e.ToString());
            }
        }
        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
        private IntroductionStep m_TaxIntroductionStep;
        private LegacyProgressInfoPanel TaxCodeInfoPanel;
        private SalesTaxSetupWizardBanner m_WizardBanner;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed controls: the introduction step, the progress information panel with
        /// its banner, and a navigation panel kept only in a local, because the wizard holds it
        /// through NavigationPanel and Controls.
        /// </summary>
        private void InitializeComponent()
        {
            LegacyNavPanel TaxCodeNavPanel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaxCodeSetupWizard));
            this.TaxCodeInfoPanel = new LegacyProgressInfoPanel();
            this.m_WizardBanner = new SalesTaxSetupWizardBanner();
            this.m_TaxIntroductionStep = new IntroductionStep();
            TaxCodeNavPanel = new LegacyNavPanel();
            this.TaxCodeInfoPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TaxCodeNavPanel
            // 
            resources.ApplyResources(TaxCodeNavPanel, "TaxCodeNavPanel");
            TaxCodeNavPanel.MinimumSize = new System.Drawing.Size(405, 40);
            TaxCodeNavPanel.Name = "TaxCodeNavPanel";
            // 
            // TaxCodeInfoPanel
            // 
            this.TaxCodeInfoPanel.Banner = this.m_WizardBanner;
            this.TaxCodeInfoPanel.Controls.Add(this.m_WizardBanner);
            resources.ApplyResources(this.TaxCodeInfoPanel, "TaxCodeInfoPanel");
            this.TaxCodeInfoPanel.Name = "TaxCodeInfoPanel";
            this.TaxCodeInfoPanel.TabStop = false;
            // 
            // m_WizardBanner
            // 
            resources.ApplyResources(this.m_WizardBanner, "m_WizardBanner");
            this.m_WizardBanner.BackColor = System.Drawing.SystemColors.Control;
            this.m_WizardBanner.Name = "m_WizardBanner";
            this.m_WizardBanner.TabStop = false;
            // 
            // m_TaxIntroductionStep
            // 
            resources.ApplyResources(this.m_TaxIntroductionStep, "m_TaxIntroductionStep");
            this.m_TaxIntroductionStep.IsDeadEnd = false;
            this.m_TaxIntroductionStep.IsPrintable = false;
            this.m_TaxIntroductionStep.IsPrintEnabled = true;
            this.m_TaxIntroductionStep.Name = "m_TaxIntroductionStep";
            this.m_TaxIntroductionStep.NextStep = null;
            this.m_TaxIntroductionStep.PreviousStep = null;
            this.m_TaxIntroductionStep.RequiredFieldsSet = false;
            this.m_TaxIntroductionStep.Valid = false;
            // 
            // TaxCodeSetupWizard
            // 
            this.Controls.Add(this.m_TaxIntroductionStep);
            this.Controls.Add(this.TaxCodeInfoPanel);
            this.Controls.Add(TaxCodeNavPanel);
            resources.ApplyResources(this, "$this");
            this.InformationPanel = this.TaxCodeInfoPanel;
            this.Name = "TaxCodeSetupWizard";
            this.NavigationPanel = TaxCodeNavPanel;
            this.TaxCodeInfoPanel.ResumeLayout(false);
            this.TaxCodeInfoPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
