namespace Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard
{
   using System;
   using System.Collections.Generic;
   using System.Windows.Forms;
   using System.ComponentModel;
   using Intuit.FenriVex.UI.CustomControls;
   using Intuit.FenriVex.UI.CustomControls.Wizard;
   using Intuit.FenriVex.UI.InterOpUtils;
   using Intuit.FenriVex.TaxCenter.UI.Properties;
   using Intuit.FenriVex.UTM;
   using Label = Intuit.FenriVex.UI.CustomControls.Label;
   using GroupBox = Intuit.FenriVex.UI.CustomControls.GroupBox;
   using TextBox = Intuit.FenriVex.UI.CustomControls.TextBox;
   using ComboBox = Intuit.FenriVex.UI.CustomControls.ComboBox;
   using Panel = Intuit.FenriVex.UI.CustomControls.Panel;
   using DataGridView = Intuit.FenriVex.UI.CustomControls.DataGridView;
   using RadioButton = Intuit.FenriVex.UI.CustomControls.RadioButton;
   using CheckBox = Intuit.FenriVex.UI.CustomControls.CheckBox;
   using Control = System.Windows.Forms.Control;

   internal class EnterNewTaxRateStep : StepPanel
   {
      /// <summary>
      /// Required designer variable
      /// </summary>
      private IContainer components = null;

      private const double kMaximumTaxRate = 9.999999999999991e+07;
      private const int kMaximumTaxItemNameLength = 20;

      #region UI Controls
      protected Label m_TitleLabel;
      protected GroupBox m_TaxRateGroupBox;
      protected Label m_TaxRateLabel;

      protected ComboBox m_SingleReturnLineSelectComboBox;
      protected TextBox m_TaxRateTextBox;
      protected Panel m_SingleReturnLineSelectPanel;
      protected TextBox m_AgencyReturnTextBox;
      protected DataGridView m_MultipleReturnLineSelectTable;
      protected Panel m_MultipleReturnLineSelectPanel;
      protected DataGridViewTextBoxColumn m_TaxReturnLineIdColumn;
      protected DataGridViewCheckBoxColumn m_TaxReturnLineSelectedColumn;
      protected DataGridViewTextBoxColumn m_TaxReturnLineDescriptionColumn;
      protected RadioButton m_ShowDomesticLinesOnlyRadioButton;
      protected RadioButton m_ShowAllLinesRadioButton;
      protected Label m_MultiSelectTaxLinesLabel;
      protected CheckBox m_NoRateAppliedCheckBox;
      #endregion
      #region Constructor
      public EnterNewTaxRateStep()
      {
         InitializeComponent();

         FieldsToValidate.Add( m_TaxRateTextBox );
         FieldsToValidate.Add( m_AgencyReturnTextBox );
         FieldsToValidate.Add( m_SingleReturnLineSelectComboBox );
         FieldsToValidate.Add( m_MultipleReturnLineSelectTable );
      }
      #endregion

      private void GroupLine_CurrentCellDirtyStateChanged( object sender, EventArgs e )
      {
         if( m_MultipleReturnLineSelectTable.CurrentCell is DataGridViewCheckBoxCell )
         {
            m_MultipleReturnLineSelectTable.CommitEdit( DataGridViewDataErrorContexts.Commit );
         }
      }

      private void GroupLine_CellValueChanged( object sender, DataGridViewCellEventArgs e )
      {
         if( e.ColumnIndex == m_TaxReturnLineSelectedColumn.Index
          && e.RowIndex >= 0
          && e.RowIndex < m_MultipleReturnLineSelectTable.RowCount )
         {
            DataGridViewCheckBoxCell checkBoxCell = m_MultipleReturnLineSelectTable.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewCheckBoxCell;
            Operations.Manager.DBG_ASSERT( null != checkBoxCell );

            if( checkBoxCell.Value == checkBoxCell.TrueValue )
            {
               // Don't allow two selected entries with the same tax line and taxable line
               SalesTaxReturnGroupLine selectedGroupLine = GetGroupLineFromRow( m_MultipleReturnLineSelectTable.Rows[checkBoxCell.RowIndex] );
               foreach( DataGridViewRow currentRow in m_MultipleReturnLineSelectTable.Rows )
               {
                  if( currentRow != m_MultipleReturnLineSelectTable.Rows[checkBoxCell.RowIndex] )
                  {
                     DataGridViewCheckBoxCell currentRowCheckBoxCell = currentRow.Cells[m_TaxReturnLineSelectedColumn.Index] as DataGridViewCheckBoxCell;
                     Operations.Manager.DBG_ASSERT( null != currentRowCheckBoxCell );
                     
                     if( currentRowCheckBoxCell.Value == currentRowCheckBoxCell.TrueValue )
                     {
                        SalesTaxReturnGroupLine currentGroupLine = GetGroupLineFromRow( currentRow );
                        if( currentGroupLine.TaxLine == selectedGroupLine.TaxLine
                         && currentGroupLine.TaxableLine == selectedGroupLine.TaxableLine )
                        {
                           currentRowCheckBoxCell.Value = currentRowCheckBoxCell.FalseValue;
                        }
                     }
                  }
               }
            }
         }
      }

      /// <summary>
      /// Delegate to handle the filtering of the return lines displayed.
      /// </summary>
      private void ReturnLineFilteringChanged( object sender, EventArgs e )
      {
         RadioButton radioButtonControl = sender as RadioButton;
         if( Operations.Manager.VERIFY_MSG( null != radioButtonControl, "Control which initiated CheckChanged event is not a RadioButton" ) )
         {
            if( radioButtonControl.Checked )
            {
               m_MultipleReturnLineSelectTable.Tag = null;
               m_MultipleReturnLineSelectTable.Rows.Clear();
               m_MultipleReturnLineSelectTable.ClearMessage();
               GetContent();
            }
         }
      }

      private void NoRateApplied_CheckChanged( object sender, EventArgs e )
      {
         m_TaxRateGroupBox.Visible = !m_NoRateAppliedCheckBox.Checked;
      }

      [Browsable( false )]
      public bool UsingSingleLineSelection
      {
         get
         {
            return m_SingleReturnLineSelectPanel.Enabled;
         }

         protected set
         {
            m_SingleReturnLineSelectPanel.Enabled = value;
            m_SingleReturnLineSelectPanel.Visible = value;
            m_MultipleReturnLineSelectPanel.Enabled = !value;
            m_MultipleReturnLineSelectPanel.Visible = !value;
         }
      }
      
      [Browsable( false )]
      protected virtual TaxItem TargetTaxItem
      {
         get
         {
            throw new System.NotImplementedException( "Get for TargetTaxItem property must be implemented in derived class." );
         }
         set
         {
            throw new System.NotImplementedException( "Set for TargetTaxItem property must be implemented in derived class." );
         }
      }
      
      [Browsable( false )]
      protected virtual SalesTaxReturnLine.SalesTaxLineType GenericTaxLineType
      {
         get
         {
            throw new System.NotImplementedException( "Get for GenericTaxLineType must be implemented in derived class." );
         }
      }
      
      #region Method implementations
      protected override bool GetContent()
      {
         bool succeeded = false;
         
         try
         {
            TaxCodeSetupWizard wizard = Wizard as TaxCodeSetupWizard;
            if( wizard.ActiveFlow == TaxCodeSetupWizard.WizardFlows.AddNewTaxAndAgencyFlow )
            {
               UsingSingleLineSelection = true;
               m_SingleReturnLineSelectPanel.Visible = false;
            }
            
            SalesTaxAgency selectedAgency = wizard.SelectedAgency;
            if( Operations.Manager.VERIFY_MSG( null != wizard.SelectedAgency.Return, "Return for agency [{0}] has not been defined", selectedAgency.Name ) )
            {
               if( UsingSingleLineSelection )
               {
                  m_AgencyReturnTextBox.Text = selectedAgency.Return.Description;
                  m_SingleReturnLineSelectComboBox.Items.Clear();
                  foreach( KeyValuePair<short, SalesTaxReturnGroupLine> currentGroupLinePair in selectedAgency.Return.GroupLines )
                  {
                     SalesTaxReturnGroupLine currentGroupLine = currentGroupLinePair.Value;
                     if( CanAddGroupLine( currentGroupLine ) )
                     {
                        m_SingleReturnLineSelectComboBox.Items.Add( currentGroupLine );

                        if( TargetTaxItem != null
                         && TargetTaxItem.ReturnLineID == currentGroupLine.Id )   // This means we are editing an existing tax item
                        {
                           m_SingleReturnLineSelectComboBox.SelectedItem = currentGroupLine;
                        }
                     }
                  }

                  if( ( m_SingleReturnLineSelectComboBox.SelectedItem == null )
                   && ( ! m_SingleReturnLineSelectPanel.Visible ) )
                  {
                     // Select the return line only if this is not visible and nothing is selected already. No need for this when showing 
                     // the combobox because the user will select the line with each additional flow. In this case, when creating a new
                     // sales tax agency the return line is irrelevant to the new sales tax as the agency is exempt to begin with, but 
                     // if we do not select a return line and then do the zero rate setup, validation of that page will fail.
                     if( Operations.Manager.VERIFY( ( wizard.ActiveFlow == TaxCodeSetupWizard.WizardFlows.AddNewTaxAndAgencyFlow )
                                                 && ( selectedAgency.Return == wizard.SalesTaxInfo.DefaultTaxReturn ) 
                                                 && m_SingleReturnLineSelectComboBox.Items.Count == 1 ) )
                     {
                        m_SingleReturnLineSelectComboBox.SelectedIndex = 0;
                     }
                  }
               }
               else
               {
                  Operations.Manager.DBG_ASSERT( m_MultipleReturnLineSelectPanel.Enabled );
                  if( selectedAgency.Return != m_MultipleReturnLineSelectTable.Tag )
                  {
                     m_MultipleReturnLineSelectTable.Rows.Clear();
                     m_MultipleReturnLineSelectTable.ClearMessage();
                     m_MultipleReturnLineSelectTable.Tag = selectedAgency.Return;

                     if( null != selectedAgency.Return )
                     {
                        List<short> returnLinesToMatch = new List<short>();
                        if( null != TargetTaxItem )
                        {
                           TaxGroup targetTaxGroup = TargetTaxItem as TaxGroup;
                           if( null != targetTaxGroup )
                           {
                              foreach( TaxItem item in targetTaxGroup.TaxItems )
                              {
                                 returnLinesToMatch.Add( item.ReturnLineID );
                              }
                           }
                           else
                           {
                              returnLinesToMatch.Add( TargetTaxItem.ReturnLineID );
                           }
                        }

                        foreach( KeyValuePair<short, SalesTaxReturnGroupLine> currentGroupLinePair in selectedAgency.Return.GroupLines )
                        {
                           SalesTaxReturnGroupLine currentGroupLine = currentGroupLinePair.Value;
                           if( CanAddGroupLine( currentGroupLine ) )
                           {
                              m_MultipleReturnLineSelectTable.Rows.Add( currentGroupLine.Id,
                                                                        m_TaxReturnLineSelectedColumn.FalseValue.ToString(),
                                                                        currentGroupLine.Description );

                              if( returnLinesToMatch.Contains( currentGroupLine.Id ) )
                              {
                                 DataGridViewCheckBoxCell selectedCell = m_MultipleReturnLineSelectTable.Rows[(m_MultipleReturnLineSelectTable.RowCount - 1)].Cells[m_TaxReturnLineSelectedColumn.Name] as DataGridViewCheckBoxCell;
                                 if( Operations.Manager.VERIFY( null != selectedCell ) )
                                 {
                                    selectedCell.Value = selectedCell.TrueValue;
                                 }
                              }
                           }
                        }
                     }

                     switch( m_MultipleReturnLineSelectTable.RowCount )
                     {
                     case 0:
                        Operations.Manager.SEVERE_ERROR_MSG( "Return [{0}] for agency [{1}] has no group lines.", selectedAgency.Return.Description, selectedAgency.Name );
                        m_MultipleReturnLineSelectTable.DisplayMessage( Resources.TAX_RETURN_TABLE_NO_RETURN_LINES );
                        break;
                     case 1:
                        DataGridViewCheckBoxCell oneLineSelectedCell = m_MultipleReturnLineSelectTable.Rows[0].Cells[m_TaxReturnLineSelectedColumn.Index] as DataGridViewCheckBoxCell;
                        if( Operations.Manager.VERIFY( null != oneLineSelectedCell ) )
                        {
                           oneLineSelectedCell.Value = oneLineSelectedCell.TrueValue;  // Only one group line to select; select it.
                        }
                        break;
                     default:
                        // Sort the tax return lines by id
                        m_MultipleReturnLineSelectTable.Sort( m_TaxReturnLineIdColumn, ListSortDirection.Ascending );
                        break;
                     }
                     
                     m_MultipleReturnLineSelectTable.AutoSizeColumnsToContentThenTableWidth();
                  }
               }
               succeeded = true;
            }
         }
         catch( Exception ex )
         {
            Operations.Manager.SEVERE_ERROR_MSG( "Exception: {0}", ex.ToString() );
         }
                  
         return succeeded;
      }

      protected override bool Field_Validating( Control controlToValidate, out string response )
      {
         bool succeeded = false;
         response = null;
         double outputTaxRate = 0.0;

         if (this.m_NoRateAppliedCheckBox.Checked)
         {
           return true;
         }

         if( controlToValidate == m_TaxRateTextBox )
         {
            m_TaxRateTextBox.Text = m_TaxRateTextBox.Text.Trim();
            if( !string.IsNullOrEmpty( m_TaxRateTextBox.Text ) )
            {
               if( Util.TryParsePercentString( m_TaxRateTextBox.Text, out outputTaxRate ) )
               {
                  if( outputTaxRate <= kMaximumTaxRate && outputTaxRate >= -kMaximumTaxRate )
                  {
                     succeeded = true;
                  }
                  else
                  {
                     response = string.Format( Resources.W_MAXIMUM_ALLOWED_BALTYPE_DEC, Util.Double2PercentString( kMaximumTaxRate, true ) );
                  }
               }
               else
               {
                  response = string.Format( Resources.ERR_MSG_INVALID_CHAR, ResourceProxy.Instance.ValidPercentStringCharacters() );
               }
            }
            else
            {
               response = Resources.ERR_MSG_RATE_FIELD_BLANK;
            }
         }
         else if( controlToValidate == m_AgencyReturnTextBox )
         {
            // Nothing to validate since no input control
            succeeded = true;
         }
         else if( controlToValidate == m_SingleReturnLineSelectComboBox )
         {
            if( UsingSingleLineSelection )
            {
               SalesTaxReturnGroupLine groupLine = m_SingleReturnLineSelectComboBox.SelectedItem as SalesTaxReturnGroupLine;
               if( null != groupLine )
               {
                  succeeded = true;
               }
               else
               {
                  response = Resources.ERR_MSG_MUST_SELECT_A_RETURN_LINE;
               }
            }
            else
            {
               succeeded = true;
            }
         }
         else if( controlToValidate == m_MultipleReturnLineSelectTable )
         {
            if( !UsingSingleLineSelection )
            {
               List<SalesTaxReturnGroupLine> selectedReturnLines = GetSelectedGroupLines();
               if( selectedReturnLines.Count > 0 )
               {
                  TaxCodeSetupWizard wizard = Wizard as TaxCodeSetupWizard;
                  
                  string itemName = TaxItem.TaxItemNameFromTaxName( wizard.NewTaxName, GenericTaxLineType );
                  if( wizard.ValidateItemName( itemName, out response  ) )
                  {
                     succeeded = true;

                     if( selectedReturnLines.Count > 1 )
                     {
                        foreach( SalesTaxReturnGroupLine groupLine in selectedReturnLines )
                        {
                           itemName = CreateTaxItemNameFromGroupLine( groupLine );

                           if( !wizard.ValidateItemName( itemName, out response ) )
                           {                              
                              succeeded = false;
                              break;
                           }
                        }
                     }
                  }
               }
               else
               {
                  response = String.Format( Properties.Resources.ERR_MSG_NO_RETURN_LINE_SELECTED );
               }
            }
            else
            {
               succeeded = true;
            }
         }
         else
         {
            Operations.Manager.SEVERE_ERROR_MSG( "{0} is not a valid control", controlToValidate );
            succeeded = false;
         }
         
         return succeeded;
      }

      public override void Step_Validated()
      {
         if (!this.m_NoRateAppliedCheckBox.Checked)
         {
            double rateValue = double.NaN;
            if( !Util.TryParsePercentString( m_TaxRateTextBox.Text, out rateValue ) )
            {
               Operations.Manager.SEVERE_ERROR_MSG( "Tax rate percentage value [{0}] is invalid.", m_TaxRateTextBox.Text );
            }

            if( Operations.Manager.VERIFY( !double.IsNaN( rateValue ) ) )
            {
               TaxCodeSetupWizard wizard = Wizard as TaxCodeSetupWizard;

               TaxItem taxItemToCreate = new TaxItem( wizard.NewTaxName, 
                                                      GenericTaxLineType,
                                                      wizard.SelectedAgency );
               taxItemToCreate.RateIsPercent = true;

               List<SalesTaxReturnGroupLine> selectedGroupLines = GetSelectedGroupLines();
               if( Operations.Manager.VERIFY_MSG( selectedGroupLines.Count > 0, "One or more group lines must be selected." ) )
               {
                  if( ( selectedGroupLines.Count == 1 )
                   && ( ( GenericTaxLineType == SalesTaxReturnLine.SalesTaxLineType.TaxOnPurchases && selectedGroupLines[0].IsTaxOnPurchases() ) 
                     || ( GenericTaxLineType == SalesTaxReturnLine.SalesTaxLineType.TaxOnSales && selectedGroupLines[0].IsTaxOnSales() ) ) )
                  {
                     // Only one group line selected
                     taxItemToCreate.ReturnLineID = selectedGroupLines[0].Id;

                     // Modify rate based on group line.
                     taxItemToCreate.Rate = ModifyRateForGroupLine( rateValue, selectedGroupLines[0] );

                     // Set the target tax item
                     TargetTaxItem = taxItemToCreate;
                  }
                  else
                  {
                     // Multiple group lines selected, create a TaxGroup.
                     Operations.Manager.DBG_ASSERT( m_MultipleReturnLineSelectPanel.Enabled );

                     TaxGroup targetTaxGroup = new TaxGroup();
                     targetTaxGroup.Name = taxItemToCreate.Name;
                     targetTaxGroup.Description = taxItemToCreate.Description;

                     foreach( SalesTaxReturnGroupLine groupLine in selectedGroupLines )
                     {
                        if( Operations.Manager.VERIFY( null != groupLine ) )
                        {
                           TaxItem component = taxItemToCreate.Clone(); // Create a taxitem copy of the 'master' tax item.
                           
                           component.ReturnLineID = groupLine.Id;       // Give it the return line association
                           component.Rate = ModifyRateForGroupLine( rateValue, groupLine ); // Modify rate based on group line

                           // Give it a specific name since this is a member of the tax group
                           component.Name = CreateTaxItemNameFromGroupLine( groupLine );
                           SalesTaxReturn taxReturn = wizard.SelectedAgency.Return;
                           string itemDescription = String.Format( Properties.Resources.TAX_ITEM_DESC_WITH_GROUP_LINE_FORMAT, wizard.NewTaxName, taxReturn.GetReturnLineDisplayName(groupLine.TaxLine), taxReturn.GetReturnLineDisplayName(groupLine.TaxableLine) );
                           component.Description = TaxItem.TaxItemDescriptionFromTaxDescription( itemDescription, component.TaxType );

                           targetTaxGroup.AddTaxItem( component );      // Add it to the group
                        }
                     }

                     Operations.Manager.DBG_ASSERT( targetTaxGroup.ItemCount > 0 );

                     // Set the target tax item
                     TargetTaxItem = targetTaxGroup;

                     // Must consolidate tax items from tax groups now that the target tax item has been defined.
                     GetSelectedTaxCode().ConsolidateTaxItemsFromTaxGroups();
                  }
               }
            }
         }
         else
         {
            TargetTaxItem = null;
         }
      }

      protected SalesTaxReturnGroupLine GetGroupLineFromRow( DataGridViewRow row )
      {
         Operations.Manager.DBG_ASSERT( null != row );
         Operations.Manager.DBG_ASSERT( row.DataGridView == m_MultipleReturnLineSelectTable );

         TaxCodeSetupWizard wizard = Wizard as TaxCodeSetupWizard;
         Operations.Manager.DBG_ASSERT( null != wizard.SelectedAgency );

         SalesTaxReturnGroupLine groupLine = null;
         short id = -1;
         
         // Defense: shouldn't need this since we don't allow editing of the ID column, but just in case.
         if( Int16.TryParse( Convert.ToString( row.Cells[m_TaxReturnLineIdColumn.Name].Value, System.Globalization.CultureInfo.InvariantCulture ), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out id ) )
         {
            groupLine = wizard.SelectedAgency.Return.GroupLines[id];
         }

         Operations.Manager.DBG_ASSERT( null != groupLine );
         return groupLine;
      }

      protected List<SalesTaxReturnGroupLine> GetSelectedGroupLines()
      {
         List<SalesTaxReturnGroupLine> selectedGroupLines = new List<SalesTaxReturnGroupLine>();
         if( UsingSingleLineSelection )
         {
            SalesTaxReturnGroupLine groupLine = m_SingleReturnLineSelectComboBox.SelectedItem as SalesTaxReturnGroupLine;
            if( null != groupLine )
            {
               selectedGroupLines.Add( groupLine );
            }
         }
         else
         {
            foreach( DataGridViewRow currentRow in m_MultipleReturnLineSelectTable.Rows )
            {
               DataGridViewCheckBoxCell selectedCell = currentRow.Cells[m_TaxReturnLineSelectedColumn.Name] as DataGridViewCheckBoxCell;
               if( Operations.Manager.VERIFY( null != selectedCell ) )
               {
                  if( selectedCell.Value == selectedCell.TrueValue )
                  {
                     SalesTaxReturnGroupLine groupLine = GetGroupLineFromRow( currentRow );
                     if( Operations.Manager.VERIFY( null != groupLine ) )
                     {
                        selectedGroupLines.Add( groupLine );
                     }
                  }
               }
            }
         }
         return selectedGroupLines;
      }

      protected string CreateTaxItemNameFromGroupLine( SalesTaxReturnGroupLine groupLine )
      {
         TaxCodeSetupWizard wizard = Wizard as TaxCodeSetupWizard;
         string itemName = String.Empty;
         if( Operations.Manager.VERIFY_MSG( null != groupLine, "Item name cannot be created as no group line was provided." ) )
         {
            // Create a unique tax item name.
            string taxLine = Resources.TAX_ITEM_LINE_MISSING_PLACEHOLDER;
            if( null != groupLine.TaxLine
             && !string.IsNullOrEmpty( groupLine.TaxLine.Line ) )
            {
               taxLine = groupLine.TaxLine.Line;
            }
            
            string taxableLine = Resources.TAX_ITEM_LINE_MISSING_PLACEHOLDER;
            if( null != groupLine.TaxableLine
             && !string.IsNullOrEmpty( groupLine.TaxableLine.Line ) )
            {
               taxableLine = groupLine.TaxableLine.Line;
            }
            
            string groupLineSuffix = String.Format( Resources.TAX_ITEM_GROUP_LINE_FORMAT, taxLine, taxableLine );

            itemName = wizard.NewTaxName + groupLineSuffix;

            if( itemName.Length > kMaximumTaxItemNameLength )
            {
               int entriesToRemove = itemName.Length - kMaximumTaxItemNameLength;
               int startIndex = Math.Max( 0, itemName.Length - groupLineSuffix.Length - entriesToRemove );
               // Remove the specific number of entries past the group line suffix to allow for the group line suffix to
               // be preserved. When the suffix alone is too long, the name keeps its last characters.
               itemName = itemName.Remove( startIndex, entriesToRemove );
            }
         }
         else
         {
            itemName = wizard.NewTaxName; // Default to just using the tax name.
         }

         return TaxItem.TaxItemNameFromTaxName( itemName, GenericTaxLineType );
      }

      protected SalesTaxCode GetSelectedTaxCode()
      {
         SalesTaxCode selectedTaxCode = null;
         TaxCodeSetupWizard wizard = Wizard as TaxCodeSetupWizard;
         if( Operations.Manager.VERIFY( null != wizard )
          && Operations.Manager.VERIFY( null != wizard.SelectedTaxCode ) )
         {
            selectedTaxCode = wizard.SelectedTaxCode;
         }
         return selectedTaxCode;
      }
      
      protected virtual bool CanAddGroupLine( SalesTaxReturnGroupLine returnGroupLine )
      {
         bool permitAdd = true;
         if( m_ShowDomesticLinesOnlyRadioButton.Checked )
         {
            permitAdd = returnGroupLine.HasDomesticLinesOnly();
         }
         return permitAdd;
      }
     
      protected virtual double ModifyRateForGroupLine( double originalRate, SalesTaxReturnGroupLine groupLine )
      {
         throw new System.NotImplementedException( "ModifyRateForGroupLine must be implemented in derived class." );
      }
      #endregion

      #region Component Designer generated code
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         if( disposing && ( components != null ) )
         {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      #region Component Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
            Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel verticalLayoutPanel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnterNewTaxRateStep));
            Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel verticalLayoutPanel2;
            Intuit.FenriVex.UI.CustomControls.Panel taxRatePanel;
            Intuit.FenriVex.UI.CustomControls.Label percentSalesLabel;
            Intuit.FenriVex.UI.CustomControls.Label salesReturnLineVerifyLabel;
            Intuit.FenriVex.UI.CustomControls.Label salesReturnLineLabel;
            Intuit.FenriVex.UI.CustomControls.Label salesTaxReturnLabel;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_TitleLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            this.m_NoRateAppliedCheckBox = new Intuit.FenriVex.UI.CustomControls.CheckBox();
            this.m_TaxRateGroupBox = new Intuit.FenriVex.UI.CustomControls.GroupBox();
            this.m_TaxRateLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            this.m_TaxRateTextBox = new Intuit.FenriVex.UI.CustomControls.TextBox();
            this.m_SingleReturnLineSelectPanel = new Intuit.FenriVex.UI.CustomControls.Panel();
            this.m_AgencyReturnTextBox = new Intuit.FenriVex.UI.CustomControls.TextBox();
            this.m_SingleReturnLineSelectComboBox = new Intuit.FenriVex.UI.CustomControls.ComboBox();
            this.m_MultipleReturnLineSelectPanel = new Intuit.FenriVex.UI.CustomControls.Panel();
            this.m_ShowAllLinesRadioButton = new Intuit.FenriVex.UI.CustomControls.RadioButton();
            this.m_ShowDomesticLinesOnlyRadioButton = new Intuit.FenriVex.UI.CustomControls.RadioButton();
            this.m_MultipleReturnLineSelectTable = new Intuit.FenriVex.UI.CustomControls.DataGridView();
            this.m_TaxReturnLineIdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_TaxReturnLineSelectedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.m_TaxReturnLineDescriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_MultiSelectTaxLinesLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            verticalLayoutPanel = new Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel();
            verticalLayoutPanel2 = new Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel();
            taxRatePanel = new Intuit.FenriVex.UI.CustomControls.Panel();
            percentSalesLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            salesReturnLineVerifyLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            salesReturnLineLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            salesTaxReturnLabel = new Intuit.FenriVex.UI.CustomControls.Label();
            verticalLayoutPanel.SuspendLayout();
            this.m_TaxRateGroupBox.SuspendLayout();
            verticalLayoutPanel2.SuspendLayout();
            taxRatePanel.SuspendLayout();
            this.m_SingleReturnLineSelectPanel.SuspendLayout();
            this.m_MultipleReturnLineSelectPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_MultipleReturnLineSelectTable)).BeginInit();
            this.SuspendLayout();
            // 
            // verticalLayoutPanel
            // 
            resources.ApplyResources(verticalLayoutPanel, "VerticalLayoutPanel");
            verticalLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            verticalLayoutPanel.Controls.Add(this.m_TitleLabel);
            verticalLayoutPanel.Controls.Add(this.m_NoRateAppliedCheckBox);
            verticalLayoutPanel.Controls.Add(this.m_TaxRateGroupBox);
            verticalLayoutPanel.Name = "VerticalLayoutPanel";
            // 
            // m_TitleLabel
            // 
            resources.ApplyResources(this.m_TitleLabel, "m_TitleLabel");
            this.m_TitleLabel.Name = "m_TitleLabel";
            // 
            // m_NoRateAppliedCheckBox
            // 
            resources.ApplyResources(this.m_NoRateAppliedCheckBox, "m_NoRateAppliedCheckBox");
            this.m_NoRateAppliedCheckBox.Name = "m_NoRateAppliedCheckBox";
            this.m_NoRateAppliedCheckBox.UseVisualStyleBackColor = true;
            this.m_NoRateAppliedCheckBox.CheckedChanged += new System.EventHandler(this.NoRateApplied_CheckChanged);
            // 
            // m_TaxRateGroupBox
            // 
            resources.ApplyResources(this.m_TaxRateGroupBox, "m_TaxRateGroupBox");
            this.m_TaxRateGroupBox.Controls.Add(verticalLayoutPanel2);
            this.m_TaxRateGroupBox.Name = "m_TaxRateGroupBox";
            this.m_TaxRateGroupBox.TabStop = false;
            // 
            // verticalLayoutPanel2
            // 
            resources.ApplyResources(verticalLayoutPanel2, "GroupBoxVerticalLayoutPanel");
            verticalLayoutPanel2.Controls.Add(taxRatePanel);
            verticalLayoutPanel2.Controls.Add(this.m_SingleReturnLineSelectPanel);
            verticalLayoutPanel2.Controls.Add(this.m_MultipleReturnLineSelectPanel);
            verticalLayoutPanel2.Name = "GroupBoxVerticalLayoutPanel";
            // 
            // taxRatePanel
            // 
            taxRatePanel.Controls.Add(percentSalesLabel);
            taxRatePanel.Controls.Add(this.m_TaxRateLabel);
            taxRatePanel.Controls.Add(this.m_TaxRateTextBox);
            resources.ApplyResources(taxRatePanel, "TaxRatePanel");
            taxRatePanel.Name = "TaxRatePanel";
            // 
            // percentSalesLabel
            // 
            resources.ApplyResources(percentSalesLabel, "percentSalesLabel");
            percentSalesLabel.Name = "percentSalesLabel";
            // 
            // m_TaxRateLabel
            // 
            resources.ApplyResources(this.m_TaxRateLabel, "m_TaxRateLabel");
            this.m_TaxRateLabel.MaximumSize = new System.Drawing.Size(257, 0);
            this.m_TaxRateLabel.Name = "m_TaxRateLabel";
            // 
            // m_TaxRateTextBox
            // 
            resources.ApplyResources(this.m_TaxRateTextBox, "m_TaxRateTextBox");
            this.m_TaxRateTextBox.Name = "m_TaxRateTextBox";
            // 
            // m_SingleReturnLineSelectPanel
            // 
            this.m_SingleReturnLineSelectPanel.Controls.Add(this.m_AgencyReturnTextBox);
            this.m_SingleReturnLineSelectPanel.Controls.Add(salesReturnLineVerifyLabel);
            this.m_SingleReturnLineSelectPanel.Controls.Add(this.m_SingleReturnLineSelectComboBox);
            this.m_SingleReturnLineSelectPanel.Controls.Add(salesReturnLineLabel);
            this.m_SingleReturnLineSelectPanel.Controls.Add(salesTaxReturnLabel);
            resources.ApplyResources(this.m_SingleReturnLineSelectPanel, "m_SingleReturnLineSelectPanel");
            this.m_SingleReturnLineSelectPanel.Name = "m_SingleReturnLineSelectPanel";
            // 
            // m_AgencyReturnTextBox
            // 
            resources.ApplyResources(this.m_AgencyReturnTextBox, "m_AgencyReturnTextBox");
            this.m_AgencyReturnTextBox.Name = "m_AgencyReturnTextBox";
            this.m_AgencyReturnTextBox.ReadOnly = true;
            // 
            // salesReturnLineVerifyLabel
            // 
            resources.ApplyResources(salesReturnLineVerifyLabel, "SalesReturnLineVerifyLabel");
            salesReturnLineVerifyLabel.MaximumSize = new System.Drawing.Size(260, 0);
            salesReturnLineVerifyLabel.Name = "SalesReturnLineVerifyLabel";
            // 
            // m_SingleReturnLineSelectComboBox
            // 
            this.m_SingleReturnLineSelectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_SingleReturnLineSelectComboBox.DropDownWidth = 250;
            resources.ApplyResources(this.m_SingleReturnLineSelectComboBox, "m_SingleReturnLineSelectComboBox");
            this.m_SingleReturnLineSelectComboBox.FormattingEnabled = true;
            this.m_SingleReturnLineSelectComboBox.Name = "m_SingleReturnLineSelectComboBox";
            // 
            // salesReturnLineLabel
            // 
            resources.ApplyResources(salesReturnLineLabel, "SalesReturnLineLabel");
            salesReturnLineLabel.Name = "SalesReturnLineLabel";
            // 
            // salesTaxReturnLabel
            // 
            resources.ApplyResources(salesTaxReturnLabel, "SalesTaxReturnLabel");
            salesTaxReturnLabel.Name = "SalesTaxReturnLabel";
            // 
            // m_MultipleReturnLineSelectPanel
            // 
            this.m_MultipleReturnLineSelectPanel.Controls.Add(this.m_ShowAllLinesRadioButton);
            this.m_MultipleReturnLineSelectPanel.Controls.Add(this.m_ShowDomesticLinesOnlyRadioButton);
            this.m_MultipleReturnLineSelectPanel.Controls.Add(this.m_MultipleReturnLineSelectTable);
            this.m_MultipleReturnLineSelectPanel.Controls.Add(this.m_MultiSelectTaxLinesLabel);
            resources.ApplyResources(this.m_MultipleReturnLineSelectPanel, "m_MultipleReturnLineSelectPanel");
            this.m_MultipleReturnLineSelectPanel.Name = "m_MultipleReturnLineSelectPanel";
            // 
            // m_ShowAllLinesRadioButton
            // 
            resources.ApplyResources(this.m_ShowAllLinesRadioButton, "m_ShowAllLinesRadioButton");
            this.m_ShowAllLinesRadioButton.Name = "m_ShowAllLinesRadioButton";
            this.m_ShowAllLinesRadioButton.TabStop = true;
            this.m_ShowAllLinesRadioButton.UseVisualStyleBackColor = true;
            this.m_ShowAllLinesRadioButton.CheckedChanged += new System.EventHandler(this.ReturnLineFilteringChanged);
            // 
            // m_ShowDomesticLinesOnlyRadioButton
            // 
            resources.ApplyResources(this.m_ShowDomesticLinesOnlyRadioButton, "m_ShowDomesticLinesOnlyRadioButton");
            this.m_ShowDomesticLinesOnlyRadioButton.Checked = true;
            this.m_ShowDomesticLinesOnlyRadioButton.Name = "m_ShowDomesticLinesOnlyRadioButton";
            this.m_ShowDomesticLinesOnlyRadioButton.TabStop = true;
            this.m_ShowDomesticLinesOnlyRadioButton.UseVisualStyleBackColor = true;
            this.m_ShowDomesticLinesOnlyRadioButton.CheckedChanged += new System.EventHandler(this.ReturnLineFilteringChanged);
            // 
            // m_MultipleReturnLineSelectTable
            // 
            this.m_MultipleReturnLineSelectTable.AllowUserToAddRows = false;
            this.m_MultipleReturnLineSelectTable.AllowUserToDeleteRows = false;
            this.m_MultipleReturnLineSelectTable.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.m_MultipleReturnLineSelectTable.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.m_MultipleReturnLineSelectTable.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_MultipleReturnLineSelectTable.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.m_MultipleReturnLineSelectTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_MultipleReturnLineSelectTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_TaxReturnLineIdColumn,
            this.m_TaxReturnLineSelectedColumn,
            this.m_TaxReturnLineDescriptionColumn});
            resources.ApplyResources(this.m_MultipleReturnLineSelectTable, "m_MultipleReturnLineSelectTable");
            this.m_MultipleReturnLineSelectTable.Name = "m_MultipleReturnLineSelectTable";
            this.m_MultipleReturnLineSelectTable.RowHeadersVisible = false;
            this.m_MultipleReturnLineSelectTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_MultipleReturnLineSelectTable.TabStop = false;
            this.m_MultipleReturnLineSelectTable.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.GroupLine_CellValueChanged);
            this.m_MultipleReturnLineSelectTable.CurrentCellDirtyStateChanged += new System.EventHandler(this.GroupLine_CurrentCellDirtyStateChanged);
            // 
            // m_TaxReturnLineIdColumn
            // 
            resources.ApplyResources(this.m_TaxReturnLineIdColumn, "m_TaxReturnLineIdColumn");
            this.m_TaxReturnLineIdColumn.Name = "m_TaxReturnLineIdColumn";
            this.m_TaxReturnLineIdColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // m_TaxReturnLineSelectedColumn
            // 
            this.m_TaxReturnLineSelectedColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.m_TaxReturnLineSelectedColumn.FalseValue = "false";
            resources.ApplyResources(this.m_TaxReturnLineSelectedColumn, "m_TaxReturnLineSelectedColumn");
            this.m_TaxReturnLineSelectedColumn.IndeterminateValue = "indeterminate";
            this.m_TaxReturnLineSelectedColumn.Name = "m_TaxReturnLineSelectedColumn";
            this.m_TaxReturnLineSelectedColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.m_TaxReturnLineSelectedColumn.TrueValue = "true";
            // 
            // m_TaxReturnLineDescriptionColumn
            // 
            this.m_TaxReturnLineDescriptionColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.m_TaxReturnLineDescriptionColumn, "m_TaxReturnLineDescriptionColumn");
            this.m_TaxReturnLineDescriptionColumn.Name = "m_TaxReturnLineDescriptionColumn";
            this.m_TaxReturnLineDescriptionColumn.ReadOnly = true;
            this.m_TaxReturnLineDescriptionColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // m_MultiSelectTaxLinesLabel
            // 
            resources.ApplyResources(this.m_MultiSelectTaxLinesLabel, "m_MultiSelectTaxLinesLabel");
            this.m_MultiSelectTaxLinesLabel.Name = "m_MultiSelectTaxLinesLabel";
            // 
            // EnterNewTaxRateStep
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(verticalLayoutPanel);
            this.Name = "EnterNewTaxRateStep";
            verticalLayoutPanel.ResumeLayout(false);
            verticalLayoutPanel.PerformLayout();
            this.m_TaxRateGroupBox.ResumeLayout(false);
            this.m_TaxRateGroupBox.PerformLayout();
            verticalLayoutPanel2.ResumeLayout(false);
            taxRatePanel.ResumeLayout(false);
            taxRatePanel.PerformLayout();
            this.m_SingleReturnLineSelectPanel.ResumeLayout(false);
            this.m_SingleReturnLineSelectPanel.PerformLayout();
            this.m_MultipleReturnLineSelectPanel.ResumeLayout(false);
            this.m_MultipleReturnLineSelectPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_MultipleReturnLineSelectTable)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

      }
      #endregion

      #endregion

   }
}
