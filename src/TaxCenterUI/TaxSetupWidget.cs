/*
 * Shows a dashboard panel of sales tax codes and, for the selected code, its sales and purchase
 * tax items and the return lines of the selected item's agency, joined by drawn connector lines.
 * RefreshData fills the codes table from the dashboard's configuration and restores or picks a
 * current row. The codes table's CurrentCellChanged runs SalesTaxCode_SelectionChanged, which
 * refills both item tables, and a row selection in either item table runs
 * TaxItem_SelectionChanged, which fills the return table and highlights the item's lines.
 * Widget_Resize divides the panel width among the tables and re-places the connectors. Sort state
 * of the codes and item tables is saved as XML on sortable header clicks and reapplied through
 * ParseMetaData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Globalization;
using System.Drawing;

using Intuit.FenriVex.UTM;
using Intuit.FenriVex.UI.InterOpUtils;
using Intuit.FenriVex.TaxCenter.UI.Properties;
using CustomControls = Intuit.FenriVex.UI.CustomControls;

namespace TaxCenterUI
{
    /// <summary>
    /// This class is the tax setup widget for the Dashboard.
    /// </summary>
    internal class TaxSetupWidget : UserControl, IWidget
    {
        #region Private Instance Variables
        /// <summary>
        /// Cached host form found by SalesTaxDashboard's walk up the parent chain; stays null until
        /// the widget sits inside a TaxCenterUIForm, and once found it is kept for the widget's
        /// lifetime.
        /// </summary>
        private TaxCenterUIForm m_SalesTaxDashboard = null;
        /// <summary>
        /// Starts at -1 until the host assigns WidgetId; the value is passed with every controller
        /// command and with the saved preferences payload.
        /// </summary>
        private int m_WidgetId = -1;
        #endregion

        #region Designer Fields
        /// <summary>
        /// Disposed by Dispose only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds one row per visible tax code, name then description; its current row decides what
        /// the item tables show, and its name cells are the keys used to look codes up in the
        /// configuration.
        /// </summary>
        private CustomControls.DataGridView m_SalesTaxCodesTable;
        /// <summary>
        /// The four connector lines are sized and placed only by LayoutInterTableConnections, from
        /// the positions of the tables they join; the designer lengths are only starting values.
        /// </summary>
        private CustomControls.Line m_PurchaseTaxItemsConnectorLine;
        private CustomControls.Line m_VerticalTaxItemsConnectorLine;
        private CustomControls.Line m_SalesTaxCodesConnectorLine;
        private CustomControls.Line m_SalesTaxItemsConnectorLine;
        /// <summary>
        /// Rows hold name, rate, return line, return and agency for the selected code's sales
        /// items; column 0 must stay the item name, because TaxItem_SelectionChanged reads the name
        /// from the first cell.
        /// </summary>
        private CustomControls.DataGridView m_SalesTaxItemsTable;
        /// <summary>
        /// Same five-column layout as the sales item table; at most one of the two item tables
        /// keeps a selected row, because each selection change clears the other table.
        /// </summary>
        private CustomControls.DataGridView m_PurchaseTaxItemsTable;
        private CustomControls.Label m_PurchaseTaxItemsLabel;
        /// <summary>
        /// Rows hold return line id, line and description for one agency's return; its Tag
        /// remembers which return object is displayed so repeated selections on the same return
        /// only restyle rows.
        /// </summary>
        private CustomControls.DataGridView m_TaxReturnTable;
        private CustomControls.Label m_TaxReturnTitleLabel;
        /// <summary>
        /// Container of all tables, labels and connectors; its client width, less padding and
        /// margins, is the width Widget_Resize divides between the tables.
        /// </summary>
        private CustomControls.Panel m_TaxCodesAndRatesPanel;
        private CustomControls.Label m_SalesTaxItemsLabel;
        /// <summary>
        /// The item name columns of both item tables are compared by reference in the double-click
        /// and mouse-enter handlers to decide which editor to open and where to show the hand
        /// cursor.
        /// </summary>
        private DataGridViewTextBoxColumn m_PurchaseTaxItemNameColumn;
        private DataGridViewTextBoxColumn m_PurchaseTaxItemRateColumn;
        private DataGridViewTextBoxColumn m_PurchaseTaxItemReturnLineColumn;
        private DataGridViewTextBoxColumn m_PurchaseTaxItemReturnColumn;
        private DataGridViewTextBoxColumn m_PurchaseTaxItemAgencyColumn;
        private DataGridViewTextBoxColumn m_SalesTaxItemNameColumn;
        private DataGridViewTextBoxColumn m_SalesTaxItemRateColumn;
        private DataGridViewTextBoxColumn m_SalesTaxItemReturnLineColumn;
        private DataGridViewTextBoxColumn m_SalesTaxItemReturnColumn;
        private DataGridViewTextBoxColumn m_SalesTaxItemAgencyColumn;
        /// <summary>
        /// Holds each return line id as invariant-culture text; TaxItem_SelectionChanged parses it
        /// back to Int16 to match lines, and PopulateTaxReturnTable sorts on it.
        /// </summary>
        private DataGridViewTextBoxColumn m_TaxReturnLineIdColumn;
        private DataGridViewTextBoxColumn m_TaxReturnLineNameColumn;
        private DataGridViewTextBoxColumn m_TaxReturnLineDescriptionColumn;
        /// <summary>
        /// Its Name is the key used to read a row's code name; those names are keys into the
        /// configuration's SalesTaxCodes and are compared with the priority names when picking a
        /// first selection.
        /// </summary>
        private DataGridViewTextBoxColumn m_SalesTaxCodeNameColumn;
        private DataGridViewTextBoxColumn m_SalesTaxCodeDescriptionColumn;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for the sales tax status widget that shows the various IDs and tax setting status.
        /// </summary>
        public TaxSetupWidget()
        {
            // Builds every control and wires all event handlers; the tables stay empty until the
            // host calls RefreshData.
            InitializeComponent();
        }
        #endregion

        #region UI Handlers
        /// <summary>
        /// Sends the fixed wizard command string to the controller under this widget's id; the
        /// controller decides how to open it.
        /// </summary>
        private void ChangeTaxSetupButton_Click(object sender, EventArgs e)
        {
            TaxCenterController.ExecuteCommand(WidgetId,
                                               TaxCenterController.ControllerCommands.eLaunchOnlineExperience,
                                               "qbw:sales_tax_code_wizard");
        }

        /// <summary>
        /// Same pattern as the setup button, with a command string that asks for the mapping page
        /// non-modally.
        /// </summary>
        private void LaunchTaxCodeMappingButton_Click(object sender, EventArgs e)
        {
            TaxCenterController.ExecuteCommand(WidgetId,
                                               TaxCenterController.ControllerCommands.eLaunchOnlineExperience,
                                               "qbw:sales_tax_code_mapping?modal=false");
        }

        /// <summary>
        /// Both help links share this handler; each carries its own command in LinkCommand, and a
        /// link whose command is null or empty does nothing.
        /// </summary>
        private void Action_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
        {
            CustomControls.LinkLabel link = sender as CustomControls.LinkLabel;
            if (null != link && false == String.IsNullOrEmpty(link.LinkCommand))
            {
                TaxCenterController.ExecuteCommand(WidgetId, TaxCenterController.ControllerCommands.eLaunchOnlineExperience, link.LinkCommand);
            }
        }

        /// <summary>
        /// Re-placing the connectors on every layout pass keeps them attached to the tables even
        /// when the framework moves controls without a Resize of this widget.
        /// </summary>
        private void Widget_Layout(object sender, LayoutEventArgs e)
        {
            LayoutInterTableConnections();
        }

        /// <summary>
        /// Width is split so the codes table takes a third of the available space; with the return
        /// table shown it matches the codes width and the sales items table takes the rest.
        /// Example: 900 available with the return table visible gives 300, 300 and 300; hidden
        /// gives codes 300 and items 600. Integer division sends any remainder to the items table,
        /// so 901 hidden gives 300 and 601.
        /// </summary>
        private void Widget_Resize(object sender, EventArgs e)
        {
            // Paired with ResumeLayout at the end so the many size and location changes below
            // produce one layout pass instead of one per assignment.
            m_TaxCodesAndRatesPanel.SuspendLayout();

            // Start from the panel's inner width and remove the horizontal margins of the codes
            // and sales items tables, so the computed widths plus margins fill the panel exactly.
            int newTaxItemsWidth =
                m_TaxCodesAndRatesPanel.ClientSize.Width - m_TaxCodesAndRatesPanel.Padding.Horizontal -
                m_SalesTaxCodesTable.Margin.Horizontal -
                m_SalesTaxItemsTable.Margin.Horizontal;

            if (m_TaxReturnTable.Visible)
            {
                // The return table's margins only take space when it is shown; subtracting them
                // otherwise would leave an unused gap at the right.
                newTaxItemsWidth -= m_TaxReturnTable.Margin.Horizontal;

            }

            // size the tax code table
            m_SalesTaxCodesTable.Width = newTaxItemsWidth / 3;

            // size the return table if applicable
            if (m_TaxReturnTable.Visible)
            {
                // The return table copies the codes table width, so the two side columns stay
                // equal.
                m_TaxReturnTable.Width = m_SalesTaxCodesTable.Width;
 
                // shrink the sales tax item table to allow room the return table
                m_SalesTaxItemsTable.Width = newTaxItemsWidth - m_SalesTaxCodesTable.Width - m_TaxReturnTable.Width;                        
            }

            // set the sales tax item table width
            else
            {
                // Without the return table the sales items table takes everything the codes table
                // did not.
                m_SalesTaxItemsTable.Width = newTaxItemsWidth - m_SalesTaxCodesTable.Width;
            }

            // The height under the sales items table's top edge, less its bottom margin, the
            // purchase label and margins and the panel's bottom padding, is halved so both item
            // tables get equal height. Example: parent 400, top 40, margin 3, label 14, label
            // margins 6, purchase margins 6, padding 5 gives (400-40-3-14-6-6-5)/2 = 163.
            m_SalesTaxItemsTable.Height =
                (m_SalesTaxItemsTable.Parent.Height - m_SalesTaxItemsTable.Location.Y -
                m_SalesTaxItemsTable.Margin.Bottom -
                m_PurchaseTaxItemsLabel.Height -
                m_PurchaseTaxItemsLabel.Margin.Vertical -
                m_PurchaseTaxItemsTable.Margin.Vertical -
                m_PurchaseTaxItemsTable.Parent.Padding.Bottom) / 2;

            // Place the sales items table just right of the codes table, honouring the codes
            // table's right margin and its own left margin; Y is kept from the designer.
            m_SalesTaxItemsTable.Location =
                new Point(m_SalesTaxCodesTable.Location.X +
                          m_SalesTaxCodesTable.Width +
                          m_SalesTaxCodesTable.Margin.Right +
                          m_SalesTaxItemsTable.Margin.Left, m_SalesTaxItemsTable.Location.Y);

            // The heading label follows the table's new X so it stays aligned above it.
            m_SalesTaxItemsLabel.Location =
                new Point(m_SalesTaxItemsTable.Location.X, m_SalesTaxItemsLabel.Location.Y);

            // The purchase table mirrors the sales table's size, so the two item tables always
            // line up in one column.
            m_PurchaseTaxItemsTable.Width = m_SalesTaxItemsTable.Width;
            m_PurchaseTaxItemsTable.Height = m_SalesTaxItemsTable.Height;

            // The purchase table is anchored to the bottom: its bottom edge sits at the parent's
            // height minus bottom padding and its own bottom margin, with its height computed
            // above.
            m_PurchaseTaxItemsTable.Location =
                new Point(m_SalesTaxItemsTable.Location.X,
                          (m_PurchaseTaxItemsTable.Parent.Height -
                           m_PurchaseTaxItemsTable.Parent.Padding.Bottom -
                           m_PurchaseTaxItemsTable.Margin.Bottom -
                           m_PurchaseTaxItemsTable.Height));

             // The purchase label sits directly above the purchase table, separated by the label's
             // bottom margin.
             m_PurchaseTaxItemsLabel.Location =
                new Point(m_PurchaseTaxItemsTable.Location.X,
                          m_PurchaseTaxItemsTable.Location.Y -
                          m_PurchaseTaxItemsLabel.Margin.Bottom -
                          m_PurchaseTaxItemsLabel.Height);

             // The return table and its title are moved only while visible, to the right of the
             // sales items table with both tables' margins between them.
             if (m_TaxReturnTable.Visible)
             {
                 m_TaxReturnTable.Location =
                    new Point(
                    m_SalesTaxItemsTable.Location.X +
                    m_SalesTaxItemsTable.Width +
                    m_SalesTaxItemsTable.Margin.Right +
                    m_TaxReturnTable.Margin.Left,
                    m_TaxReturnTable.Location.Y
                    );

                 m_TaxReturnTitleLabel.Location =
                    new Point(
                m_TaxReturnTable.Location.X,
                m_TaxReturnTitleLabel.Location.Y
                    );
             }

             // Connectors read the final table positions, so they must be laid out after every
             // table has been moved.
             LayoutInterTableConnections();

            m_TaxCodesAndRatesPanel.ResumeLayout();
        }

        /// <summary>
        /// Wired to the codes table's CurrentCellChanged, so it also runs when RefreshData or the
        /// initial selection sets CurrentCell. Any exception while looking up the code or filling
        /// tables is logged as a severe error and the item tables are left as far as they were
        /// filled.
        /// </summary>
        private void SalesTaxCode_SelectionChanged(object sender, EventArgs e)
        {
            ///////////////////////////////////////////////////////
            // Tax item tables are bound to a tax code table.
            // Connecting the data source of the tax item tables to
            // the selected value of the tax code table would be ideal
            // but the circular dependence of selecting a row in the
            // tax code table to change the data source to the tax items table
            // leads to a trivial case of infinite recursion.
            // Therefore, upon changing sales tax code row selection,
            // the tax item tables are hand populated with items as per
            // the selection.
            // In ever case, empty item tables are handled as special cases.
            ///////////////////////////////////////////////////////

            ///////////////////////////////////////////////////////
            // Clear the item tables for highlight and fill them with the
            // items for the selected tax code.
            ///////////////////////////////////////////////////////
            m_SalesTaxItemsTable.Rows.Clear();
            // ClearMessage pairs with DisplayMessage in PopulateTaxItemTable, so an old
            // empty-table message does not linger over newly added rows.
            m_SalesTaxItemsTable.ClearMessage();
            m_PurchaseTaxItemsTable.Rows.Clear();
            m_PurchaseTaxItemsTable.ClearMessage();

            // CurrentRow is null when the codes table has no rows, such as right after RefreshData
            // clears it; the item tables are then left empty without any message.
            if (null != m_SalesTaxCodesTable.CurrentRow)
            {
                try
                {
                    // get the sales tax code name for the current row
                    DataGridViewCell cell =
                        m_SalesTaxCodesTable.CurrentRow.Cells[m_SalesTaxCodeNameColumn.Name];

                    // obtain the current sales tax code from the configuration
                    SalesTaxCode salesTaxCode =
                        SalesTaxDashboard.SalesTaxConfig.SalesTaxCodes[cell.Value.ToString()];

                    // populate the item tables
                    if (null != salesTaxCode)
                    {
                        // Each call fills one item table from the code's dictionary, shows the
                        // given message if nothing visible was added, and ends with the table's
                        // selection cleared.
                        PopulateTaxItemTable(m_SalesTaxItemsTable, salesTaxCode.SalesTaxItems,
                            Resources.ERR_MSG_NO_SALES_TAX_ITEMS);
                        PopulateTaxItemTable(m_PurchaseTaxItemsTable, salesTaxCode.PurchaseTaxItems,
                            Resources.ERR_MSG_NO_PURCHASE_TAX_ITEMS);

                        //set the selected row for the sales tax item
                        if (0 < m_SalesTaxItemsTable.RowCount)
                        {
                            // Selecting row 0 raises SelectionChanged, which runs
                            // TaxItem_SelectionChanged and fills the return table; sales items
                            // win, and a purchase row is selected only when the code has no
                            // visible sales items.
                            m_SalesTaxItemsTable.Rows[0].Selected = true;
                        }

                        //set the selected row for the purchase tax item
                        else if (0 < m_PurchaseTaxItemsTable.RowCount)
                        {
                            m_PurchaseTaxItemsTable.Rows[0].Selected = true;
                        }

                        //there was no tax items
                        else
                        {
                            // With both item tables empty no SelectionChanged fires, so the return
                            // table is reset here; passing null takes its no-agency path.
                            PopulateTaxReturnTable(null);
                        }


                    }
                }
                catch (Exception exception)
                {
                    // Logging instead of rethrowing keeps a bad configuration entry from breaking
                    // the dashboard's event handling.
                    IOperationsManager ops = Operations.Manager;
                    ops.SEVERE_ERROR_MSG("Exception: {0}", exception);
                }

            }

        }

        /// <summary>
        /// Wired to SelectionChanged of both item tables. Events with no selected row, raised by
        /// ClearSelection and Rows.Clear, are ignored by the check below, which also stops the
        /// cross-clearing from recursing.
        /// </summary>
        private void TaxItem_SelectionChanged(Object sender, EventArgs e)
        {

            DataGridView table = sender as DataGridView;
            if (null != table && 0 < table.SelectedRows.Count)
            {
                ///////////////////////////////////////////////////////
                // Preserve a single selection by clearing either item table
                // that is not the item table that changed.
                ///////////////////////////////////////////////////////
                if (table == m_SalesTaxItemsTable)
                {
                    // Clearing the other table raises its SelectionChanged with zero selected
                    // rows, which returns at the guard, so only this table's event goes on to fill
                    // the return table.
                    m_PurchaseTaxItemsTable.ClearSelection();
                }
                else if (table == m_PurchaseTaxItemsTable)
                {
                    m_SalesTaxItemsTable.ClearSelection();
                }

                // get the tax name for the current row
                DataGridViewCell cell = table.SelectedRows[0].Cells[0];
                // The name read here must be a key of the configuration's TaxItems; VERIFY_MSG
                // returns the condition and reports it when false, in which case the return table
                // is left as it was.
                String taxItemName = cell.Value.ToString();
                IOperationsManager ops = Operations.Manager;
                if (ops.VERIFY_MSG(
                        false == String.IsNullOrEmpty(taxItemName) &&
                        SalesTaxDashboard.SalesTaxConfig.TaxItems.ContainsKey(taxItemName),
                        "Invalid item name [{0}] obtained from selection.", taxItemName))
                {
                    // get the tax item for the current row
                    TaxItem taxItem =
                        SalesTaxDashboard.SalesTaxConfig.TaxItems[taxItemName];

                    // populate the tax return table for highlighting
                    PopulateTaxReturnTable(taxItem.Agency);

                    // get the selected tax return line; an item whose line is not on its return
                    // (already reported when its row was added) highlights no row
                    SalesTaxReturnGroupLine groupLine = null;
                    taxItem.Agency.Return.GroupLines.TryGetValue(taxItem.ReturnLineID, out groupLine);

                    //update return table selection
                    foreach (DataGridViewRow row in m_TaxReturnTable.Rows)
                    {
                        // The id text was written with the invariant culture by
                        // PopulateTaxReturnTable and is parsed back as Int16 to compare with the
                        // group line's tax and taxable line ids.
                        String returnLineIdString =
                           row.Cells[m_TaxReturnLineIdColumn.Name].Value.ToString();
                        short returnLineId = -1;
                        // A row whose id fails to parse is reported and keeps whatever style it
                        // had.
                        if (Operations.Manager.VERIFY_MSG(Int16.TryParse(returnLineIdString,
                            NumberStyles.Number, CultureInfo.InvariantCulture, out returnLineId),
                            "Failed to obtain tax return line id from [{0}].", returnLineIdString))
                        {
                            // Every cell of the row gets the same colours, so the whole row reads
                            // as one highlighted band.
                            foreach (DataGridViewCell returnLineCell in row.Cells)
                            {
                                // tax and taxable lines are highlighted
                                DataGridViewCellStyle returnLineCellStyle =
                                    returnLineCell.Style;
                                // && binds tighter than ||, so each null check inside the
                                // parentheses guards only its own id comparison. A row is
                                // highlighted when its id matches either the tax line or the
                                // taxable line of the item's group line.
                                if (null != groupLine &&
                                    (null != groupLine.TaxLine && returnLineId == groupLine.TaxLine.Id ||
                                    null != groupLine.TaxableLine && returnLineId == groupLine.TaxableLine.Id))
                                {
                                    // Matching rows take the system highlight colours, so the tax
                                    // and taxable lines stand out together.
                                    returnLineCellStyle.BackColor =
                                        System.Drawing.SystemColors.Highlight;
                                    returnLineCellStyle.ForeColor =
                                        System.Drawing.SystemColors.HighlightText;
                                }

                                // non tax and taxable lines are normal
                                else
                                {
                                    // Non-matching rows are reset explicitly because rows kept
                                    // from the same return still carry the colours set by an
                                    // earlier selection.
                                    returnLineCellStyle.BackColor =
                                        System.Drawing.SystemColors.Window;
                                    returnLineCellStyle.ForeColor =
                                        System.Drawing.SystemColors.ControlText;
                                }

                                // handle selection cell styles
                                returnLineCellStyle.SelectionBackColor = returnLineCellStyle.BackColor;
                                // Selection colours copy the normal ones, so the grid's own
                                // full-row selection shows nothing and only this highlighting is
                                // visible.
                                returnLineCellStyle.SelectionForeColor = returnLineCellStyle.ForeColor;
                            }
                        }
                    }

                    // Rows kept from the same return are restyled in place; Mono repaints them
                    // only when asked.
                    m_TaxReturnTable.Invalidate();
                }
            }
        }


        /// <summary>
        /// When a column is resized make sure to auto-size to content then table width 
        /// for the whole table.  Detaches event temporarily to avoid infinite event
        /// recursion.
        /// </summary>
        /// <param name="sender">Sending DataGridView.</param>
        /// <param name="e">Event arguments.</param>
        private void Table_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // The table comes from the column's grid rather than the sender; a grid that is not
            // the custom type fails VERIFY and is left untouched.
            CustomControls.DataGridView table = e.Column.DataGridView as CustomControls.DataGridView;
            if (Operations.Manager.VERIFY(null != table))
            {

                table.ColumnWidthChanged -=
                    new DataGridViewColumnEventHandler(Table_ColumnWidthChanged);
                // Autosizing changes column widths, which raises ColumnWidthChanged again; this
                // call runs while the handler is detached so it cannot re-enter.
                table.AutoSizeColumnsToContentThenTableWidth();
                table.ColumnWidthChanged +=
                    new DataGridViewColumnEventHandler(Table_ColumnWidthChanged);
            }
        }

        /// <summary>
        /// When a table is resized make sure to auto-size to content then table width 
        /// for the whole table.  Detaches event temporarily to avoid infinite event
        /// recursion.
        /// </summary>
        /// <param name="sender">Sending DataGridView</param>
        /// <param name="e">Event arguments.</param>
        private void Table_Resize(object sender, EventArgs e)
        {
            // Wired to the Resize of all four tables; the handler detached is ColumnWidthChanged
            // because the autosize here resizes columns and would otherwise trigger it.
            CustomControls.DataGridView table = sender as CustomControls.DataGridView;
            if (Operations.Manager.VERIFY(null != table))
            {

                table.ColumnWidthChanged -=
                    new DataGridViewColumnEventHandler(Table_ColumnWidthChanged);
                table.AutoSizeColumnsToContentThenTableWidth();
                table.ColumnWidthChanged +=
                    new DataGridViewColumnEventHandler(Table_ColumnWidthChanged);
            }
        }

        /// <summary>
        /// When a column has been clicked, attempt to save off the state
        /// of the columns in the table.  Assumes that if the column is sortable
        /// that it is the query used by clicking.
        /// </summary>
        /// <param name="sender">The DataGridView that changed sorting.</param>
        /// <param name="e">Event arguments.</param>
        private void Table_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            CustomControls.DataGridView table = sender as CustomControls.DataGridView;
            if (Operations.Manager.VERIFY(null != table))
            {
                // A negative column index or a column set to NotSortable means the click cannot
                // change sorting, so nothing is saved; otherwise all three tables' sort states are
                // written together.
                if (0 <= e.ColumnIndex && table.ColumnCount > e.ColumnIndex &&
                    DataGridViewColumnSortMode.NotSortable != table.Columns[e.ColumnIndex].SortMode)
                {
                    SavePreferences();
                }
            }
        }

        /// <summary>
        /// Table cell clicked event for perform special actions when
        /// the lead column is clicked.  Assumes the lead column for
        /// sales and purchase tax item tables is the tax code name.
        /// </summary>
        /// <param name="sender">The DataGridView for the event.</param>
        /// <param name="e">The event data.</param>
        private void Table_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only the code name column and the two item name columns react; other columns do
            // nothing, and the return table is not wired to this handler.
            CustomControls.DataGridView table = sender as CustomControls.DataGridView;
            if (Operations.Manager.VERIFY(null != table))
            {
                if (0 <= e.RowIndex && 0 <= e.ColumnIndex)
                {
                    // get the cell clicked
                    String codeOrItemName = table.Rows[e.RowIndex].Cells[e.ColumnIndex].Value as String;
                    // Columns are matched by reference against the designer fields, so a column
                    // re-created at run time would no longer match.
                    DataGridViewColumn columnClicked = table.Columns[e.ColumnIndex];

                    // launch the appropriate to the clicked column and cell
                    if (columnClicked == m_SalesTaxCodeNameColumn)
                    {
                        SalesTaxCode salesTaxCode = SalesTaxDashboard.SalesTaxConfig.SalesTaxCodes[codeOrItemName];
                        // The editor is addressed by the code's ExportableID as invariant-culture
                        // text, found through the name shown in the clicked cell.
                        TaxCenterController.ExecuteCommand(WidgetId,
                                                           TaxCenterController.ControllerCommands.eLaunchSalesTaxCodeEditor,
                                                           salesTaxCode.ExportableID.ToString(CultureInfo.InvariantCulture));
                    }
                    else if ((columnClicked == m_SalesTaxItemNameColumn) ||
                        (columnClicked == m_PurchaseTaxItemNameColumn))
                    {
                        TaxItem taxItem = SalesTaxDashboard.SalesTaxConfig.TaxItems[codeOrItemName];
                        // Item name columns of both item tables open the same item editor, keyed
                        // by the item's ExportableID.
                        TaxCenterController.ExecuteCommand(WidgetId,
                                                           TaxCenterController.ControllerCommands.eLaunchTaxItemEditor,
                                                           taxItem.ExportableID.ToString(CultureInfo.InvariantCulture));
                    }
                }
            }
        }

        /// <summary>
        /// Table cell entered event for landing the cursor on the
        /// lead column.  Assumes the lead column for sales and
        /// purchase tax item tables is the tax code name.
        /// </summary>
        /// <param name="sender">The DataGridView for the event.</param>
        /// <param name="e">The event data.</param>
        private void Table_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells have negative row indexes and are skipped. Entering a name-column cell
            // adds one MouseMove handler and leaving it removes one, so the add and remove must
            // stay balanced to avoid stacking handlers.
            if (0 <= e.RowIndex)
            {
                CustomControls.DataGridView table = sender as CustomControls.DataGridView;
                if (Operations.Manager.VERIFY(null != table))
                {
                    DataGridViewColumn columnEntered = table.Columns[e.ColumnIndex];
                    if (columnEntered == m_SalesTaxCodeNameColumn ||
                        columnEntered == m_SalesTaxItemNameColumn ||
                        columnEntered == m_PurchaseTaxItemNameColumn)
                    {
                        table.MouseMove += new MouseEventHandler(Table_MouseMove);
                    }
                }
            }
        }

        /// <summary>
        /// Table cell exited event for returning the cursor to normal after the
        /// pointer has left the lead column.  Assumes the lead column for sales and
        /// purchase tax item tables is the tax code name.
        /// </summary>
        /// <param name="sender">The DataGridView for the event.</param>
        /// <param name="e">The event data.</param>
        private void Table_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            CustomControls.DataGridView table = sender as CustomControls.DataGridView;
            if (Operations.Manager.VERIFY(null != table))
            {
                if (0 <= e.RowIndex)
                {
                    DataGridViewColumn columnEntered = table.Columns[e.ColumnIndex];
                    if (columnEntered == m_SalesTaxCodeNameColumn ||
                        columnEntered == m_SalesTaxItemNameColumn ||
                        columnEntered == m_PurchaseTaxItemNameColumn)
                    {
                        // Removes the handler added on enter for the same kind of cell; removing a
                        // handler that is not attached has no effect.
                        table.MouseMove -= new MouseEventHandler(Table_MouseMove);
                    }
                }
                // The cursor is reset on every leave, headers included, so a hand cursor never
                // stays after the pointer leaves a name cell.
                table.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Table cell mouse move event for adjusting the cursor based on the
        /// position.  Used in conjunction with the enter and leave events. Assumes
        /// the lead column for sales and purchase tax item tables is the tax code name.
        /// </summary>
        /// <param name="sender">The DataGridView for the event.</param>
        /// <param name="e">The event data.</param>
        private void Table_MouseMove(object sender, MouseEventArgs e)
        {
            CustomControls.DataGridView table = sender as CustomControls.DataGridView;
            if (Operations.Manager.VERIFY(null != table))
            {
                // HitTest gives the cell under the pointer; ContentBounds is relative to the cell,
                // so the pointer is shifted by the cell's ColumnX and RowY. Example: pointer X 130
                // in a column starting at 100 gives 30 inside the cell.
                DataGridView.HitTestInfo hitTestInfo = table.HitTest(e.X, e.Y);
                if (hitTestInfo.Type == DataGridViewHitTestType.Cell)
                {
                    DataGridViewCell cell = table.Rows[hitTestInfo.RowIndex].Cells[hitTestInfo.ColumnIndex];
                    Point cellPoint = new Point(e.X - hitTestInfo.ColumnX, e.Y - hitTestInfo.RowY);

                    if ((cellPoint.X > cell.ContentBounds.Left) && (cellPoint.X < cell.ContentBounds.Right))
                    {
                        if ((cellPoint.Y > cell.ContentBounds.Top) && (cellPoint.Y < cell.ContentBounds.Bottom))
                        {
                            // Hand cursor only when the pointer is strictly inside the cell's
                            // content rectangle, so hovering empty space in a name cell shows the
                            // normal cursor.
                            table.Cursor = Cursors.Hand;
                            return;
                        }
                    }
                    // Inside a cell but outside its content the cursor returns to default; hits on
                    // headers or empty grid area leave the cursor unchanged.
                    table.Cursor = Cursors.Default;
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a dashboard handle used to obtain the current sales tax configuration.
        /// </summary>
        /// 
        private TaxCenterUIForm SalesTaxDashboard
        {
            get
            {
                //break outside of widget
                if(null == m_SalesTaxDashboard)
                {
                    // The walk starts from this control's parent, checks each ancestor in turn and
                    // stops at the first TaxCenterUIForm; if none is found the property returns
                    // null and the walk repeats on the next access.
                    for(Control parent = this; null != parent.Parent; parent = parent.Parent)
                    {
                        m_SalesTaxDashboard = parent.Parent as TaxCenterUIForm;
                        if (null != m_SalesTaxDashboard)
                        {
                            break;
                        }
                    }
                }

                return m_SalesTaxDashboard;
            }
        }

        #endregion

        #region IWidget Members
        /// <summary>
        /// Unique identifier of the widget
        /// </summary>
        public int WidgetId
        {
            get 
            { 
                return m_WidgetId; 
            } 
            set 
            { 
                m_WidgetId = value; 
            }
        }

        /// <summary>
        /// Refresh the widget data
        /// Called to requery UTM for the widget specific data
        /// </summary>
        public void RefreshData()
        {
            //save the current selection of the sales tax code table
            String taxCodeSelectedCell = "";
            // The current code name is kept so the same code can be made current again after the
            // table is rebuilt; it stays empty when no row was current.
            if (null != m_SalesTaxCodesTable.CurrentRow)
            {
                taxCodeSelectedCell =
                    m_SalesTaxCodesTable.CurrentRow.Cells[m_SalesTaxCodeNameColumn.Name].Value as String;
            }

            // clear the widget tables
            m_SalesTaxCodesTable.Rows.Clear();
            // The message on the codes table is cleared so it is shown again below only if no
            // codes are added.
            m_SalesTaxCodesTable.ClearMessage();
            m_SalesTaxItemsTable.Rows.Clear();
            m_SalesTaxItemsTable.ClearMessage();
            m_PurchaseTaxItemsTable.Rows.Clear();
            m_PurchaseTaxItemsTable.ClearMessage();

            // populate the tables if the dashboard is available
            if (null != SalesTaxDashboard)
            {

                ///////////////////////////////////////////////////////
                // Because assumptions are made concerning population of the tax item tables,
                // tax code visibility MUST be checked prior to population to avoid
                // asymmetry in data rows between code and item table RCs.
                ///////////////////////////////////////////////////////
                foreach (KeyValuePair<string, SalesTaxCode> taxCodeEntry
                    in SalesTaxDashboard.SalesTaxConfig.SalesTaxCodes)
                {
                    // Hidden codes are never added, so the table can hold fewer rows than the
                    // configuration; later lookups go by the row's name, not by its position.
                    if (false == taxCodeEntry.Value.IsHidden)
                    {
                        SalesTaxCode salesTaxCode = taxCodeEntry.Value;

                        ///////////////////////////////////////////////////////
                        // Populate table here for certain specialized cell display
                        // requirements that a binding source cannot handle.  In 
                        // addition, there is no need for a binding source as the
                        // data is static for this widget.
                        ///////////////////////////////////////////////////////
                        m_SalesTaxCodesTable.Rows.Add(salesTaxCode.CodeName, salesTaxCode.Description);
                    }
                }

                // sort the sales tax code table if there are items
                if (1 <= m_SalesTaxCodesTable.RowCount)
                {
                    // sort the table as specificed by the table sort state
                    if (null != m_SalesTaxCodesTable.SortedColumn)
                    {
                        // Rows.Add does not keep a sort, so the table is re-sorted on its existing
                        // SortedColumn and SortOrder, which may come from the user or from loaded
                        // preferences.
                        m_SalesTaxCodesTable.Sort(m_SalesTaxCodesTable.SortedColumn,
                            SortOrder.Ascending == m_SalesTaxCodesTable.SortOrder
                            ? ListSortDirection.Ascending : ListSortDirection.Descending);
                    }

                    //handle a selection that was not modified by the user's sort
                    if (String.IsNullOrEmpty(taxCodeSelectedCell))
                    {
                        // With no earlier selection, a default code is chosen by priority name.
                        SalesTaxCodeTableMakeInitialSelection();
                    }

                    // if a tax code was selected prior to refresh
                    // try to reselect it
                    else if (Operations.Manager.VERIFY(false == String.IsNullOrEmpty(taxCodeSelectedCell)))
                    {
                        // find the tax code that is selected and make it current
                        foreach (DataGridViewRow row
                            in m_SalesTaxCodesTable.Rows)
                        {
                            // Rows are searched by code name; if the earlier code is no longer
                            // shown, no row matches and this loop leaves CurrentCell as it is.
                            DataGridViewTextBoxCell taxCodeCell
                                = row.Cells[m_SalesTaxCodeNameColumn.Name] as DataGridViewTextBoxCell;
                            if (Operations.Manager.VERIFY(null != taxCodeCell))
                            {
                                String taxCodeName = taxCodeCell.Value as String;
                                if (Operations.Manager.VERIFY(false
                                    == String.IsNullOrEmpty(taxCodeName)))
                                {
                                    if (taxCodeSelectedCell == taxCodeName)
                                    {
                                        // Setting CurrentCell raises CurrentCellChanged, which
                                        // runs SalesTaxCode_SelectionChanged and refills the item
                                        // tables for the restored code.
                                        m_SalesTaxCodesTable.CurrentCell =
                                            taxCodeCell;
                                        break;
                                    }
                                }
                            }

                        }
                    }

                    //table autosize to content
                    m_SalesTaxCodesTable.AutoSizeColumnsToContentThenTableWidth();
                }

                ///////////////////////////////////////////////////////
                // Otherwise, no tax codes were found in the configuration.
                ///////////////////////////////////////////////////////
                else if (1 > m_SalesTaxCodesTable.RowCount)
                {
                    // With no visible codes the item tables stay empty, since there is no current
                    // row to select from.
                    m_SalesTaxCodesTable.DisplayMessage(Resources.ERR_MSG_NO_SALES_TAX_CODES);
               }
            }            
        }

        /// <summary>
        /// Widget type of the derived class.
        /// </summary>
        public WidgetType GetWidgetType()
        {
            // Fixed type reported to the host for this widget.
            return WidgetType.eTaxSetup;
        }

        /// <summary>
        /// Set the widget metadata.
        /// </summary>
        public void ParseMetaData(XPathNavigator xmlProperties)
        {
            try
            {
                // Each Preferences child is handed to LoadPreferences; any exception, such as from
                // the XPath select, is logged and stops processing.
                XPathNodeIterator xmlNodeIterator = xmlProperties.Select("./Preferences");
                while (xmlNodeIterator.MoveNext())
                {
                    LoadPreferences(xmlNodeIterator.Current);
                }
            }
            catch (Exception exception)
            {
                Operations.Manager.SEVERE_ERROR_MSG("Exception: {0}", exception);
            }

        }

        /// <summary>
        /// GetNodeValue - Returns the xPath node value as a string
        /// </summary>
        /// <param name="xpath">xpath - node</param>
        /// <returns></returns>
        private String GetNodeValue(XPathNavigator xpath)
        {
            // A missing element reaches here as null from SelectSingleNode and yields an empty
            // string, which LoadPreferences treats as no preference.
            String nodeValue = String.Empty;

            // If node doesn't exist return an empty string
            try
            {
                if (null != xpath)
                {
                    nodeValue = xpath.Value;
                }
            }
            catch (Exception exception)
            {
                Operations.Manager.SEVERE_ERROR_MSG("Exception: {0}", exception);
            }
            return nodeValue;
        }
        #endregion

        #region Worker Methods
        /// <summary>
        /// Calculates the connecting line location and length based on surrounding tables now
        /// that the table positions are fully initialized.
        /// </summary>
        private void LayoutInterTableConnections()
        {
            // width required to cross the separation between columns
            int connectorWidthSales =
                m_SalesTaxItemsTable.Location.X -
                (m_SalesTaxCodesTable.Location.X +
                 m_SalesTaxCodesTable.Width);


            // sales tax code connector
            m_SalesTaxCodesConnectorLine.Location =
                new Point(
                    m_SalesTaxCodesTable.Location.X + m_SalesTaxCodesTable.Width,
                    m_SalesTaxCodesTable.Location.Y + m_SalesTaxCodesTable.Height / 2);

            // The codes connector starts at the codes table's right edge at half its height and
            // spans half the gap to the items table; the vertical line rises from there between
            // the middles of the two item tables, and two horizontal lines reach each item table's
            // left edge. The cast applies before the division. Example: codes X 10 width 300,
            // items X 330: gap 20, connector 10 from 310 to 320, item connectors 10 each.
            m_SalesTaxCodesConnectorLine.LineLength = (UInt32) connectorWidthSales/2;

            // connector lengths for table connections
            int connectorHeightSales = m_SalesTaxItemsTable.Location.Y +
                                         m_SalesTaxItemsTable.Height / 2;

            // Vertical middle of the purchase table, where the vertical line ends.
            int connectorHeightPurchase =
                m_PurchaseTaxItemsTable.Location.Y +
                m_PurchaseTaxItemsTable.Height / 2;

            // vertical connector
            m_VerticalTaxItemsConnectorLine.Location =
                new Point(
                    m_SalesTaxCodesConnectorLine.Location.X +
                    (Int32) m_SalesTaxCodesConnectorLine.LineLength,
                    connectorHeightSales);

            // The vertical line's length is the distance between the two table middles, so it runs
            // from the sales middle down to the purchase middle.
            m_VerticalTaxItemsConnectorLine.LineLength = (UInt32) (connectorHeightPurchase -
                                                                    connectorHeightSales);

            // sales tax item connector
            m_SalesTaxItemsConnectorLine.Location =
                new Point(
                    m_VerticalTaxItemsConnectorLine.Location.X,
                    m_VerticalTaxItemsConnectorLine.Location.Y);

            // The sales connector starts at the vertical line's top and reaches the sales items
            // table's left edge.
            m_SalesTaxItemsConnectorLine.LineLength =
                (UInt32) (m_SalesTaxItemsTable.Location.X -
                 m_VerticalTaxItemsConnectorLine.Location.X);

            // purchase tax item connector
            m_PurchaseTaxItemsConnectorLine.Location =
                new Point(
                    m_VerticalTaxItemsConnectorLine.Location.X,
                    (m_VerticalTaxItemsConnectorLine.Location.Y +
                    (Int32) m_VerticalTaxItemsConnectorLine.LineLength -
                    (Int32) m_PurchaseTaxItemsConnectorLine.LineWidth));

            // The purchase connector is raised by its own line width at the bottom of the vertical
            // line so it ends flush with it, and reaches the purchase table's left edge.
            m_PurchaseTaxItemsConnectorLine.LineLength =
                (UInt32) (m_PurchaseTaxItemsTable.Location.X -
                 m_VerticalTaxItemsConnectorLine.Location.X);
        }

        /// <summary>
        /// Save off the current table states to user preferences.
        /// The state saved includes sorting info for now.
        /// </summary>
        protected void SavePreferences()
        {
            // save sales tax codes table state
            StringBuilder payload = new StringBuilder();
            // The payload holds one Table element per sortable table, each with Name and, only
            // when sorted, SortColumn and SortOrder; LoadPreferences skips any Table without all
            // three. The return table is not included.
            payload.Append("<Preferences>");
            payload.Append("<Table>");
            payload.Append("<Name>");
            // Tables are identified by control Name, which LoadPreferences compares against the
            // same three tables.
            payload.Append(m_SalesTaxCodesTable.Name);
            payload.Append("</Name>");
            if (null != m_SalesTaxCodesTable.SortedColumn &&
                m_SalesTaxCodesTable.SortOrder != SortOrder.None)
            {
                payload.Append("<SortColumn>");
                // The column is saved by index, so changing the order of columns in the designer
                // would make saved preferences sort a different column.
                payload.Append(
                    m_SalesTaxCodesTable.SortedColumn.Index);
                payload.Append("</SortColumn>");
                payload.Append("<SortOrder>");
                // Ascending is written as 0 and descending as 1; LoadPreferences treats 0 as
                // ascending and any other number as descending.
                payload.Append(SortOrder.Ascending == m_SalesTaxCodesTable.SortOrder ? 0 : 1);
                payload.Append("</SortOrder>");
            }
            payload.Append("</Table>");

            // save tax items table state
            payload.Append("<Table>");
            payload.Append("<Name>");
            payload.Append(m_SalesTaxItemsTable.Name);
            payload.Append("</Name>");
            if (null != m_SalesTaxItemsTable.SortedColumn &&
                m_SalesTaxItemsTable.SortOrder != SortOrder.None)
            {
                payload.Append("<SortColumn>");
                payload.Append(
                    m_SalesTaxItemsTable.SortedColumn.Index);
                payload.Append("</SortColumn>");
                payload.Append("<SortOrder>");
                payload.Append(SortOrder.Ascending == m_SalesTaxItemsTable.SortOrder ? 0 : 1);
                payload.Append("</SortOrder>");
            }
            payload.Append("</Table>");

            // purchase tax code table state
            payload.Append("<Table>");
            payload.Append("<Name>");
            payload.Append(m_PurchaseTaxItemsTable.Name);
            payload.Append("</Name>");
            if (null != m_PurchaseTaxItemsTable.SortedColumn &&
                m_PurchaseTaxItemsTable.SortOrder != SortOrder.None)
            {
                payload.Append("<SortColumn>");
                payload.Append(
                    m_PurchaseTaxItemsTable.SortedColumn.Index);
                payload.Append("</SortColumn>");
                payload.Append("<SortOrder>");
                payload.Append(SortOrder.Ascending == m_PurchaseTaxItemsTable.SortOrder ? 0 : 1);
                payload.Append("</SortOrder>");
            }
            payload.Append("</Table>");
            payload.Append("</Preferences>");

            // The controller stores the payload under this widget's id; ParseMetaData later
            // receives it inside the widget's metadata.
            TaxCenterController.SetPreferences(WidgetId, payload.ToString());
        }

        /// <summary>
        /// Load the dashboard state preferences.  In this case,
        /// the only preferences loaded are the sorting wants for each
        /// relative table within the widget.
        /// </summary>
        /// <param name="xmlPreferences">The navigator to the preference nodes.</param>
        protected void LoadPreferences(XPathNavigator xmlPreferences)
        {
            try
            {
                // make no assumptions about the make up of the XML file
                XPathNodeIterator tableIterator = xmlPreferences.Select("./Table");
                // Each Table element is handled on its own; a table whose Name, SortColumn or
                // SortOrder is missing or empty is skipped.
                while (tableIterator.MoveNext())
                {
                    // attempt to load the preferences from the preference node
                    string tableName = GetNodeValue(tableIterator.Current.SelectSingleNode("Name"));
                    string sortColumnNumber = GetNodeValue(
                                                      tableIterator.Current.SelectSingleNode("SortColumn"));
                    string sortOrder = GetNodeValue(
                                                      tableIterator.Current.SelectSingleNode("SortOrder"));

                    // verify that a preferencing exists and then attempt
                    // to apply the sort state.
                    if (false == String.IsNullOrEmpty(tableName)
                        && false == String.IsNullOrEmpty(sortColumnNumber)
                        && false == String.IsNullOrEmpty(sortOrder))
                    {
                        // Non-numeric text makes Convert throw; the exception is caught below as a
                        // warning and any later Table elements are not processed.
                        int columnNumber = Convert.ToInt32(sortColumnNumber);
                        int sortOrderEnumInt = Convert.ToInt32(sortOrder);
                        CustomControls.DataGridView table = null;
                        if (tableName == m_SalesTaxCodesTable.Name)
                        {
                            table = m_SalesTaxCodesTable;
                        }
                        else if (tableName == m_SalesTaxItemsTable.Name)
                        {
                            table = m_SalesTaxItemsTable;
                        }
                        else if (tableName == m_PurchaseTaxItemsTable.Name)
                        {
                            table = m_PurchaseTaxItemsTable;
                        }
                        else
                        {
                            // An unknown table name is reported in debug builds and leaves table
                            // null, so nothing is sorted for that element.
                            Operations.Manager.DBG_SEVERE_ERROR_MSG(
                                "Widget [{0}] is unable to apply preferences for Table [{1}]",
                                WidgetId, tableName);
                        }

                        // The index must be in range and point to a visible, sortable column;
                        // anything else is ignored without a message.
                        if (null != table && 0 <= columnNumber &&
                            table.ColumnCount > columnNumber &&
                            table.Columns[columnNumber].Visible &&
                            DataGridViewColumnSortMode.NotSortable != table.Columns[columnNumber].SortMode)
                        {
                            // Sort records SortedColumn and SortOrder even on an empty table, and
                            // RefreshData and PopulateTaxItemTable reapply them after each refill,
                            // so the loaded preference lasts through later repopulation.
                            table.Sort(table.Columns[columnNumber],
                                0 == sortOrderEnumInt ?
                                ListSortDirection.Ascending : ListSortDirection.Descending);
                        }


                    }
                }
            }
            catch (Exception exception)
            {
                // A malformed preference only costs the sort state, so it is logged as a warning
                // rather than a severe error.
                Operations.Manager.WARNING_MSG("Exception: {0}", exception);
            }
        }

        /// <summary>
        /// Makes an initial selection for the sales tax code table based on
        /// a default priority.
        /// </summary>
        private void SalesTaxCodeTableMakeInitialSelection()
        {
            // Called only from RefreshData after at least one code row was added. Starting from
            // row 0, it scans rows until the chosen cell holds the priority-1 name; priority 1
            // always replaces the choice, priority 2 replaces anything that is not priority 1, and
            // priority 3 replaces anything that is neither 1 nor 2.
            Operations.Manager.DBG_ASSERT_MSG(1 <= m_SalesTaxCodesTable.RowCount,
                "Cannot make a code selection as no codes are displayed");

            // make the first item selected by default
            DataGridViewCell initialSelectionCell
                = m_SalesTaxCodesTable.Rows[0].Cells[m_SalesTaxCodeNameColumn.Name];

            // find the item with the priority of '1'
            for (Int32 numRow = 0;
                     numRow < m_SalesTaxCodesTable.RowCount &&
                     Resources.SALES_TAX_CODE_PRIORITY_1 != initialSelectionCell.Value as String;
                 ++numRow)
            {
                // Example: rows A, P3, P2, P3 start with A; row 1 picks P3, row 2 picks P2, and
                // row 3 keeps P2 because the current choice is priority 2. If row 0 already holds
                // priority 1, the loop body never runs.
                String oldCell = initialSelectionCell.Value as String;

                DataGridViewTextBoxCell cell
                    = m_SalesTaxCodesTable.Rows[numRow].Cells[m_SalesTaxCodeNameColumn.Name] as DataGridViewTextBoxCell;

                String newCell = cell.Value as String;
                // Rows with an empty name are reported and never chosen.
                if (Operations.Manager.VERIFY(false == String.IsNullOrEmpty(newCell)))
                {
                    if (Resources.SALES_TAX_CODE_PRIORITY_1 == newCell)
                    {
                        initialSelectionCell = cell;
                    }
                    /////////////////////////////////////////////////
                    // if the priority is 2 and the initial cell isn't
                    // priortiy 1, use this one instead
                    /////////////////////////////////////////////////
                    else if (Resources.SALES_TAX_CODE_PRIORITY_2 == newCell &&
                            Resources.SALES_TAX_CODE_PRIORITY_1 != oldCell)
                    {
                        // A later priority-2 row also replaces an earlier priority-2 choice, since
                        // only priority 1 blocks it.
                        initialSelectionCell = cell;
                    }
                    /////////////////////////////////////////////////
                    // if the priority is 3 and the initial cell isn't
                    // priority 1 or 2, use this one instead
                    /////////////////////////////////////////////////
                    else if (Resources.SALES_TAX_CODE_PRIORITY_3 == newCell &&
                            Resources.SALES_TAX_CODE_PRIORITY_1 != oldCell &&
                            Resources.SALES_TAX_CODE_PRIORITY_2 != oldCell)
                    {
                        initialSelectionCell = cell;
                    }
                }
            }

            // set the current sales tax code table cell to
            // the cell with the highest priority found.  Failing
            // to find any priority, default to the first.
            m_SalesTaxCodesTable.CurrentCell = initialSelectionCell;
        }

        /// <summary>
        /// Iterates in a table of tax data and populates appropriate rows to
        /// a tax table widget while also displaying an appropriate message
        /// if no data is available.
        /// </summary>
        /// <param name="taxItemDisplayTable">TaxTable to populate.</param>
        /// <param name="taxItems">Tax item data for population.</param>
        /// <param name="noItemsMessage">Format text for no table rows to display.</param>
        protected void PopulateTaxItemTable(
                    CustomControls.DataGridView taxItemDisplayTable,
                    Dictionary<String, TaxItem> taxItems,
                    String noItemsMessage)
        {
            // iterate over tax items known to the system
            foreach (KeyValuePair<String, TaxItem> taxItemEntry in taxItems)
            {
                // Hidden items are skipped, so the table may show fewer rows than the dictionary
                // holds.
                TaxItem taxItem = taxItemEntry.Value;
                if (false == taxItem.IsHidden)
                {

                    // An item without an agency or return is reported and left out, since both are
                    // needed for the return and agency columns.
                    if (Operations.Manager.VERIFY_MSG(
                        null != taxItem.Agency && null != taxItem.Agency.Return,
                        "Either agency or return invalid for [{0}].", taxItem.Name))
                    {
                        String returnLineName = "";
                        SalesTaxReturnGroupLine returnLine = null;
                        // When the item's line id is not in the return's group lines the line
                        // column stays blank; TaxItem_SelectionChanged then highlights no row for
                        // that item.
                        if (Operations.Manager.VERIFY(
                            taxItem.Agency.Return.GroupLines.TryGetValue(
                            taxItem.ReturnLineID, out returnLine)))
                        {
                            returnLineName = returnLine.Description;
                        }

                        // The resource display name stands in when the return has no description,
                        // so the return column is never blank.
                        String returnName = Resources.TAX_RETURN_EMPTY_DISPLAY_NAME;
                        if (false == String.IsNullOrEmpty(taxItem.Agency.Return.Description))
                        {
                            returnName = taxItem.Agency.Return.Description;
                        }

                        ///////////////////////////////////////////////////////
                        // Populate table here for certain specialized cell display
                        // requirements that a binding source cannot handle.  In 
                        // addition, there is no need for a binding source as the
                        // data is static for this widget.
                        ///////////////////////////////////////////////////////
                        taxItemDisplayTable.Rows.
                            Add(taxItem.Name, taxItem.RateAsDisplayString, returnLineName,
                                returnName, taxItem.Agency.Name);
                    }
                }
            }

            // sort the table of tax data if there are items
            if (1 < taxItemDisplayTable.RowCount && null != taxItemDisplayTable.SortedColumn)
            {
                // Sorting is only needed with two or more rows, and only when a sort column was
                // set by the user or by preferences.
                taxItemDisplayTable.Sort(taxItemDisplayTable.SortedColumn,
                    SortOrder.Ascending == taxItemDisplayTable.SortOrder ?
                        ListSortDirection.Ascending : ListSortDirection.Descending);
            }

                //////////////////////////////////////////////////////
                // Display a message that no data was found and that
                // no attempt to sort the nonexistent data needs
                // to take place.
                //////////////////////////////////////////////////////
            else if (1 > taxItemDisplayTable.RowCount)
            {
                // The message appears only for zero rows; a single row matches neither branch and
                // is shown as is.
                taxItemDisplayTable.DisplayMessage(noItemsMessage);
            }

            ///////////////////////////////////////////////////////
            // Clear selection as this is a clone event of tax code selection
            // and when one tax item table displays data, the other should be
            // cleared to avoid dual selection.
            ///////////////////////////////////////////////////////
            taxItemDisplayTable.ClearSelection();

            // autosize the columns to all possible content
            taxItemDisplayTable.AutoSizeColumnsToContentThenTableWidth();
        }

        /// <summary>
        /// Populates the tax return table based on a given tax agency context.
        /// </summary>
        /// <param name="agency">Tax context the tax return is derived from.</param>
        protected void PopulateTaxReturnTable(SalesTaxAgency agency)
        {
            ///////////////////////////////////////////////////////
            // Highlight on multiple selection was causing a crash
            // because of looping.  It was determined that highlight state
            // was getting reset incorrectly on return tables that did not reference
            // the same memory pointer.  Storing a tax agency tag and checking
            // it against the published agency will optimize attempts to repopulate
            // the tax return table
            ///////////////////////////////////////////////////////
            if (null == agency || null == agency.Return
                || agency.Return != m_TaxReturnTable.Tag)
            {
                ///////////////////////////////////////////////////////
                // Setting the RT to null clears any assumptions
                // that the RT is what was passed
                ///////////////////////////////////////////////////////
                m_TaxReturnTable.Tag = null;
                // Rebuilt only for a null agency, a null return, or a return other than the one in
                // Tag; for the same return this method does nothing and TaxItem_SelectionChanged
                // only restyles the rows already there.
                m_TaxReturnTable.Rows.Clear();
                m_TaxReturnTable.ClearMessage();

                //////////////////////////////////////////////////
                //Fill RT with valid data
                //////////////////////////////////////////////////
                if (null != agency && null != agency.Return)
                {
                    // populate the area above the return table
                    m_TaxReturnTitleLabel.Text =
                        String.Format(Resources.TAX_RETURN_TABLE_TITLE_FORMAT,
                                      agency.Name, agency.Return.Description);
                    // populate the return table header
                    m_TaxReturnLineNameColumn.HeaderText = agency.Return.LinePrefix;

                    // populate return table body
                    List<Int16> returnLineIdsAdded = new List<short>();
                    foreach (KeyValuePair<Int16, SalesTaxReturnLine> returnTableEntry
                        in agency.Return.TaxLines)
                    {
                        SalesTaxReturnLine returnLine = returnTableEntry.Value;
                        // Lines are added only when IncludedInTotal; a repeated id is reported and
                        // skipped, so each id appears once and the id match in
                        // TaxItem_SelectionChanged stays unambiguous.
                        if (Operations.Manager.VERIFY(
                            false == returnLineIdsAdded.Contains(returnLine.Id))
                            && returnLine.IsIncludedInTotal)
                        {
                            // The id is written with the invariant culture so it parses back the
                            // same way in TaxItem_SelectionChanged under any user locale.
                            m_TaxReturnTable.Rows.Add(
                            returnLine.Id.ToString(
                                CultureInfo.InvariantCulture),
                            returnLine.Line, returnLine.Description);

                            returnLineIdsAdded.Add(
                                returnLine.Id);
                        }
                    }

                    // save off the tag of the return table for only
                    // attempting to redraw changed return tables
                    m_TaxReturnTable.Tag =
                        agency.Return;
                }

                //////////////////////////////////////////////////////
                // There was no valid data to display so don't
                // display any data in the tax return table.
                //////////////////////////////////////////////
                else
                {
                    // With no agency or return the title shows the resource text and the line
                    // column header is emptied, so no text from a previous agency stays visible.
                    m_TaxReturnTitleLabel.Text = Resources.TAX_RETURN_TABLE_TITLE_NO_AGENCY_OR_RETURN;
                    // populate the return table header
                    m_TaxReturnLineNameColumn.HeaderText = "";
                }

                ///////////////////////////////////////////////////////
                // If there are no return rows, display
                // no return row message
                ///////////////////////////////////////////////////////
                if (1 > m_TaxReturnTable.RowCount)
                {
                    // An empty return table shows the resource message in place of rows.
                    m_TaxReturnTable.DisplayMessage(Resources.TAX_RETURN_TABLE_NO_RETURN_LINES);
                }

                ///////////////////////////////////////////////////////
                // Otherwise, always sort the return table by id so that the
                // updates to the color are done based on id not line
                ///////////////////////////////////////////////////////
                else
                {
                    // Sorted ascending on the id column every time the table is rebuilt, so row
                    // order does not depend on the dictionary's order.
                    m_TaxReturnTable.Sort(m_TaxReturnLineIdColumn, ListSortDirection.Ascending);
                }


                // Column widths are refitted after every rebuild because line and description text
                // change with each agency.
                m_TaxReturnTable.AutoSizeColumnsToContentThenTableWidth();
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The base class disposes the child controls; this only adds the components container
            // when it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            CustomControls.Label salesTaxCodesLabel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaxSetupWidget));
            CustomControls.Label taxCodesAndRatesHeading;
            CustomControls.Label taxAgenciesSubHeading;
            CustomControls.Panel salesTaxTasksPanel;
            CustomControls.FlowLayoutPanel salesTaxTasksLayoutPanel;
            CustomControls.Label salesTaxTasksHeading;
            CustomControls.Label changeSalesTaxSubheading;
            CustomControls.Button changeTaxSetupButton;
            CustomControls.Label salesTaxTasksSubheading;
            CustomControls.Button taxCodeMappingButton;
            CustomControls.Label helpLinksSubheading;
            CustomControls.LinkLabel helpLink01;
            CustomControls.LinkLabel helpLink02;
            System.Windows.Forms.Panel sectionDividerPanel;
            CustomControls.RoundEdgePanel backgroundPanel;
            DataGridViewCellStyle taxReturnAlternatingCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle taxReturnDefaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle taxReturnLineNameCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle purchaseTaxItemsAlternatingCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle salesTaxItemsAlternatingCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle salesTaxCodesAlternatingCellStyle = new DataGridViewCellStyle();
            this.m_TaxCodesAndRatesPanel = new CustomControls.Panel();
            this.m_TaxReturnTable = new CustomControls.DataGridView();
            this.m_TaxReturnLineIdColumn = new DataGridViewTextBoxColumn();
            this.m_TaxReturnLineNameColumn = new DataGridViewTextBoxColumn();
            this.m_TaxReturnLineDescriptionColumn = new DataGridViewTextBoxColumn();
            this.m_PurchaseTaxItemsTable = new CustomControls.DataGridView();
            this.m_PurchaseTaxItemNameColumn = new DataGridViewTextBoxColumn();
            this.m_PurchaseTaxItemRateColumn = new DataGridViewTextBoxColumn();
            this.m_PurchaseTaxItemReturnLineColumn = new DataGridViewTextBoxColumn();
            this.m_PurchaseTaxItemReturnColumn = new DataGridViewTextBoxColumn();
            this.m_PurchaseTaxItemAgencyColumn = new DataGridViewTextBoxColumn();
            this.m_SalesTaxItemsTable = new CustomControls.DataGridView();
            this.m_SalesTaxItemNameColumn = new DataGridViewTextBoxColumn();
            this.m_SalesTaxItemRateColumn = new DataGridViewTextBoxColumn();
            this.m_SalesTaxItemReturnLineColumn = new DataGridViewTextBoxColumn();
            this.m_SalesTaxItemReturnColumn = new DataGridViewTextBoxColumn();
            this.m_SalesTaxItemAgencyColumn = new DataGridViewTextBoxColumn();
            this.m_VerticalTaxItemsConnectorLine = new CustomControls.Line();
            this.m_SalesTaxCodesConnectorLine = new CustomControls.Line();
            this.m_SalesTaxItemsConnectorLine = new CustomControls.Line();
            this.m_PurchaseTaxItemsConnectorLine = new CustomControls.Line();
            this.m_SalesTaxCodesTable = new CustomControls.DataGridView();
            this.m_SalesTaxCodeNameColumn = new DataGridViewTextBoxColumn();
            this.m_SalesTaxCodeDescriptionColumn = new DataGridViewTextBoxColumn();
            this.m_PurchaseTaxItemsLabel = new CustomControls.Label();
            this.m_SalesTaxItemsLabel = new CustomControls.Label();
            this.m_TaxReturnTitleLabel = new CustomControls.Label();
            salesTaxCodesLabel = new CustomControls.Label();
            taxCodesAndRatesHeading = new CustomControls.Label();
            taxAgenciesSubHeading = new CustomControls.Label();
            salesTaxTasksPanel = new CustomControls.Panel();
            salesTaxTasksLayoutPanel = new CustomControls.FlowLayoutPanel();
            salesTaxTasksHeading = new CustomControls.Label();
            changeSalesTaxSubheading = new CustomControls.Label();
            changeTaxSetupButton = new CustomControls.Button();
            salesTaxTasksSubheading = new CustomControls.Label();
            taxCodeMappingButton = new CustomControls.Button();
            helpLinksSubheading = new CustomControls.Label();
            helpLink01 = new CustomControls.LinkLabel();
            helpLink02 = new CustomControls.LinkLabel();
            sectionDividerPanel = new System.Windows.Forms.Panel();
            backgroundPanel = new CustomControls.RoundEdgePanel();
            salesTaxTasksPanel.SuspendLayout();
            salesTaxTasksLayoutPanel.SuspendLayout();
            backgroundPanel.SuspendLayout();
            this.m_TaxCodesAndRatesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_TaxReturnTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_PurchaseTaxItemsTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_SalesTaxItemsTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_SalesTaxCodesTable)).BeginInit();
            this.SuspendLayout();
            // 
            // salesTaxCodesLabel
            // 
            resources.ApplyResources(salesTaxCodesLabel, "salesTaxCodesLabel");
            salesTaxCodesLabel.BackColor = System.Drawing.Color.Transparent;
            salesTaxCodesLabel.Name = "salesTaxCodesLabel";
            // 
            // taxCodesAndRatesHeading
            // 
            resources.ApplyResources(taxCodesAndRatesHeading, "taxCodesAndRatesHeading");
            taxCodesAndRatesHeading.BackColor = System.Drawing.Color.Transparent;
            taxCodesAndRatesHeading.Name = "taxCodesAndRatesHeading";
            // 
            // taxAgenciesSubHeading
            // 
            resources.ApplyResources(taxAgenciesSubHeading, "taxAgengiesSubHeading");
            taxAgenciesSubHeading.BackColor = System.Drawing.Color.Transparent;
            taxAgenciesSubHeading.Name = "taxAgengiesSubHeading";
            // 
            // salesTaxTasksPanel
            // 
            salesTaxTasksPanel.BackColor = System.Drawing.Color.Transparent;
            salesTaxTasksPanel.Controls.Add(salesTaxTasksLayoutPanel);
            salesTaxTasksPanel.Controls.Add(sectionDividerPanel);
            resources.ApplyResources(salesTaxTasksPanel, "salesTaxTasksPanel");
            salesTaxTasksPanel.MaximumSize = new System.Drawing.Size(235, 0);
            salesTaxTasksPanel.Name = "salesTaxTasksPanel";
            // 
            // salesTaxTasksLayoutPanel
            // 
            resources.ApplyResources(salesTaxTasksLayoutPanel, "salesTaxTasksLayoutPanel");
            salesTaxTasksLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            salesTaxTasksLayoutPanel.Controls.Add(salesTaxTasksHeading);
            salesTaxTasksLayoutPanel.Controls.Add(changeSalesTaxSubheading);
            salesTaxTasksLayoutPanel.Controls.Add(changeTaxSetupButton);
            salesTaxTasksLayoutPanel.Controls.Add(salesTaxTasksSubheading);
            salesTaxTasksLayoutPanel.Controls.Add(taxCodeMappingButton);
            salesTaxTasksLayoutPanel.Controls.Add(helpLinksSubheading);
            salesTaxTasksLayoutPanel.Controls.Add(helpLink01);
            salesTaxTasksLayoutPanel.Controls.Add(helpLink02);
            salesTaxTasksLayoutPanel.Name = "salesTaxTasksLayoutPanel";
            // 
            // salesTaxTasksHeading
            // 
            resources.ApplyResources(salesTaxTasksHeading, "salesTaxTasksHeading");
            salesTaxTasksHeading.Name = "salesTaxTasksHeading";
            // 
            // changeSalesTaxSubheading
            // 
            resources.ApplyResources(changeSalesTaxSubheading, "changeSalesTaxSubheading");
            changeSalesTaxSubheading.Name = "changeSalesTaxSubheading";
            // 
            // changeTaxSetupButton
            // 
            resources.ApplyResources(changeTaxSetupButton, "changeTaxSetupButton");
            changeTaxSetupButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            changeTaxSetupButton.Name = "changeTaxSetupButton";
            changeTaxSetupButton.UseVisualStyleBackColor = false;
            changeTaxSetupButton.Click += new System.EventHandler(this.ChangeTaxSetupButton_Click);
            // 
            // salesTaxTasksSubheading
            // 
            resources.ApplyResources(salesTaxTasksSubheading, "salesTaxTasksSubheading");
            salesTaxTasksSubheading.Name = "salesTaxTasksSubheading";
            // 
            // taxCodeMappingButton
            // 
            resources.ApplyResources(taxCodeMappingButton, "taxCodeMappingButton");
            taxCodeMappingButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            taxCodeMappingButton.Name = "taxCodeMappingButton";
            taxCodeMappingButton.UseVisualStyleBackColor = false;
            taxCodeMappingButton.Click += new System.EventHandler(this.LaunchTaxCodeMappingButton_Click);
            // 
            // helpLinksSubheading
            // 
            resources.ApplyResources(helpLinksSubheading, "helpLinksSubheading");
            helpLinksSubheading.Name = "helpLinksSubheading";
            // 
            // helpLink01
            // 
            resources.ApplyResources(helpLink01, "helpLink01");
            helpLink01.ForeColor = System.Drawing.Color.Blue;
            helpLink01.Name = "helpLink01";
            helpLink01.TabStop = true;
            helpLink01.UseCompatibleTextRendering = true;
            helpLink01.LinkClicked += new LinkLabelLinkClickedEventHandler(this.Action_LinkClicked);
            // 
            // helpLink02
            // 
            resources.ApplyResources(helpLink02, "helpLink02");
            helpLink02.ForeColor = System.Drawing.Color.Blue;
            helpLink02.Name = "helpLink02";
            helpLink02.TabStop = true;
            helpLink02.UseCompatibleTextRendering = true;
            helpLink02.LinkClicked += new LinkLabelLinkClickedEventHandler(this.Action_LinkClicked);
            // 
            // sectionDividerPanel
            // 
            sectionDividerPanel.BackColor = System.Drawing.Color.Transparent;
            sectionDividerPanel.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(sectionDividerPanel, "sectionDividerPanel");
            sectionDividerPanel.Name = "sectionDividerPanel";
            // 
            // backgroundPanel
            // 
            resources.ApplyResources(backgroundPanel, "backgroundPanel");
            backgroundPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            backgroundPanel.Controls.Add(this.m_TaxCodesAndRatesPanel);
            backgroundPanel.Controls.Add(salesTaxTasksPanel);
            backgroundPanel.Name = "backgroundPanel";
            // 
            // m_TaxCodesAndRatesPanel
            // 
            this.m_TaxCodesAndRatesPanel.BackColor = System.Drawing.Color.Transparent;
            this.m_TaxCodesAndRatesPanel.Controls.Add(this.m_TaxReturnTable);
            this.m_TaxCodesAndRatesPanel.Controls.Add(this.m_PurchaseTaxItemsTable);
            this.m_TaxCodesAndRatesPanel.Controls.Add(this.m_SalesTaxItemsTable);
            this.m_TaxCodesAndRatesPanel.Controls.Add(this.m_VerticalTaxItemsConnectorLine);
            this.m_TaxCodesAndRatesPanel.Controls.Add(this.m_SalesTaxCodesConnectorLine);
            this.m_TaxCodesAndRatesPanel.Controls.Add(this.m_SalesTaxItemsConnectorLine);
            this.m_TaxCodesAndRatesPanel.Controls.Add(this.m_PurchaseTaxItemsConnectorLine);
            this.m_TaxCodesAndRatesPanel.Controls.Add(this.m_SalesTaxCodesTable);
            this.m_TaxCodesAndRatesPanel.Controls.Add(this.m_PurchaseTaxItemsLabel);
            this.m_TaxCodesAndRatesPanel.Controls.Add(this.m_SalesTaxItemsLabel);
            this.m_TaxCodesAndRatesPanel.Controls.Add(salesTaxCodesLabel);
            this.m_TaxCodesAndRatesPanel.Controls.Add(taxCodesAndRatesHeading);
            this.m_TaxCodesAndRatesPanel.Controls.Add(taxAgenciesSubHeading);
            this.m_TaxCodesAndRatesPanel.Controls.Add(this.m_TaxReturnTitleLabel);
            resources.ApplyResources(this.m_TaxCodesAndRatesPanel, "m_TaxCodesAndRatesPanel");
            this.m_TaxCodesAndRatesPanel.Name = "m_TaxCodesAndRatesPanel";
            // 
            // m_TaxReturnTable
            // 
            this.m_TaxReturnTable.AllowUserToAddRows = false;
            this.m_TaxReturnTable.AllowUserToDeleteRows = false;
            this.m_TaxReturnTable.AllowUserToResizeRows = false;
            taxReturnAlternatingCellStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            taxReturnAlternatingCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            taxReturnAlternatingCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            taxReturnAlternatingCellStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.m_TaxReturnTable.AlternatingRowsDefaultCellStyle = taxReturnAlternatingCellStyle;
            resources.ApplyResources(this.m_TaxReturnTable, "m_TaxReturnTable");
            this.m_TaxReturnTable.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_TaxReturnTable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_TaxReturnTable.Columns.AddRange(new DataGridViewColumn[] {
            this.m_TaxReturnLineIdColumn,
            this.m_TaxReturnLineNameColumn,
            this.m_TaxReturnLineDescriptionColumn});
            taxReturnDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            taxReturnDefaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            taxReturnDefaultCellStyle.Font = new System.Drawing.Font("Tahoma", 8.25F);
            taxReturnDefaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            taxReturnDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Window;
            taxReturnDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            taxReturnDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.m_TaxReturnTable.DefaultCellStyle = taxReturnDefaultCellStyle;
            this.m_TaxReturnTable.DisableTabWithinControl = true;
            this.m_TaxReturnTable.Name = "m_TaxReturnTable";
            this.m_TaxReturnTable.ReadOnly = true;
            this.m_TaxReturnTable.RowHeadersVisible = false;
            this.m_TaxReturnTable.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.m_TaxReturnTable.TabStop = false;
            this.m_TaxReturnTable.Resize += new System.EventHandler(this.Table_Resize);
            this.m_TaxReturnTable.ColumnWidthChanged += new DataGridViewColumnEventHandler(this.Table_ColumnWidthChanged);
            // 
            // m_TaxReturnLineIdColumn
            // 
            resources.ApplyResources(this.m_TaxReturnLineIdColumn, "m_TaxReturnLineIdColumn");
            this.m_TaxReturnLineIdColumn.Name = "m_TaxReturnLineIdColumn";
            this.m_TaxReturnLineIdColumn.ReadOnly = true;
            this.m_TaxReturnLineIdColumn.Resizable = DataGridViewTriState.False;
            // 
            // m_TaxReturnLineNameColumn
            // 
            this.m_TaxReturnLineNameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            taxReturnLineNameCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.m_TaxReturnLineNameColumn.DefaultCellStyle = taxReturnLineNameCellStyle;
            resources.ApplyResources(this.m_TaxReturnLineNameColumn, "m_TaxReturnLineNameColumn");
            this.m_TaxReturnLineNameColumn.Name = "m_TaxReturnLineNameColumn";
            this.m_TaxReturnLineNameColumn.ReadOnly = true;
            this.m_TaxReturnLineNameColumn.Resizable = DataGridViewTriState.False;
            // 
            // m_TaxReturnLineDescriptionColumn
            // 
            this.m_TaxReturnLineDescriptionColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.m_TaxReturnLineDescriptionColumn, "m_TaxReturnLineDescriptionColumn");
            this.m_TaxReturnLineDescriptionColumn.Name = "m_TaxReturnLineDescriptionColumn";
            this.m_TaxReturnLineDescriptionColumn.ReadOnly = true;
            this.m_TaxReturnLineDescriptionColumn.Resizable = DataGridViewTriState.False;
            // 
            // m_PurchaseTaxItemsTable
            // 
            this.m_PurchaseTaxItemsTable.AllowUserToAddRows = false;
            this.m_PurchaseTaxItemsTable.AllowUserToDeleteRows = false;
            this.m_PurchaseTaxItemsTable.AllowUserToResizeRows = false;
            purchaseTaxItemsAlternatingCellStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.m_PurchaseTaxItemsTable.AlternatingRowsDefaultCellStyle = purchaseTaxItemsAlternatingCellStyle;
            resources.ApplyResources(this.m_PurchaseTaxItemsTable, "m_PurchaseTaxItemsTable");
            this.m_PurchaseTaxItemsTable.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_PurchaseTaxItemsTable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_PurchaseTaxItemsTable.Columns.AddRange(new DataGridViewColumn[] {
            this.m_PurchaseTaxItemNameColumn,
            this.m_PurchaseTaxItemRateColumn,
            this.m_PurchaseTaxItemReturnLineColumn,
            this.m_PurchaseTaxItemReturnColumn,
            this.m_PurchaseTaxItemAgencyColumn});
            this.m_PurchaseTaxItemsTable.DisableTabWithinControl = true;
            this.m_PurchaseTaxItemsTable.MultiSelect = false;
            this.m_PurchaseTaxItemsTable.Name = "m_PurchaseTaxItemsTable";
            this.m_PurchaseTaxItemsTable.ReadOnly = true;
            this.m_PurchaseTaxItemsTable.RowHeadersVisible = false;
            this.m_PurchaseTaxItemsTable.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.m_PurchaseTaxItemsTable.CellMouseLeave += new DataGridViewCellEventHandler(this.Table_CellMouseLeave);
            this.m_PurchaseTaxItemsTable.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.Table_ColumnHeaderMouseClick);
            this.m_PurchaseTaxItemsTable.CellContentDoubleClick += new DataGridViewCellEventHandler(this.Table_CellContentDoubleClick);
            this.m_PurchaseTaxItemsTable.CellMouseEnter += new DataGridViewCellEventHandler(this.Table_CellMouseEnter);
            this.m_PurchaseTaxItemsTable.Resize += new System.EventHandler(this.Table_Resize);
            this.m_PurchaseTaxItemsTable.ColumnWidthChanged += new DataGridViewColumnEventHandler(this.Table_ColumnWidthChanged);
            this.m_PurchaseTaxItemsTable.SelectionChanged += new System.EventHandler(this.TaxItem_SelectionChanged);
            // 
            // m_PurchaseTaxItemNameColumn
            // 
            this.m_PurchaseTaxItemNameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.m_PurchaseTaxItemNameColumn.DataPropertyName = "Name";
            resources.ApplyResources(this.m_PurchaseTaxItemNameColumn, "m_PurchaseTaxItemNameColumn");
            this.m_PurchaseTaxItemNameColumn.Name = "m_PurchaseTaxItemNameColumn";
            this.m_PurchaseTaxItemNameColumn.ReadOnly = true;
            this.m_PurchaseTaxItemNameColumn.Resizable = DataGridViewTriState.False;
            // 
            // m_PurchaseTaxItemRateColumn
            // 
            this.m_PurchaseTaxItemRateColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.m_PurchaseTaxItemRateColumn.DataPropertyName = "Rate";
            resources.ApplyResources(this.m_PurchaseTaxItemRateColumn, "m_PurchaseTaxItemRateColumn");
            this.m_PurchaseTaxItemRateColumn.Name = "m_PurchaseTaxItemRateColumn";
            this.m_PurchaseTaxItemRateColumn.ReadOnly = true;
            this.m_PurchaseTaxItemRateColumn.Resizable = DataGridViewTriState.False;
            // 
            // m_PurchaseTaxItemReturnLineColumn
            // 
            this.m_PurchaseTaxItemReturnLineColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.m_PurchaseTaxItemReturnLineColumn.DataPropertyName = "ReturnLine";
            resources.ApplyResources(this.m_PurchaseTaxItemReturnLineColumn, "m_PurchaseTaxItemReturnLineColumn");
            this.m_PurchaseTaxItemReturnLineColumn.Name = "m_PurchaseTaxItemReturnLineColumn";
            this.m_PurchaseTaxItemReturnLineColumn.ReadOnly = true;
            this.m_PurchaseTaxItemReturnLineColumn.Resizable = DataGridViewTriState.False;
            // 
            // m_PurchaseTaxItemReturnColumn
            // 
            this.m_PurchaseTaxItemReturnColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.m_PurchaseTaxItemReturnColumn.DataPropertyName = "Return";
            resources.ApplyResources(this.m_PurchaseTaxItemReturnColumn, "m_PurchaseTaxItemReturnColumn");
            this.m_PurchaseTaxItemReturnColumn.Name = "m_PurchaseTaxItemReturnColumn";
            this.m_PurchaseTaxItemReturnColumn.ReadOnly = true;
            this.m_PurchaseTaxItemReturnColumn.Resizable = DataGridViewTriState.False;
            // 
            // m_PurchaseTaxItemAgencyColumn
            // 
            this.m_PurchaseTaxItemAgencyColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.m_PurchaseTaxItemAgencyColumn.DataPropertyName = "Agency";
            resources.ApplyResources(this.m_PurchaseTaxItemAgencyColumn, "m_PurchaseTaxItemAgencyColumn");
            this.m_PurchaseTaxItemAgencyColumn.Name = "m_PurchaseTaxItemAgencyColumn";
            this.m_PurchaseTaxItemAgencyColumn.ReadOnly = true;
            this.m_PurchaseTaxItemAgencyColumn.Resizable = DataGridViewTriState.False;
            // 
            // m_SalesTaxItemsTable
            // 
            this.m_SalesTaxItemsTable.AllowUserToAddRows = false;
            this.m_SalesTaxItemsTable.AllowUserToDeleteRows = false;
            this.m_SalesTaxItemsTable.AllowUserToResizeRows = false;
            salesTaxItemsAlternatingCellStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.m_SalesTaxItemsTable.AlternatingRowsDefaultCellStyle = salesTaxItemsAlternatingCellStyle;
            resources.ApplyResources(this.m_SalesTaxItemsTable, "m_SalesTaxItemsTable");
            this.m_SalesTaxItemsTable.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_SalesTaxItemsTable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_SalesTaxItemsTable.Columns.AddRange(new DataGridViewColumn[] {
            this.m_SalesTaxItemNameColumn,
            this.m_SalesTaxItemRateColumn,
            this.m_SalesTaxItemReturnLineColumn,
            this.m_SalesTaxItemReturnColumn,
            this.m_SalesTaxItemAgencyColumn});
            this.m_SalesTaxItemsTable.DisableTabWithinControl = true;
            this.m_SalesTaxItemsTable.MultiSelect = false;
            this.m_SalesTaxItemsTable.Name = "m_SalesTaxItemsTable";
            this.m_SalesTaxItemsTable.ReadOnly = true;
            this.m_SalesTaxItemsTable.RowHeadersVisible = false;
            this.m_SalesTaxItemsTable.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.m_SalesTaxItemsTable.CellMouseLeave += new DataGridViewCellEventHandler(this.Table_CellMouseLeave);
            this.m_SalesTaxItemsTable.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.Table_ColumnHeaderMouseClick);
            this.m_SalesTaxItemsTable.CellContentDoubleClick += new DataGridViewCellEventHandler(this.Table_CellContentDoubleClick);
            this.m_SalesTaxItemsTable.CellMouseEnter += new DataGridViewCellEventHandler(this.Table_CellMouseEnter);
            this.m_SalesTaxItemsTable.Resize += new System.EventHandler(this.Table_Resize);
            this.m_SalesTaxItemsTable.ColumnWidthChanged += new DataGridViewColumnEventHandler(this.Table_ColumnWidthChanged);
            this.m_SalesTaxItemsTable.SelectionChanged += new System.EventHandler(this.TaxItem_SelectionChanged);
            // 
            // m_SalesTaxItemNameColumn
            // 
            this.m_SalesTaxItemNameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.m_SalesTaxItemNameColumn.DataPropertyName = "Name";
            resources.ApplyResources(this.m_SalesTaxItemNameColumn, "m_SalesTaxItemNameColumn");
            this.m_SalesTaxItemNameColumn.Name = "m_SalesTaxItemNameColumn";
            this.m_SalesTaxItemNameColumn.ReadOnly = true;
            this.m_SalesTaxItemNameColumn.Resizable = DataGridViewTriState.False;
            // 
            // m_SalesTaxItemRateColumn
            // 
            this.m_SalesTaxItemRateColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.m_SalesTaxItemRateColumn.DataPropertyName = "Rate";
            resources.ApplyResources(this.m_SalesTaxItemRateColumn, "m_SalesTaxItemRateColumn");
            this.m_SalesTaxItemRateColumn.Name = "m_SalesTaxItemRateColumn";
            this.m_SalesTaxItemRateColumn.ReadOnly = true;
            this.m_SalesTaxItemRateColumn.Resizable = DataGridViewTriState.False;
            // 
            // m_SalesTaxItemReturnLineColumn
            // 
            this.m_SalesTaxItemReturnLineColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.m_SalesTaxItemReturnLineColumn.DataPropertyName = "ReturnLine";
            resources.ApplyResources(this.m_SalesTaxItemReturnLineColumn, "m_SalesTaxItemReturnLineColumn");
            this.m_SalesTaxItemReturnLineColumn.Name = "m_SalesTaxItemReturnLineColumn";
            this.m_SalesTaxItemReturnLineColumn.ReadOnly = true;
            this.m_SalesTaxItemReturnLineColumn.Resizable = DataGridViewTriState.False;
            // 
            // m_SalesTaxItemReturnColumn
            // 
            this.m_SalesTaxItemReturnColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.m_SalesTaxItemReturnColumn.DataPropertyName = "Return";
            resources.ApplyResources(this.m_SalesTaxItemReturnColumn, "m_SalesTaxItemReturnColumn");
            this.m_SalesTaxItemReturnColumn.Name = "m_SalesTaxItemReturnColumn";
            this.m_SalesTaxItemReturnColumn.ReadOnly = true;
            this.m_SalesTaxItemReturnColumn.Resizable = DataGridViewTriState.False;
            // 
            // m_SalesTaxItemAgencyColumn
            // 
            this.m_SalesTaxItemAgencyColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.m_SalesTaxItemAgencyColumn.DataPropertyName = "Agency";
            resources.ApplyResources(this.m_SalesTaxItemAgencyColumn, "m_SalesTaxItemAgencyColumn");
            this.m_SalesTaxItemAgencyColumn.Name = "m_SalesTaxItemAgencyColumn";
            this.m_SalesTaxItemAgencyColumn.ReadOnly = true;
            this.m_SalesTaxItemAgencyColumn.Resizable = DataGridViewTriState.False;
            // 
            // m_VerticalTaxItemsConnectorLine
            // 
            this.m_VerticalTaxItemsConnectorLine.BackColor = System.Drawing.Color.Transparent;
            this.m_VerticalTaxItemsConnectorLine.LineColor = System.Drawing.Color.Black;
            this.m_VerticalTaxItemsConnectorLine.LineLength = ((uint)(148u));
            this.m_VerticalTaxItemsConnectorLine.LineOrientation = CustomControls.Line.LineOrientations.Vertical;
            this.m_VerticalTaxItemsConnectorLine.LineWidth = 2F;
            resources.ApplyResources(this.m_VerticalTaxItemsConnectorLine, "m_VerticalTaxItemsConnectorLine");
            this.m_VerticalTaxItemsConnectorLine.Name = "m_VerticalTaxItemsConnectorLine";
            this.m_VerticalTaxItemsConnectorLine.TabStop = false;
            // 
            // m_SalesTaxCodesConnectorLine
            // 
            this.m_SalesTaxCodesConnectorLine.BackColor = System.Drawing.Color.Transparent;
            this.m_SalesTaxCodesConnectorLine.LineColor = System.Drawing.Color.Black;
            this.m_SalesTaxCodesConnectorLine.LineLength = ((uint)(25u));
            this.m_SalesTaxCodesConnectorLine.LineOrientation = CustomControls.Line.LineOrientations.Horizontal;
            this.m_SalesTaxCodesConnectorLine.LineWidth = 2F;
            resources.ApplyResources(this.m_SalesTaxCodesConnectorLine, "m_SalesTaxCodesConnectorLine");
            this.m_SalesTaxCodesConnectorLine.Name = "m_SalesTaxCodesConnectorLine";
            this.m_SalesTaxCodesConnectorLine.TabStop = false;
            // 
            // m_SalesTaxItemsConnectorLine
            // 
            this.m_SalesTaxItemsConnectorLine.BackColor = System.Drawing.Color.Transparent;
            this.m_SalesTaxItemsConnectorLine.LineColor = System.Drawing.Color.Black;
            this.m_SalesTaxItemsConnectorLine.LineLength = ((uint)(25u));
            this.m_SalesTaxItemsConnectorLine.LineOrientation = CustomControls.Line.LineOrientations.Horizontal;
            this.m_SalesTaxItemsConnectorLine.LineWidth = 2F;
            resources.ApplyResources(this.m_SalesTaxItemsConnectorLine, "m_SalesTaxItemsConnectorLine");
            this.m_SalesTaxItemsConnectorLine.Name = "m_SalesTaxItemsConnectorLine";
            this.m_SalesTaxItemsConnectorLine.TabStop = false;
            // 
            // m_PurchaseTaxItemsConnectorLine
            // 
            this.m_PurchaseTaxItemsConnectorLine.BackColor = System.Drawing.Color.Transparent;
            this.m_PurchaseTaxItemsConnectorLine.LineColor = System.Drawing.Color.Black;
            this.m_PurchaseTaxItemsConnectorLine.LineLength = ((uint)(25u));
            this.m_PurchaseTaxItemsConnectorLine.LineOrientation = CustomControls.Line.LineOrientations.Horizontal;
            this.m_PurchaseTaxItemsConnectorLine.LineWidth = 2F;
            resources.ApplyResources(this.m_PurchaseTaxItemsConnectorLine, "m_PurchaseTaxItemsConnectorLine");
            this.m_PurchaseTaxItemsConnectorLine.Name = "m_PurchaseTaxItemsConnectorLine";
            this.m_PurchaseTaxItemsConnectorLine.TabStop = false;
            // 
            // m_SalesTaxCodesTable
            // 
            this.m_SalesTaxCodesTable.AllowUserToAddRows = false;
            this.m_SalesTaxCodesTable.AllowUserToDeleteRows = false;
            this.m_SalesTaxCodesTable.AllowUserToResizeRows = false;
            salesTaxCodesAlternatingCellStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.m_SalesTaxCodesTable.AlternatingRowsDefaultCellStyle = salesTaxCodesAlternatingCellStyle;
            resources.ApplyResources(this.m_SalesTaxCodesTable, "m_SalesTaxCodesTable");
            this.m_SalesTaxCodesTable.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_SalesTaxCodesTable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_SalesTaxCodesTable.Columns.AddRange(new DataGridViewColumn[] {
            this.m_SalesTaxCodeNameColumn,
            this.m_SalesTaxCodeDescriptionColumn});
            this.m_SalesTaxCodesTable.DisableTabWithinControl = true;
            this.m_SalesTaxCodesTable.MultiSelect = false;
            this.m_SalesTaxCodesTable.Name = "m_SalesTaxCodesTable";
            this.m_SalesTaxCodesTable.ReadOnly = true;
            this.m_SalesTaxCodesTable.RowHeadersVisible = false;
            this.m_SalesTaxCodesTable.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.m_SalesTaxCodesTable.CellMouseLeave += new DataGridViewCellEventHandler(this.Table_CellMouseLeave);
            this.m_SalesTaxCodesTable.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.Table_ColumnHeaderMouseClick);
            this.m_SalesTaxCodesTable.CellContentDoubleClick += new DataGridViewCellEventHandler(this.Table_CellContentDoubleClick);
            this.m_SalesTaxCodesTable.CellMouseEnter += new DataGridViewCellEventHandler(this.Table_CellMouseEnter);
            this.m_SalesTaxCodesTable.CurrentCellChanged += new System.EventHandler(this.SalesTaxCode_SelectionChanged);
            this.m_SalesTaxCodesTable.Resize += new System.EventHandler(this.Table_Resize);
            this.m_SalesTaxCodesTable.ColumnWidthChanged += new DataGridViewColumnEventHandler(this.Table_ColumnWidthChanged);
            // 
            // m_SalesTaxCodeNameColumn
            // 
            this.m_SalesTaxCodeNameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.m_SalesTaxCodeNameColumn, "m_SalesTaxCodeNameColumn");
            this.m_SalesTaxCodeNameColumn.Name = "m_SalesTaxCodeNameColumn";
            this.m_SalesTaxCodeNameColumn.ReadOnly = true;
            this.m_SalesTaxCodeNameColumn.Resizable = DataGridViewTriState.False;
            // 
            // m_SalesTaxCodeDescriptionColumn
            // 
            this.m_SalesTaxCodeDescriptionColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.m_SalesTaxCodeDescriptionColumn, "m_SalesTaxCodeDescriptionColumn");
            this.m_SalesTaxCodeDescriptionColumn.Name = "m_SalesTaxCodeDescriptionColumn";
            this.m_SalesTaxCodeDescriptionColumn.ReadOnly = true;
            this.m_SalesTaxCodeDescriptionColumn.Resizable = DataGridViewTriState.False;
            // 
            // m_PurchaseTaxItemsLabel
            // 
            resources.ApplyResources(this.m_PurchaseTaxItemsLabel, "m_PurchaseTaxItemsLabel");
            this.m_PurchaseTaxItemsLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_PurchaseTaxItemsLabel.Name = "m_PurchaseTaxItemsLabel";
            // 
            // m_SalesTaxItemsLabel
            // 
            resources.ApplyResources(this.m_SalesTaxItemsLabel, "m_SalesTaxItemsLabel");
            this.m_SalesTaxItemsLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_SalesTaxItemsLabel.Name = "m_SalesTaxItemsLabel";
            // 
            // m_TaxReturnTitleLabel
            // 
            resources.ApplyResources(this.m_TaxReturnTitleLabel, "m_TaxReturnTitleLabel");
            this.m_TaxReturnTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_TaxReturnTitleLabel.Name = "m_TaxReturnTitleLabel";
            // 
            // TaxSetupWidget
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(backgroundPanel);
            this.MinimumSize = new System.Drawing.Size(840, 280);
            this.Name = "TaxSetupWidget";
            this.Layout += new LayoutEventHandler(this.Widget_Layout);
            this.Resize += new System.EventHandler(this.Widget_Resize);
            salesTaxTasksPanel.ResumeLayout(false);
            salesTaxTasksPanel.PerformLayout();
            salesTaxTasksLayoutPanel.ResumeLayout(false);
            salesTaxTasksLayoutPanel.PerformLayout();
            backgroundPanel.ResumeLayout(false);
            this.m_TaxCodesAndRatesPanel.ResumeLayout(false);
            this.m_TaxCodesAndRatesPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_TaxReturnTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_PurchaseTaxItemsTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_SalesTaxItemsTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_SalesTaxCodesTable)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
