/*
 * Shows every non-hidden sales tax agency in a grid with its accounts, amount due and as-of date,
 * and turns clicks on cells, help links and a button into commands sent to TaxCenterController,
 * each tagged with this widget's id. RefreshData rebuilds the rows from the TaxAgencies collection
 * of the enclosing TaxCenterUIForm, which SalesTaxDashboard finds by walking up the parent chain,
 * so rows appear only once the control sits under such a form. The two radio buttons choose
 * between the current balance dated today and the last reporting period balance dated at that
 * period's end, and switching between them reruns RefreshData. When a sortable header is clicked,
 * the grid's sort state is saved as a small XML preferences string, and ParseMetaData reads it
 * back through LoadPreferences to reapply the sort. Column widths are refit to content and table
 * width whenever the grid resizes or a column width changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;
using Intuit.FenriVex.TaxCenter.UI.Properties;
using Intuit.FenriVex.UI.CustomControls;
using Intuit.FenriVex.UI.InterOpUtils;
using static Intuit.FenriVex.UI.InterOpUtils.Operations;
using System.Globalization;
using Intuit.FenriVex.UTM;
using DataGridView = Intuit.FenriVex.UI.CustomControls.DataGridView;
using LinkLabel = Intuit.FenriVex.UI.CustomControls.LinkLabel;

namespace TaxCenterUI
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "WinForms are inherently complex")]
    internal class TaxAccountsAndPaymentsWidget : UserControl, IWidget
    {
        /// <summary>
        /// Cached enclosing form, filled on the first read of SalesTaxDashboard that finds one; it
        /// stays null while the control has no such ancestor.
        /// </summary>
        TaxCenterUIForm m_SalesTaxDashboard;
        private System.ComponentModel.IContainer components;
        private Intuit.FenriVex.UI.CustomControls.DataGridView m_TaxAgenciesTable;
        private System.Windows.Forms.ContextMenuStrip m_AccountSelectionContextMenu;
        private Intuit.FenriVex.UI.CustomControls.RadioButton m_BalanceAsOfLastPeriod;
        private Intuit.FenriVex.UI.CustomControls.RadioButton m_BalanceAsOfToday;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_RecordNumberColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_AgencyNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_AccountsColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_AmountDueColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_AsOfColumn;
        private System.Windows.Forms.DataGridViewImageColumn m_PayNowColumn;
        private System.Windows.Forms.DataGridViewLinkColumn m_SummaryReportColumn;
        private System.Windows.Forms.DataGridViewLinkColumn m_DetailReportColumn;
        private System.Windows.Forms.DataGridViewLinkColumn m_ExceptionReportColumn;
        /// <summary>
        /// Stays -1 until the host assigns WidgetId; every controller command and preference save
        /// from this widget carries this value.
        /// </summary>
        private int m_WidgetId = -1;

        public TaxAccountsAndPaymentsWidget()
        {
            ResourceProxy.Instance.SetControlFont(this);
            InitializeComponent();
        }

        /// <summary>
        /// Wired only to CheckedChanged of the last-period button, but both radio buttons share one
        /// group box, so checking either one flips that button and causes a refresh.
        /// </summary>
        private void BalanceAsOf_SelectionChanged(object sender, EventArgs e)
        {
            this.RefreshData();
        }

        void TaxAgenciesTable_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Have to remove event handler else it will be stuck in a never ending loop.  A new column
            // width gets set which raises the event, which sets a new column width, which raises an event, etc.
            m_TaxAgenciesTable.ColumnWidthChanged -= new DataGridViewColumnEventHandler(TaxAgenciesTable_ColumnWidthChanged);
            m_TaxAgenciesTable.AutoSizeColumnsToContentThenTableWidth();
            m_TaxAgenciesTable.ColumnWidthChanged += new DataGridViewColumnEventHandler(TaxAgenciesTable_ColumnWidthChanged);
        }

        /// <summary>
        /// Uses the same unhook, refit, rehook sequence as the width handler, so the refit cannot
        /// reenter TaxAgenciesTable_ColumnWidthChanged; RefreshData also calls this directly after
        /// rebuilding the rows.
        /// </summary>
        void TaxAgenciesTable_Resize(object sender, EventArgs e)
        {
            m_TaxAgenciesTable.ColumnWidthChanged -= new DataGridViewColumnEventHandler(TaxAgenciesTable_ColumnWidthChanged);
            m_TaxAgenciesTable.AutoSizeColumnsToContentThenTableWidth();
            m_TaxAgenciesTable.ColumnWidthChanged += new DataGridViewColumnEventHandler(TaxAgenciesTable_ColumnWidthChanged);
        }

        /// <summary>
        /// Colors an Amount Due cell red only when its text parses as a strictly negative currency
        /// value; a value of -12.5 turns red, while 0 keeps the default. Empty text, which
        /// RefreshData writes for NaN balances, fails to parse and is left unstyled.
        /// </summary>
        void TaxAgenciesTable_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Currency columns
            if (m_TaxAgenciesTable.Columns[e.ColumnIndex] == m_AmountDueColumn)
            {
                double val = double.NaN;
                if (!Util.TryParseCurrencyString((string)e.Value, out val))
                {
                    return;
                }

                if (0d > val)
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// The bounds test skips header clicks, whose RowIndex is -1. The agency is found by the
        /// name shown in the row, which serves as the key into the dashboard's TaxAgencies
        /// dictionary.
        /// </summary>
        void TaxAgenciesTable_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Check for form pieces that should be treated like hot links
            if (0 <= e.RowIndex &&
                0 <= e.ColumnIndex &&
                e.RowIndex < m_TaxAgenciesTable.RowCount &&
                e.ColumnIndex < m_TaxAgenciesTable.ColumnCount)
            {
                DataGridViewRow row = m_TaxAgenciesTable.Rows[e.RowIndex];
                DataGridViewColumn col = m_TaxAgenciesTable.Columns[e.ColumnIndex];
                string agencyName = row.Cells[m_AgencyNameColumn.Name].Value as string;
                SalesTaxAgency agency = this.SalesTaxDashboard.SalesTaxConfig.TaxAgencies[agencyName];

                // Each of the four clickable columns sends its own command id, and each passes the
                // agency's ExportableID formatted with the invariant culture.
                if (col == m_PayNowColumn)
                {
                    TaxCenterController.ExecuteCommand(WidgetId, WidgetCommandId.ePayAgency,
                        agency.ExportableID.ToString(CultureInfo.InvariantCulture));
                }
                else if (col == m_SummaryReportColumn)
                {
                    TaxCenterController.ExecuteCommand(WidgetId, WidgetCommandId.eViewSummaryReport,
                        agency.ExportableID.ToString(CultureInfo.InvariantCulture));
                }
                else if (col == m_DetailReportColumn)
                {
                    TaxCenterController.ExecuteCommand(WidgetId, WidgetCommandId.eViewDetailReport,
                        agency.ExportableID.ToString(CultureInfo.InvariantCulture));
                }
                else if (col == m_ExceptionReportColumn)
                {
                    TaxCenterController.ExecuteCommand(WidgetId, WidgetCommandId.eViewExceptionsReport,
                        agency.ExportableID.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// On a double click, the agency name cell opens the agency for editing, and the accounts
        /// cell offers the agency's accounts for viewing.
        /// </summary>
        void TaxAgenciesTable_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (0 <= e.RowIndex &&
                0 <= e.ColumnIndex &&
                e.RowIndex < m_TaxAgenciesTable.RowCount &&
                e.ColumnIndex < m_TaxAgenciesTable.ColumnCount)
            {
                DataGridViewRow row = m_TaxAgenciesTable.Rows[e.RowIndex];
                DataGridViewColumn col = m_TaxAgenciesTable.Columns[e.ColumnIndex];
                string agencyName = row.Cells[m_AgencyNameColumn.Name].Value as string;
                SalesTaxAgency agency = this.SalesTaxDashboard.SalesTaxConfig.TaxAgencies[agencyName];

                if (col == m_AgencyNameColumn)
                {
                    TaxCenterController.ExecuteCommand(WidgetId, WidgetCommandId.eEditAgency,
                        agency.ExportableID.ToString(CultureInfo.InvariantCulture));
                }
                else if (col == m_AccountsColumn)
                {
                    // The menu is rebuilt on every double click, so items from an earlier row
                    // never linger.
                    m_AccountSelectionContextMenu.Items.Clear();

                    if (null != agency.SalesAccount)
                    {
                        string useAccountMenuItemText = string.Format(CultureInfo.CurrentCulture, Resources.USE_ACCOUNT_REGISTER_FORMAT, agency.SalesAccount.Name);
                        ToolStripMenuItem salesAccountMenuItem = new ToolStripMenuItem(useAccountMenuItemText, null, this.TaxAgenciesTable_AgencyAccountClicked);
                        salesAccountMenuItem.Tag = agency.SalesAccount;
                        m_AccountSelectionContextMenu.Items.Add(salesAccountMenuItem);
                    }

                    // The purchase account is added only when it differs from the sales account,
                    // so an agency that uses one account for both gets a single item.
                    if (null != agency.PurchaseAccount && agency.PurchaseAccount != agency.SalesAccount)
                    {
                        string useAccountMenuItemText = string.Format(CultureInfo.CurrentCulture, Resources.USE_ACCOUNT_REGISTER_FORMAT, agency.PurchaseAccount.Name);
                        ToolStripMenuItem purchaseAccountMenuItem = new ToolStripMenuItem(useAccountMenuItemText, null, this.TaxAgenciesTable_AgencyAccountClicked);
                        purchaseAccountMenuItem.Tag = agency.PurchaseAccount;
                        m_AccountSelectionContextMenu.Items.Add(purchaseAccountMenuItem);
                    }

                    // With exactly one item, the account opens at once without showing the menu;
                    // with two, the menu appears at the cursor; with none, nothing happens.
                    if (1 == m_AccountSelectionContextMenu.Items.Count)
                    {
                        this.TaxAgenciesTable_AgencyAccountClicked(m_AccountSelectionContextMenu.Items[0], EventArgs.Empty);
                    }
                    else if (1 < m_AccountSelectionContextMenu.Items.Count)
                    {
                        m_AccountSelectionContextMenu.Show(Cursor.Position);
                    }
                }
            }
        }

        /// <summary>
        /// SavePreferences reads SortedColumn and SortOrder from the grid, so it records whatever
        /// sort state the grid holds when this handler runs. Clicks on non-sortable headers save
        /// nothing.
        /// </summary>
        private void TaxAgenciesTable_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            if (!Manager.VERIFY(null != grid))
            {
                return;
            }

            if (0 <= e.ColumnIndex && grid.ColumnCount > e.ColumnIndex && DataGridViewColumnSortMode.NotSortable != grid.Columns[e.ColumnIndex].SortMode)
            {
                this.SavePreferences();
            }
        }


        /// <summary>
        /// The hand cursor is tracked only over the agency name, accounts and Pay Now cells;
        /// entering one of them subscribes the MouseMove handler that decides the cursor.
        /// </summary>
        void TaxAgenciesTable_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // don't show the hand for column headers
            if (0 <= e.RowIndex)
            {
                if (e.ColumnIndex == m_AgencyNameColumn.Index ||
                    e.ColumnIndex == m_AccountsColumn.Index ||
                    e.ColumnIndex == m_PayNowColumn.Index)
                {
                    this.m_TaxAgenciesTable.MouseMove += this.TaxAgenciesTable_MouseMove;
                }
            }
        }

        /// <summary>
        /// Leaving one of those cells unsubscribes the MouseMove handler. The cursor is reset to
        /// the default after leaving any cell, headers included.
        /// </summary>
        void TaxAgenciesTable_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            // don't show the hand for column headers
            if (0 <= e.RowIndex)
            {
                if (e.ColumnIndex == m_AgencyNameColumn.Index ||
                    e.ColumnIndex == m_AccountsColumn.Index ||
                    e.ColumnIndex == m_PayNowColumn.Index)
                {
                    this.m_TaxAgenciesTable.MouseMove -= this.TaxAgenciesTable_MouseMove;
                }
            }

            this.m_TaxAgenciesTable.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Converts the mouse point to cell-relative coordinates using the hit test's ColumnX and
        /// RowY, then compares it with the cell's ContentBounds. The comparisons are strict, so a
        /// point exactly on a content edge counts as outside. Hits outside cells leave the cursor
        /// unchanged.
        /// </summary>
        protected virtual void TaxAgenciesTable_MouseMove(object sender, MouseEventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            if (!Manager.VERIFY(null != grid))
            {
                return;
            }

            DataGridView.HitTestInfo hitTest = grid.HitTest(e.X, e.Y);
            if (DataGridViewHitTestType.Cell == hitTest.Type)
            {
                DataGridViewCell cell = grid.Rows[hitTest.RowIndex].Cells[hitTest.ColumnIndex];
                Point loc = new Point(e.X - hitTest.ColumnX, e.Y - hitTest.RowY);
                if (loc.X > cell.ContentBounds.Left &&
                    loc.X < cell.ContentBounds.Right &&
                    loc.Y > cell.ContentBounds.Top &&
                    loc.Y < cell.ContentBounds.Bottom)
                {
                    grid.Cursor = Cursors.Hand;
                }
                else
                {
                    grid.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Used both as the Click handler of the menu items and directly when only one account
        /// exists; the Tag was set to the Account when the item was built.
        /// </summary>
        private void TaxAgenciesTable_AgencyAccountClicked(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (!Manager.VERIFY(null != menuItem))
            {
                return;
            }

            Account account = menuItem.Tag as Account;
            if (!Manager.VERIFY(null != account))
            {
                return;
            }

            TaxCenterController.ExecuteCommand(this.WidgetId, WidgetCommandId.eViewAccount,
                account.ExportableID.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Forwards the custom LinkLabel's LinkCommand unchanged; a link with no command does
        /// nothing.
        /// </summary>
        private void Help_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkLabel link = sender as LinkLabel;
            if ((null != link) && (false == string.IsNullOrEmpty(link.LinkCommand)))
            {
                TaxCenterController.ExecuteCommand(this.WidgetId, WidgetCommandId.eHelpCommand, link.LinkCommand);
            }
        }

        private void AdjustTaxOwingButton_Click(object sender, EventArgs e)
        {
            // This button sends a fixed command string through the same help command id that the
            // links use.
            TaxCenterController.ExecuteCommand(this.WidgetId, WidgetCommandId.eHelpCommand,
                            "qbw:adjust_sales_tax");
        }

        /// <summary>
        /// Amount Due cells hold formatted text, which would sort by characters: 1000 would come
        /// before 200 because '1' precedes '2'. Parsing both cells compares 200 &lt; 1000
        /// numerically instead. Other columns leave Handled false and use the grid's default
        /// comparison.
        /// </summary>
        private void TaxAgenciesTable_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // some columns need to be sorted on their underlying doubles, not the displayed strings
            DataGridView view = sender as DataGridView;
            if (view.SortedColumn == m_AmountDueColumn)
            {
                double double1 = 0d;
                double double2 = 0d;
                Util.TryParseCurrencyString(e.CellValue1.ToString(), out double1);
                Util.TryParseCurrencyString(e.CellValue2.ToString(), out double2);

                if (double1 < double2)
                {
                    e.SortResult = -1;
                }
                else if (double1 == double2)
                {
                    e.SortResult = 0;
                }
                else
                {
                    e.SortResult = 1;
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// Starts at this control and checks each Parent in turn, stopping at the first
        /// TaxCenterUIForm or at the top of the tree. When none is found, the cache stays null, so
        /// the next read searches again.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "ok")]
        private TaxCenterUIForm SalesTaxDashboard
        {
            get
            {
                if (null == m_SalesTaxDashboard)
                {
                    // Walk up the tree until you get to the TaxCenterUIForm
                    for (Control ctrl = this; ctrl.Parent != null; ctrl = ctrl.Parent)
                    {
                        this.m_SalesTaxDashboard = ctrl.Parent as TaxCenterUIForm;
                        if (null != m_SalesTaxDashboard)
                            break;
                    }
                }

                return m_SalesTaxDashboard;
            }
        }

        /// <summary>
        /// True when the last-period radio button is checked; RefreshData reads it for both the
        /// balance and the date of each row.
        /// </summary>
        private bool AsOfEndOfLastReporting
        {
            get { return m_BalanceAsOfLastPeriod.Checked; }
        }

        public void RefreshData()
        {
            // Layout is suspended while the rows are cleared and rebuilt, and any earlier "no
            // agencies" message is removed before new rows are added.
            this.m_TaxAgenciesTable.SuspendLayout();
            this.m_TaxAgenciesTable.Rows.Clear();
            this.m_TaxAgenciesTable.ClearMessage();

            try
            {
                if (null != this.SalesTaxDashboard)
                {
                    foreach (KeyValuePair<string, SalesTaxAgency> pair in this.SalesTaxDashboard.SalesTaxConfig.TaxAgencies)
                    {
                        if (true == pair.Value.IsHidden)
                        {
                            continue;
                        }

                        SalesTaxAgency agency = pair.Value;
                        // For example, with the last-period option selected, an agency's
                        // LastReportingPeriodBalance is shown against LastReportingPeriodEndDate;
                        // otherwise CurrentBalance is shown against today's date.
                        double amountDue = this.AsOfEndOfLastReporting ? agency.LastReportingPeriodBalance : agency.CurrentBalance;
                        DateTime asOf = this.AsOfEndOfLastReporting ? agency.LastReportingPeriodEndDate : DateTime.Today;
                        // The values fill the first five columns in order: id, name, accounts,
                        // amount and date. The image and link columns take their column defaults.
                        // A NaN balance blanks both the amount and the date.
                        this.m_TaxAgenciesTable.Rows.Add(
                            agency.ExportableID.ToString(CultureInfo.InvariantCulture),
                            agency.Name,
                            agency.GetAccountListAsString(),
                            double.IsNaN(amountDue) ? string.Empty : Util.Double2CurrencyString(amountDue, false /*abbreviated*/),
                            double.IsNaN(amountDue) ? string.Empty : asOf.ToString("d"));
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception is logged, and the rows added before it stay in the grid; the
                // refit, sort and empty-grid message below still run.
                Manager.SEVERE_ERROR_MSG("Exception: {0}", ex.ToString());
            }
            this.TaxAgenciesTable_Resize(this.m_TaxAgenciesTable, EventArgs.Empty);

            // Reapplies the grid's current sort column and direction to the newly added rows. With
            // exactly one row, neither branch runs.
            if (1 < this.m_TaxAgenciesTable.RowCount && null != this.m_TaxAgenciesTable.SortedColumn)
            {
                this.m_TaxAgenciesTable.Sort(this.m_TaxAgenciesTable.SortedColumn, this.m_TaxAgenciesTable.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
            }
            else if (1 > this.m_TaxAgenciesTable.RowCount)
            {
                // Shown when no rows were added, whether because there are no agencies, all are
                // hidden, or no dashboard form was found.
                this.m_TaxAgenciesTable.DisplayMessage(Resources.ERR_MSG_NO_TAX_AGENCIES);
            }

            this.m_TaxAgenciesTable.ResumeLayout();
        }

        #region IWidget Members

        public WidgetType GetWidgetType()
        {
            return WidgetType.eSimpleList;
        }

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

        public void ParseMetaData(XPathNavigator xmlProperties)
        {
            try
            {
                // Each Preferences child of the widget metadata is passed to LoadPreferences; any
                // exception is logged instead of being thrown to the host.
                XPathNodeIterator iter = xmlProperties.Select("./Preferences");
                while (iter.MoveNext())
                {
                    this.LoadPreferences(iter.Current);
                }
            }
            catch (Exception ex)
            {
                Manager.SEVERE_ERROR_MSG("Exception: {0}", ex.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Returns an empty string for a null node, so a missing Name, SortColumn or SortOrder
        /// element fails the emptiness checks in LoadPreferences.
        /// </summary>
        protected string GetNodeValue(XPathNavigator xpath)
        {
            string val = string.Empty;

            try
            {
                if (null != xpath)
                {
                    val = xpath.Value;
                }
            }
            catch (Exception ex)
            {
                Manager.SEVERE_ERROR_MSG("Exception: {0}", ex.ToString());
            }

            return val;
        }

        #region Preferences

        /// <summary>
        /// This method creates an XML string and calls the controller to save preferences on the backend
        /// </summary>
        protected void SavePreferences()
        {
            // When the grid is sorted ascending by Amount Due, the output is
            // <Preferences><Table><Name>m_TaxAgenciesTable</Name><SortColumn>3</SortColumn><SortOrder>0</SortOrder></Table></Preferences>.
            // When the grid is unsorted, the two sort elements are left out.
            StringBuilder Request = new StringBuilder();

            // Put user preferences into string format
            Request.Append("<Preferences>");

            // Main Table
            Request.Append("<Table>");
            Request.Append("<Name>");
            Request.Append(this.m_TaxAgenciesTable.Name);
            Request.Append("</Name>");
            if (null != this.m_TaxAgenciesTable.SortedColumn && SortOrder.None != this.m_TaxAgenciesTable.SortOrder)
            {
                Request.Append("<SortColumn>");
                Request.Append(this.m_TaxAgenciesTable.SortedColumn.Index);
                Request.Append("</SortColumn>");
                Request.Append("<SortOrder>");
                // Writes 0 for ascending and 1 for descending; LoadPreferences treats 0 as
                // ascending and any other number as descending.
                Request.Append(this.m_TaxAgenciesTable.SortOrder == SortOrder.Ascending ? 0 : 1);
                Request.Append("</SortOrder>");
            }
            Request.Append("</Table>");

            Request.Append("</Preferences>");

            TaxCenterController.SetPreferences(this.WidgetId, Request.ToString());
        }

        /// <summary>
        /// Loads all user specific preferences
        /// </summary>
        /// <param name="xmlPreferences">Xml Widget Tree</param>
        protected void LoadPreferences(XPathNavigator xmlPreferences)
        {
            // All three values must be present, or the entry is skipped. Non-numeric index or
            // order text makes Convert.ToInt32 throw, which is logged as a warning and stops any
            // further Table entries from being read.
            try
            {
                // Tables
                XPathNodeIterator iter = xmlPreferences.Select("./Table");
                while (iter.MoveNext())
                {
                    XPathNavigator current = iter.Current;

                    string tableName = GetNodeValue(current.SelectSingleNode("Name"));
                    string sortColumnIndex = GetNodeValue(current.SelectSingleNode("SortColumn"));
                    string sortOrder = GetNodeValue(current.SelectSingleNode("SortOrder"));

                    if (!string.IsNullOrEmpty(tableName) && !string.IsNullOrEmpty(sortColumnIndex) && !string.IsNullOrEmpty(sortOrder))
                    {
                        int colIndex = Convert.ToInt32(sortColumnIndex);
                        int sortOrderVal = Convert.ToInt32(sortOrder);
                        DataGridView grid = null;

                        // determine which table setting is for, and determine column to sort
                        if (tableName == m_TaxAgenciesTable.Name)
                        {
                            grid = m_TaxAgenciesTable;
                        }
                        else
                        {
                            Manager.DBG_SEVERE_ERROR_MSG("Widget [{0}] is unable to apply preferences for Table [{1}]",
                                WidgetId, tableName);
                        }

                        // The sort is applied only when the saved index is within the grid's
                        // column count and that column is sortable, so stale indexes are ignored.
                        if ((null != grid) && (0 <= colIndex) && (grid.ColumnCount > colIndex) && (DataGridViewColumnSortMode.NotSortable != grid.Columns[colIndex].SortMode))
                        {
                            grid.Sort(grid.Columns[colIndex], (0 == sortOrderVal) ? ListSortDirection.Ascending : ListSortDirection.Descending);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Manager.WARNING_MSG("Exception: {0}", ex.ToString());
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree. Most texts, sizes and positions come from the resource file
        /// through ApplyResources. The order of the columns in AddRange must match the positional
        /// values passed to Rows.Add in RefreshData.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Intuit.FenriVex.UI.CustomControls.RoundEdgePanel backgroundPanel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaxAccountsAndPaymentsWidget));
            Intuit.FenriVex.UI.CustomControls.Panel taxAgenciesPanel;
            Intuit.FenriVex.UI.CustomControls.GroupBox balanceAsOfGroupBox;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_BalanceAsOfToday = new Intuit.FenriVex.UI.CustomControls.RadioButton();
            this.m_BalanceAsOfLastPeriod = new Intuit.FenriVex.UI.CustomControls.RadioButton();
            this.m_TaxAgenciesTable = new Intuit.FenriVex.UI.CustomControls.DataGridView();
            this.m_RecordNumberColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_AgencyNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_AccountsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_AmountDueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_AsOfColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_PayNowColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.m_SummaryReportColumn = new System.Windows.Forms.DataGridViewLinkColumn();
            this.m_DetailReportColumn = new System.Windows.Forms.DataGridViewLinkColumn();
            this.m_ExceptionReportColumn = new System.Windows.Forms.DataGridViewLinkColumn();
            this.m_AccountSelectionContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            backgroundPanel = new Intuit.FenriVex.UI.CustomControls.RoundEdgePanel();
            taxAgenciesPanel = new Intuit.FenriVex.UI.CustomControls.Panel();
            balanceAsOfGroupBox = new Intuit.FenriVex.UI.CustomControls.GroupBox();
            Intuit.FenriVex.UI.CustomControls.Label taxAgenciesHeading = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label taxAgenciesSubHeading = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Panel helpAndTaskPanel = new Intuit.FenriVex.UI.CustomControls.Panel();
            Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel helpAndTaskLayoutPanel = new Intuit.FenriVex.UI.CustomControls.FlowLayoutPanel();
            Intuit.FenriVex.UI.CustomControls.Label helpAndTasksHeading = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.Label helpAndTasksSubheading = new Intuit.FenriVex.UI.CustomControls.Label();
            Intuit.FenriVex.UI.CustomControls.LinkLabel helpLink01 = new Intuit.FenriVex.UI.CustomControls.LinkLabel();
            Intuit.FenriVex.UI.CustomControls.LinkLabel helpLink02 = new Intuit.FenriVex.UI.CustomControls.LinkLabel();
            Intuit.FenriVex.UI.CustomControls.LinkLabel helpLink03 = new Intuit.FenriVex.UI.CustomControls.LinkLabel();
            Intuit.FenriVex.UI.CustomControls.LinkLabel helpLink04 = new Intuit.FenriVex.UI.CustomControls.LinkLabel();
            Intuit.FenriVex.UI.CustomControls.LinkLabel helpLink05 = new Intuit.FenriVex.UI.CustomControls.LinkLabel();
            Intuit.FenriVex.UI.CustomControls.LinkLabel helpLink06 = new Intuit.FenriVex.UI.CustomControls.LinkLabel();
            Intuit.FenriVex.UI.CustomControls.Button adjustTaxOwingButton = new Intuit.FenriVex.UI.CustomControls.Button();
            System.Windows.Forms.Panel sectionDividerPanel = new System.Windows.Forms.Panel();
            backgroundPanel.SuspendLayout();
            taxAgenciesPanel.SuspendLayout();
            balanceAsOfGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_TaxAgenciesTable)).BeginInit();
            helpAndTaskPanel.SuspendLayout();
            helpAndTaskLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundPanel
            // 
            resources.ApplyResources(backgroundPanel, "backgroundPanel");
            backgroundPanel.Controls.Add(taxAgenciesPanel);
            backgroundPanel.Controls.Add(helpAndTaskPanel);
            backgroundPanel.Name = "backgroundPanel";
            // 
            // taxAgenciesPanel
            // 
            taxAgenciesPanel.BackColor = System.Drawing.Color.Transparent;
            taxAgenciesPanel.Controls.Add(balanceAsOfGroupBox);
            taxAgenciesPanel.Controls.Add(this.m_TaxAgenciesTable);
            taxAgenciesPanel.Controls.Add(taxAgenciesHeading);
            taxAgenciesPanel.Controls.Add(taxAgenciesSubHeading);
            resources.ApplyResources(taxAgenciesPanel, "taxAgenciesPanel");
            taxAgenciesPanel.Name = "taxAgenciesPanel";
            // 
            // m_BalanceAsOfGroupBox
            // 
            resources.ApplyResources(balanceAsOfGroupBox, "m_BalanceAsOfGroupBox");
            balanceAsOfGroupBox.Controls.Add(this.m_BalanceAsOfToday);
            balanceAsOfGroupBox.Controls.Add(this.m_BalanceAsOfLastPeriod);
            balanceAsOfGroupBox.Name = "m_BalanceAsOfGroupBox";
            balanceAsOfGroupBox.TabStop = false;
            // 
            // m_BalanceAsOfToday
            // 
            resources.ApplyResources(this.m_BalanceAsOfToday, "m_BalanceAsOfToday");
            this.m_BalanceAsOfToday.Checked = true;
            this.m_BalanceAsOfToday.Name = "m_BalanceAsOfToday";
            this.m_BalanceAsOfToday.TabStop = true;
            this.m_BalanceAsOfToday.UseVisualStyleBackColor = true;
            // 
            // m_BalanceAsOfLastPeriod
            // 
            resources.ApplyResources(this.m_BalanceAsOfLastPeriod, "m_BalanceAsOfLastPeriod");
            this.m_BalanceAsOfLastPeriod.Name = "m_BalanceAsOfLastPeriod";
            this.m_BalanceAsOfLastPeriod.UseVisualStyleBackColor = true;
            this.m_BalanceAsOfLastPeriod.CheckedChanged += new System.EventHandler(this.BalanceAsOf_SelectionChanged);
            // 
            // m_TaxAgenciesTable
            // 
            this.m_TaxAgenciesTable.AllowUserToAddRows = false;
            this.m_TaxAgenciesTable.AllowUserToDeleteRows = false;
            this.m_TaxAgenciesTable.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.m_TaxAgenciesTable.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.m_TaxAgenciesTable, "m_TaxAgenciesTable");
            this.m_TaxAgenciesTable.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_TaxAgenciesTable.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.m_TaxAgenciesTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_TaxAgenciesTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                this.m_RecordNumberColumn,
                this.m_AgencyNameColumn,
                this.m_AccountsColumn,
                this.m_AmountDueColumn,
                this.m_AsOfColumn,
                this.m_PayNowColumn,
                this.m_SummaryReportColumn,
                this.m_DetailReportColumn,
                this.m_ExceptionReportColumn});
            this.m_TaxAgenciesTable.ContextMenuStrip = this.m_AccountSelectionContextMenu;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 8.25F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_TaxAgenciesTable.DefaultCellStyle = dataGridViewCellStyle3;
            this.m_TaxAgenciesTable.DisableTabWithinControl = true;
            this.m_TaxAgenciesTable.MultiSelect = false;
            this.m_TaxAgenciesTable.Name = "m_TaxAgenciesTable";
            this.m_TaxAgenciesTable.ReadOnly = true;
            this.m_TaxAgenciesTable.RowHeadersVisible = false;
            this.m_TaxAgenciesTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_TaxAgenciesTable.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.TaxAgenciesTable_SortCompare);
            this.m_TaxAgenciesTable.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.TaxAgenciesTable_CellMouseLeave);
            this.m_TaxAgenciesTable.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.TaxAgenciesTable_ColumnHeaderMouseClick);
            this.m_TaxAgenciesTable.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.TaxAgenciesTable_CellContentDoubleClick);
            this.m_TaxAgenciesTable.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.TaxAgenciesTable_CellFormatting);
            this.m_TaxAgenciesTable.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.TaxAgenciesTable_CellMouseEnter);
            this.m_TaxAgenciesTable.Resize += new System.EventHandler(this.TaxAgenciesTable_Resize);
            this.m_TaxAgenciesTable.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.TaxAgenciesTable_ColumnWidthChanged);
            this.m_TaxAgenciesTable.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.TaxAgenciesTable_CellContentClick);
            // 
            // m_RecordNumberColumn
            // 
            this.m_RecordNumberColumn.Frozen = true;
            resources.ApplyResources(this.m_RecordNumberColumn, "m_RecordNumberColumn");
            this.m_RecordNumberColumn.Name = "m_RecordNumberColumn";
            this.m_RecordNumberColumn.ReadOnly = true;
            this.m_RecordNumberColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // m_AgencyNameColumn
            // 
            this.m_AgencyNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.m_AgencyNameColumn.Frozen = true;
            resources.ApplyResources(this.m_AgencyNameColumn, "m_AgencyNameColumn");
            this.m_AgencyNameColumn.Name = "m_AgencyNameColumn";
            this.m_AgencyNameColumn.ReadOnly = true;
            this.m_AgencyNameColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // m_AccountsColumn
            // 
            this.m_AccountsColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.m_AccountsColumn, "m_AccountsColumn");
            this.m_AccountsColumn.Name = "m_AccountsColumn";
            this.m_AccountsColumn.ReadOnly = true;
            this.m_AccountsColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // m_AmountDueColumn
            // 
            this.m_AmountDueColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.NullValue = "N/A";
            this.m_AmountDueColumn.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.m_AmountDueColumn, "m_AmountDueColumn");
            this.m_AmountDueColumn.Name = "m_AmountDueColumn";
            this.m_AmountDueColumn.ReadOnly = true;
            this.m_AmountDueColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // m_AsOfColumn
            // 
            this.m_AsOfColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle5.NullValue = null;
            this.m_AsOfColumn.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.m_AsOfColumn, "m_AsOfColumn");
            this.m_AsOfColumn.Name = "m_AsOfColumn";
            this.m_AsOfColumn.ReadOnly = true;
            this.m_AsOfColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // m_PayNowColumn
            // 
            this.m_PayNowColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.m_PayNowColumn, "m_PayNowColumn");
            this.m_PayNowColumn.Image = Intuit.FenriVex.TaxCenter.UI.Properties.Resources.PAY_NOW;
            this.m_PayNowColumn.Name = "m_PayNowColumn";
            this.m_PayNowColumn.ReadOnly = true;
            this.m_PayNowColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // m_SummaryReportColumn
            // 
            this.m_SummaryReportColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.m_SummaryReportColumn.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.m_SummaryReportColumn, "m_SummaryReportColumn");
            this.m_SummaryReportColumn.Name = "m_SummaryReportColumn";
            this.m_SummaryReportColumn.ReadOnly = true;
            this.m_SummaryReportColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.m_SummaryReportColumn.Text = "View";
            this.m_SummaryReportColumn.UseColumnTextForLinkValue = true;
            // 
            // m_DetailReportColumn
            // 
            this.m_DetailReportColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.m_DetailReportColumn.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.m_DetailReportColumn, "m_DetailReportColumn");
            this.m_DetailReportColumn.Name = "m_DetailReportColumn";
            this.m_DetailReportColumn.ReadOnly = true;
            this.m_DetailReportColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.m_DetailReportColumn.Text = "View";
            this.m_DetailReportColumn.UseColumnTextForLinkValue = true;
            // 
            // m_ExceptionReportColumn
            // 
            this.m_ExceptionReportColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.m_ExceptionReportColumn.DefaultCellStyle = dataGridViewCellStyle8;
            resources.ApplyResources(this.m_ExceptionReportColumn, "m_ExceptionReportColumn");
            this.m_ExceptionReportColumn.Name = "m_ExceptionReportColumn";
            this.m_ExceptionReportColumn.ReadOnly = true;
            this.m_ExceptionReportColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.m_ExceptionReportColumn.Text = "View";
            this.m_ExceptionReportColumn.UseColumnTextForLinkValue = true;
            // 
            // m_AccountSelectionContextMenu
            // 
            this.m_AccountSelectionContextMenu.Name = "contextMenuStrip1";
            resources.ApplyResources(this.m_AccountSelectionContextMenu, "m_AccountSelectionContextMenu");
            // 
            // taxAgenciesHeading
            // 
            resources.ApplyResources(taxAgenciesHeading, "taxAgenciesHeading");
            taxAgenciesHeading.BackColor = System.Drawing.Color.Transparent;
            taxAgenciesHeading.Name = "taxAgenciesHeading";
            // 
            // taxAgenciesSubHeading
            // 
            resources.ApplyResources(taxAgenciesSubHeading, "taxAgengiesSubHeading");
            taxAgenciesSubHeading.BackColor = System.Drawing.Color.Transparent;
            taxAgenciesSubHeading.Name = "taxAgengiesSubHeading";
            // 
            // helpAndTaskPanel
            // 
            helpAndTaskPanel.BackColor = System.Drawing.Color.Transparent;
            helpAndTaskPanel.Controls.Add(helpAndTaskLayoutPanel);
            helpAndTaskPanel.Controls.Add(sectionDividerPanel);
            resources.ApplyResources(helpAndTaskPanel, "helpAndTaskPanel");
            helpAndTaskPanel.MaximumSize = new System.Drawing.Size(235, 0);
            helpAndTaskPanel.Name = "helpAndTaskPanel";
            // 
            // helpAndTaskLayoutPanel
            // 
            resources.ApplyResources(helpAndTaskLayoutPanel, "helpAndTaskLayoutPanel");
            helpAndTaskLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            helpAndTaskLayoutPanel.Controls.Add(helpAndTasksHeading);
            helpAndTaskLayoutPanel.Controls.Add(helpAndTasksSubheading);
            helpAndTaskLayoutPanel.Controls.Add(helpLink01);
            helpAndTaskLayoutPanel.Controls.Add(helpLink02);
            helpAndTaskLayoutPanel.Controls.Add(helpLink03);
            helpAndTaskLayoutPanel.Controls.Add(helpLink04);
            helpAndTaskLayoutPanel.Controls.Add(helpLink05);
            helpAndTaskLayoutPanel.Controls.Add(helpLink06);
            helpAndTaskLayoutPanel.Controls.Add(adjustTaxOwingButton);
            helpAndTaskLayoutPanel.Name = "helpAndTaskLayoutPanel";
            // 
            // helpAndTasksHeading
            // 
            resources.ApplyResources(helpAndTasksHeading, "helpAndTasksHeading");
            helpAndTasksHeading.Name = "helpAndTasksHeading";
            // 
            // helpAndTasksSubheading
            // 
            resources.ApplyResources(helpAndTasksSubheading, "helpAndTasksSubheading");
            helpAndTasksSubheading.Name = "helpAndTasksSubheading";
            // 
            // helpLink01
            // 
            resources.ApplyResources(helpLink01, "helpLink01");
            helpLink01.ForeColor = System.Drawing.Color.Blue;
            helpLink01.Name = "helpLink01";
            helpLink01.TabStop = true;
            helpLink01.UseCompatibleTextRendering = true;
            helpLink01.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Help_LinkClicked);
            // 
            // helpLink02
            // 
            resources.ApplyResources(helpLink02, "helpLink02");
            helpLink02.ForeColor = System.Drawing.Color.Blue;
            helpLink02.Name = "helpLink02";
            helpLink02.TabStop = true;
            helpLink02.UseCompatibleTextRendering = true;
            helpLink02.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Help_LinkClicked);
            // 
            // helpLink03
            // 
            resources.ApplyResources(helpLink03, "helpLink03");
            helpLink03.ForeColor = System.Drawing.Color.Blue;
            helpLink03.Name = "helpLink03";
            helpLink03.TabStop = true;
            helpLink03.UseCompatibleTextRendering = true;
            helpLink03.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Help_LinkClicked);
            // 
            // helpLink04
            // 
            resources.ApplyResources(helpLink04, "helpLink04");
            helpLink04.ForeColor = System.Drawing.Color.Blue;
            helpLink04.Name = "helpLink04";
            helpLink04.TabStop = true;
            helpLink04.UseCompatibleTextRendering = true;
            helpLink04.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Help_LinkClicked);
            // 
            // helpLink05
            // 
            resources.ApplyResources(helpLink05, "helpLink05");
            helpLink05.ForeColor = System.Drawing.Color.Blue;
            helpLink05.Name = "helpLink05";
            helpLink05.TabStop = true;
            helpLink05.UseCompatibleTextRendering = true;
            helpLink05.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Help_LinkClicked);
            // 
            // helpLink06
            // 
            resources.ApplyResources(helpLink06, "helpLink06");
            helpLink06.ForeColor = System.Drawing.Color.Blue;
            helpLink06.Name = "helpLink06";
            helpLink06.TabStop = true;
            helpLink06.UseCompatibleTextRendering = true;
            helpLink06.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Help_LinkClicked);
            // 
            // adjustTaxOwingButton
            // 
            resources.ApplyResources(adjustTaxOwingButton, "adjustTaxOwingButton");
            adjustTaxOwingButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            adjustTaxOwingButton.Name = "adjustTaxOwingButton";
            adjustTaxOwingButton.UseVisualStyleBackColor = false;
            adjustTaxOwingButton.Click += new System.EventHandler(this.AdjustTaxOwingButton_Click);
            // 
            // sectionDividerPanel
            // 
            sectionDividerPanel.BackColor = System.Drawing.Color.Transparent;
            sectionDividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(sectionDividerPanel, "sectionDividerPanel");
            sectionDividerPanel.Name = "sectionDividerPanel";
            // 
            // TaxAccountsAndPaymentsWidget
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(backgroundPanel);
            resources.ApplyResources(this, "$this");
            this.MinimumSize = new System.Drawing.Size(840, 230);
            this.Name = "TaxAccountsAndPaymentsWidget";
            backgroundPanel.ResumeLayout(false);
            taxAgenciesPanel.ResumeLayout(false);
            taxAgenciesPanel.PerformLayout();
            balanceAsOfGroupBox.ResumeLayout(false);
            balanceAsOfGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_TaxAgenciesTable)).EndInit();
            helpAndTaskPanel.ResumeLayout(false);
            helpAndTaskPanel.PerformLayout();
            helpAndTaskLayoutPanel.ResumeLayout(false);
            helpAndTaskLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
