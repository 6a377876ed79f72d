/*
 * Tests the tax center dashboard by building a Dashboard from the sample data, or from a copy
 * altered by string or regex replacement, and then acting on its named controls. Tests find grids,
 * buttons, labels and links by name and raise their protected On... methods through reflection, as
 * real input would. They then assert on cell text, highlighted rows, the command strings collected
 * in dashboard.Commands, the saved Preferences, and text written to standard error. Notifications
 * are XML msg elements wrapped in a dashboard root and sent to the TaxCenterAgent singleton while
 * a Dashboard is alive.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Intuit.FenriVex.TaxCenter.UI.Properties;
using Intuit.FenriVex.UI.InterOpUtils;
using TaxCenterHost;
using Xunit;
using Grid = Intuit.FenriVex.UI.CustomControls.DataGridView;
using Line = Intuit.FenriVex.UI.CustomControls.Line;

namespace TaxCenterUI.Tests
{
    public class DashboardTests
    {
        /// <summary>
        /// The sample data has three visible agencies and four visible codes; ModelTests shows the
        /// one hidden agency and the hidden OLD code, which get no rows.
        /// </summary>
        [Fact]
        public void LaunchUI_ShowsOneRowPerVisibleAgencyAndCode()
        {
            using (Dashboard dashboard = new Dashboard())
            {
                // Reading Handle makes WinForms create the window handle, so a nonzero value shows
                // the form was really built.
                Assert.NotEqual(IntPtr.Zero, dashboard.Handle);
                Assert.Equal(3, dashboard.Find<Grid>("m_TaxAgenciesTable").RowCount);
                Assert.Equal(4, dashboard.Find<Grid>("m_SalesTaxCodesTable").RowCount);
            }
        }

        [Fact]
        public void LaunchUI_WithoutFormSizeGivesZero()
        {
            // The metadata gives only a minimum size and no form size, and without one LaunchUI
            // returns IntPtr.Zero instead of a window handle.
            Assert.Equal(IntPtr.Zero, TaxCenterAgent.GetInstance().LaunchUI("<metadata><control_size min_width=\"860\" min_height=\"540\"/></metadata>"));
        }

        #region Tax agencies and payments widget

        [Fact]
        public void AccountsWidget_LinksDoubleClicksAndButtonsSendTheirCommands()
        {
            using (Dashboard dashboard = new Dashboard())
            {
                Grid grid = dashboard.Find<Grid>("m_TaxAgenciesTable");
                // Row looks up the Receiver General row by the name in column 1; most clicks below
                // target it, and its id 201 ends most of the expected commands.
                int receiver = Row(grid, 1, "Receiver General");
                // Columns 5 to 8 hold the link cells, and each content click appends one command
                // in the order pay, summary report, detail report, exceptions report.
                foreach (int column in new[] { 5, 6, 7, 8 })
                {
                    Raise(grid, "OnCellContentClick", new DataGridViewCellEventArgs(column, receiver));
                }
                // A double-click on the name column (1) sends eEditAgency for the agency.
                Raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(1, receiver));
                // Ministry of Finance uses one account for sales and purchases, so a double-click
                // on its account column sends eViewAccount 303 directly.
                Raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(2, Row(grid, 1, "Ministry of Finance")));
                // Municipal Tax Office has no account (its column 2 is empty, as asserted at the
                // end), so this double-click adds nothing to the list.
                Raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(2, Row(grid, 1, "Municipal Tax Office")));
                // Receiver General has two accounts, so this double-click sends no command itself
                // and instead leaves two entries in the grid's context menu; clicking the second
                // entry sends eViewAccount 302.
                Raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(2, receiver));
                Assert.Equal(2, grid.ContextMenuStrip.Items.Count);
                grid.ContextMenuStrip.Items[1].PerformClick();
                grid.ContextMenuStrip.Close();
                // The help link and the adjust button both send eHelpCommand with their own
                // argument, and they are the last two entries in the list.
                Control widget = dashboard.Find<TaxAccountsAndPaymentsWidget>("m_TaxAccountsWidget");
                ClickLink(In<LinkLabel>(widget, "helpLink01"));
                In<Button>(widget, "adjustTaxOwingButton").PerformClick();

                // The list is compared in order, so the order of the clicks above matters; every
                // command starts with the widget id 1000.
                Assert.Equal(new[]
                {
                    "1000 ePayAgency 201", "1000 eViewSummaryReport 201", "1000 eViewDetailReport 201",
                    "1000 eViewExceptionsReport 201", "1000 eEditAgency 201", "1000 eViewAccount 303",
                    "1000 eViewAccount 302", "1000 eHelpCommand qbw:help?topic=sales_tax_overview",
                    "1000 eHelpCommand qbw:adjust_sales_tax",
                }, dashboard.Commands);
                // An agency without accounts shows an empty string, which matches
                // GetAccountListAsString in ModelTests.
                Assert.Equal(string.Empty, Cell(grid, "Municipal Tax Office", 2));
            }
        }

        [Fact]
        public void AccountsWidget_BalanceAsOfSwitchesAmountsAndNegativeShowsRed()
        {
            using (Dashboard dashboard = new Dashboard())
            {
                Grid grid = dashboard.Find<Grid>("m_TaxAgenciesTable");
                // By default column 3 shows the current balance and column 4 shows today's date.
                // The expected text goes through Util.Double2CurrencyString and the short date
                // format, so it follows the machine's culture.
                Assert.Equal(Util.Double2CurrencyString(-320.75, false), Cell(grid, "Ministry of Finance", 3));
                Assert.Equal(DateTime.Today.ToString("d"), Cell(grid, "Ministry of Finance", 4));

                // The last-period radio button replaces both columns with the last period's
                // balance and its period end date.
                dashboard.Find<RadioButton>("m_BalanceAsOfLastPeriod").PerformClick();
                Assert.Equal(Util.Double2CurrencyString(-150, false), Cell(grid, "Ministry of Finance", 3));
                Assert.Equal(new DateTime(2026, 11, 30).ToString("d"), Cell(grid, "Ministry of Finance", 4));

                // Format runs the grid's cell formatting for the amount cell by hand. The negative
                // Ministry amount comes out red, and the positive Receiver General amount does
                // not.
                Assert.Equal(Color.Red, Format(grid, "Ministry of Finance").ForeColor);
                Assert.NotEqual(Color.Red, Format(grid, "Receiver General").ForeColor);
            }
        }

        /// <summary>
        /// Sorts the amount column of the accounts grid and checks where an agency with no balance
        /// ends up.
        /// </summary>
        [Fact]
        public void AccountsWidget_AmountDueSortsByAmountWithAnUnknownOneAsZero()
        {
            using (Dashboard dashboard = new Dashboard())
            {
                Grid grid = dashboard.Find<Grid>("m_TaxAgenciesTable");
                // Row index -1 marks the header of column 3. The same args are raised twice, and
                // the second click flips the sort to descending.
                DataGridViewCellMouseEventArgs click = new DataGridViewCellMouseEventArgs(3, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Raise(grid, "OnColumnHeaderMouseClick", click);
                // Ascending order puts Ministry (negative) first, then Municipal Tax Office, whose
                // balance is NaN in the model and sorts as zero, then Receiver General (positive).
                Assert.Equal(new[] { "Ministry of Finance", "Municipal Tax Office", "Receiver General" },
                    grid.Rows.Cast<DataGridViewRow>().Select(row => (string)row.Cells[1].Value));
                Raise(grid, "OnColumnHeaderMouseClick", click);
                Assert.Equal("Receiver General", grid.Rows[0].Cells[1].Value);
            }
        }

        [Fact]
        public void AccountsWidget_NoVisibleAgenciesShowsTheMessage()
        {
            // The regex matches every Agency element with Id 201, 202 or 203, and $0 puts the
            // match back followed by IsHidden="true". This hides all three visible agencies, so
            // the grid is empty.
            using (Dashboard dashboard = new Dashboard(Regex.Replace(Dashboard.SampleData, "<Agency Id=\"20[123]\"", "$0 IsHidden=\"true\"")))
            {
                Grid grid = dashboard.Find<Grid>("m_TaxAgenciesTable");
                Assert.Equal(0, grid.RowCount);
                // Message returns the single visible Label inside the grid; here it must carry the
                // no-agencies resource text.
                Assert.Equal(Resources.ERR_MSG_NO_TAX_AGENCIES, Message(grid));
            }
        }

        #endregion

        #region Tax setup widget

        [Fact]
        public void SetupWidget_FirstSelectionFollowsTheCodePriority()
        {
            // Codes Z and E are renamed to the priority 3 and priority 2 resource texts.
            // SecurityElement.Escape keeps any quote, ampersand or angle bracket in those texts
            // valid inside the XML attribute.
            string data = Dashboard.SampleData
                .Replace("Name=\"Z\"", "Name=\"" + SecurityElement.Escape(Resources.SALES_TAX_CODE_PRIORITY_3) + "\"")
                .Replace("Name=\"E\"", "Name=\"" + SecurityElement.Escape(Resources.SALES_TAX_CODE_PRIORITY_2) + "\"");
            using (Dashboard dashboard = new Dashboard(data))
            {
                Grid codes = dashboard.Find<Grid>("m_SalesTaxCodesTable");
                // The code named with the priority 2 text becomes the first selection, ahead of
                // the priority 3 name and of G, which is chosen when no priority names are
                // present.
                Assert.Equal(Resources.SALES_TAX_CODE_PRIORITY_2, codes.CurrentRow.Cells[0].Value);
            }
        }

        [Fact]
        public void SetupWidget_CodeFillsItemTablesAndItemHighlightsItsReturnLines()
        {
            using (Dashboard dashboard = new Dashboard())
            {
                Grid codes = dashboard.Find<Grid>("m_SalesTaxCodesTable");
                Grid purchases = dashboard.Find<Grid>("m_PurchaseTaxItemsTable");
                Grid lines = dashboard.Find<Grid>("m_TaxReturnTable");
                // With the unchanged sample data, the first selected code is G.
                Assert.Equal("G", codes.CurrentRow.Cells[0].Value);

                // Making a cell of the GP row current selects that code, which refills both item
                // tables with the members of its sales and purchase groups.
                codes.CurrentCell = codes.Rows[Row(codes, 0, "GP")].Cells[0];
                // Names sorts the values, so these checks ignore row order in the item tables.
                Assert.Equal(new[] { "GST", "PST" }, Names(dashboard.Find<Grid>("m_SalesTaxItemsTable"), 0));
                Assert.Equal(new[] { "GST (Purchases)", "PST (Purchases)" }, Names(purchases, 0));
                // The return lines of GP's items are highlighted; Highlighted keeps the return
                // table's own row order, not sorted order.
                Assert.Equal(new[] { "103", "101" }, Highlighted(lines));

                // Selecting a purchase item retitles the return table with that item's agency and
                // return, narrows the highlight to that item's lines, and clears any selection in
                // the sales items table.
                purchases.Rows[Row(purchases, 0, "GST (Purchases)")].Selected = true;
                Assert.Equal("Receiver General - GST/HST Return", dashboard.Find<Label>("m_TaxReturnTitleLabel").Text);
                Assert.Equal(new[] { "106", "106A" }, Highlighted(lines));
                Assert.Empty(dashboard.Find<Grid>("m_SalesTaxItemsTable").SelectedRows);
            }
        }

        [Fact]
        public void SetupWidget_ItemWhoseLineIsNotOnItsReturnHighlightsNoLine()
        {
            using (Dashboard dashboard = new Dashboard(Dashboard.SampleData.Replace("ReturnLine=\"12\"", "ReturnLine=\"99\"")))
            {
                Grid codes = dashboard.Find<Grid>("m_SalesTaxCodesTable");
                Grid purchases = dashboard.Find<Grid>("m_PurchaseTaxItemsTable");
                codes.CurrentCell = codes.Rows[Row(codes, 0, "GP")].Cells[0];
                purchases.Rows[Row(purchases, 0, "PST (Purchases)")].Selected = true;

                // The title still names the item's agency and return, but no row of the return
                // table is highlighted.
                Assert.Equal("Ministry of Finance - PST Return", dashboard.Find<Label>("m_TaxReturnTitleLabel").Text);
                Assert.Empty(Highlighted(dashboard.Find<Grid>("m_TaxReturnTable")));
            }
        }

        /// <summary>
        /// E has no visible items in the sample data, and OLD's only item stays hidden. For either
        /// code, each item table shows its own message label and the return title falls back to the
        /// no-agency text.
        /// </summary>
        [Theory]
        [InlineData("E")]
        [InlineData("OLD")]
        public void SetupWidget_CodeWithoutVisibleItemsShowsTheMessages(string code)
        {
            // OLD is made visible; its only item stays hidden.
            using (Dashboard dashboard = new Dashboard(Dashboard.SampleData.Replace("SalesItem=\"406\" IsHidden=\"true\"", "SalesItem=\"406\"")))
            {
                Grid codes = dashboard.Find<Grid>("m_SalesTaxCodesTable");
                codes.CurrentCell = codes.Rows[Row(codes, 0, code)].Cells[0];
                Assert.Equal(Resources.ERR_MSG_NO_SALES_TAX_ITEMS, Message(dashboard.Find<Grid>("m_SalesTaxItemsTable")));
                Assert.Equal(Resources.ERR_MSG_NO_PURCHASE_TAX_ITEMS, Message(dashboard.Find<Grid>("m_PurchaseTaxItemsTable")));
                Assert.Equal(Resources.TAX_RETURN_TABLE_TITLE_NO_AGENCY_OR_RETURN, dashboard.Find<Label>("m_TaxReturnTitleLabel").Text);
            }
        }

        [Fact]
        public void SetupWidget_DoubleClicksButtonsAndLinksSendTheirCommands()
        {
            using (Dashboard dashboard = new Dashboard())
            {
                // Each double-click is on row 0 and sends the editor command with the id of the
                // code or item in that row: 501, 401 and 402.
                Raise(dashboard.Find<Grid>("m_SalesTaxCodesTable"), "OnCellDoubleClick", new DataGridViewCellEventArgs(0, 0));
                Raise(dashboard.Find<Grid>("m_SalesTaxItemsTable"), "OnCellDoubleClick", new DataGridViewCellEventArgs(0, 0));
                Raise(dashboard.Find<Grid>("m_PurchaseTaxItemsTable"), "OnCellDoubleClick", new DataGridViewCellEventArgs(0, 0));
                Control widget = dashboard.Find<TaxSetupWidget>("m_TaxSetupWidget");
                // The two buttons and the help link all send eLaunchOnlineExperience with their
                // own argument, prefixed by the setup widget's id 2000.
                In<Button>(widget, "changeTaxSetupButton").PerformClick();
                In<Button>(widget, "taxCodeMappingButton").PerformClick();
                ClickLink(In<LinkLabel>(widget, "helpLink02"));

                Assert.Equal(new[]
                {
                    "2000 eLaunchSalesTaxCodeEditor 501", "2000 eLaunchTaxItemEditor 401", "2000 eLaunchTaxItemEditor 402",
                    "2000 eLaunchOnlineExperience qbw:sales_tax_code_wizard",
                    "2000 eLaunchOnlineExperience qbw:sales_tax_code_mapping?modal=false",
                    "2000 eLaunchOnlineExperience qbw:help?topic=sales_tax_items",
                }, dashboard.Commands);
            }
        }

        #endregion

        #region Preferences

        /// <summary>
        /// Widget ids 1000 and 2000 are the accounts and setup widgets, matching the command
        /// prefixes. Each case names one table and the column whose header gets clicked.
        /// </summary>
        [Theory]
        [InlineData(1000, "m_TaxAgenciesTable", 1)]
        [InlineData(2000, "m_SalesTaxCodesTable", 1)]
        [InlineData(2000, "m_PurchaseTaxItemsTable", 0)]
        public void ColumnHeaderClick_SavesTheSortAndTheNextLaunchRestoresIt(int widgetId, string table, int column)
        {
            string preferences;
            using (Dashboard dashboard = new Dashboard())
            {
                // One left click on a header sorts that column ascending, which is stored as
                // SortOrder 0.
                Raise(dashboard.Find<Grid>(table), "OnColumnHeaderMouseClick",
                    new DataGridViewCellMouseEventArgs(column, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                // Preferences are read before the using block disposes the dashboard.
                preferences = dashboard.Preferences[widgetId];
            }
            // The saved preferences for the widget hold a Table element with this table's name,
            // sort column and order 0.
            Assert.Contains("<Name>" + table + "</Name><SortColumn>" + column + "</SortColumn><SortOrder>0</SortOrder>", preferences);

            // The saved string is passed to a fresh Dashboard as the preferences of the widget
            // that owns the table, so the restore goes through the normal launch path.
            using (Dashboard dashboard = (1000 == widgetId) ? new Dashboard(accountsPreferences: preferences) : new Dashboard(setupPreferences: preferences))
            {
                Grid grid = dashboard.Find<Grid>(table);
                Assert.Equal(column, grid.SortedColumn.Index);
                Assert.Equal(SortOrder.Ascending, grid.SortOrder);
            }
        }

        [Theory]
        [InlineData(1000, "m_Other</Name><SortColumn>1", "unable to apply preferences for Table [m_Other]")]
        [InlineData(1000, "m_TaxAgenciesTable</Name><SortColumn>first", "[WARNING]")]
        [InlineData(2000, "m_SalesTaxCodesTable</Name><SortColumn>7", "")]
        [InlineData(2000, "m_Other</Name><SortColumn>1", "unable to apply preferences for Table [m_Other]")]
        public void BadPreferences_AreReportedAndLeaveTablesUnsorted(int widgetId, string table, string report)
        {
            // Each table argument closes Name itself and may add a SortColumn value. The cases
            // are: an unknown table, a non-numeric column on the accounts table, a column index 7
            // on the codes table, and an unknown table on the setup side.
            string preferences = "<Preferences><Table><Name>" + table + "</SortColumn><SortOrder>0</SortOrder></Table></Preferences>";
            Dashboard dashboard = null;
            // The dashboard is assigned inside the lambda so that only the construction runs while
            // standard error is captured, and the using below can still dispose it.
            string errors = StandardError(() => dashboard = (1000 == widgetId)
                ? new Dashboard(accountsPreferences: preferences) : new Dashboard(setupPreferences: preferences));
            using (dashboard)
            {
                // Contains with an empty string always passes, so the column 7 case only checks
                // that the table is left unsorted.
                Assert.Contains(report, errors);
                Assert.Null(dashboard.Find<Grid>((1000 == widgetId) ? "m_TaxAgenciesTable" : "m_SalesTaxCodesTable").SortedColumn);
            }
        }

        #endregion

        #region Notifications

        [Fact]
        public void Refresh_OfAllWidgetsReloadsTheDataAndOfOneRebuildsItFromTheLoadedData()
        {
            using (Dashboard dashboard = new Dashboard())
            {
                Grid grid = dashboard.Find<Grid>("m_TaxAgenciesTable");
                // Loads new native data in which Receiver General's balance is 99 instead of
                // 1250.40.
                NativeHost.SetSalesTaxData(Dashboard.SampleData.Replace("CurrentBalance=\"1250.40\"", "CurrentBalance=\"99\""));
                // A refresh for widget 1000 alone rebuilds the widget from the data already
                // loaded, so the old balance is still shown; a return of 0 means the batch was
                // handled.
                Assert.Equal(0, Notify("<msg id=\"5001\" widgetid=\"1000\"/>"));
                Assert.Equal(Util.Double2CurrencyString(1250.40, false), Cell(grid, "Receiver General", 3));

                // widgetid -1 addresses all widgets and reloads the data, so the new balance of 99
                // appears.
                Assert.Equal(0, Notify("<msg id=\"5001\" widgetid=\"-1\"/>"));
                Assert.Equal(Util.Double2CurrencyString(99, false), Cell(grid, "Receiver General", 3));
            }
        }

        [Fact]
        public void Resize_LaysOutBothWidgetsAndTurnsScrollingOnBelowTheMinimum()
        {
            using (Dashboard dashboard = new Dashboard())
            {
                ScrollableControl form = (ScrollableControl)dashboard.Control;
                // Message 5002 carries the new size. At 1200 by 800 the form takes exactly that
                // size and needs no scrolling.
                Assert.Equal(0, Notify(ResizeTo(1200, 800)));
                Assert.Equal(new Size(1200, 800), form.Size);
                Assert.False(form.AutoScroll);
                // The accounts widget lies entirely above the setup widget.
                Assert.True(dashboard.Find<TaxAccountsAndPaymentsWidget>("m_TaxAccountsWidget").Bottom < dashboard.Find<TaxSetupWidget>("m_TaxSetupWidget").Top);
                Grid codes = dashboard.Find<Grid>("m_SalesTaxCodesTable");
                Grid items = dashboard.Find<Grid>("m_SalesTaxItemsTable");
                Assert.Equal(codes.Right + 30, items.Left);
                Assert.Equal(items.Right + 6, dashboard.Find<Grid>("m_TaxReturnTable").Left);
                // The purchase items table is bottom-aligned with the codes table.
                Assert.Equal(codes.Bottom, dashboard.Find<Grid>("m_PurchaseTaxItemsTable").Bottom);
                Assert.Equal(codes.Right + 15, dashboard.Find<Line>("m_VerticalTaxItemsConnectorLine").Left);

                // 600 by 400 falls below the minimum size, so the form switches AutoScroll on.
                Assert.Equal(0, Notify(ResizeTo(600, 400)));
                Assert.True(form.AutoScroll);
            }
        }

        [Fact]
        public void HandleNotification_ReportsAnUnknownIdAndProcessesTheRest()
        {
            using (Dashboard dashboard = new Dashboard())
            {
                // The unknown id 4242 and a resize are sent in one batch. The unknown message is
                // written to standard error, but the call still returns 0 and the resize after it
                // is applied.
                string errors = StandardError(() => Assert.Equal(0, Notify("<msg id=\"4242\" widgetid=\"-1\"/>" + ResizeTo(900, 600))));
                Assert.Contains("Message of type [4242] not recognised", errors);
                Assert.Equal(new Size(900, 600), dashboard.Control.Size);
            }
        }

        [Fact]
        public void HandleNotification_MalformedMessageGivesMinusOne()
        {
            using (new Dashboard())
            {
                // The msg element is never closed, so the XML is malformed and HandleNotification
                // returns -1.
                Assert.Equal(-1, TaxCenterAgent.GetInstance().HandleNotification("<dashboard><msg id=\"5001\"></dashboard>"));
            }
        }

        #endregion

        /// <summary>
        /// Wraps one or more msg elements in a single dashboard root, so several messages go to the
        /// agent as one batch; returns the agent's result code.
        /// </summary>
        private static int Notify(string messages)
        {
            return TaxCenterAgent.GetInstance().HandleNotification("<dashboard>" + messages + "</dashboard>");
        }

        /// <summary>
        /// Builds a 5002 message addressed to all widgets (-1), with the width and height as
        /// attributes of args/size.
        /// </summary>
        private static string ResizeTo(int width, int height)
        {
            return "<msg id=\"5002\" widgetid=\"-1\"><args><size width=\"" + width + "\" height=\"" + height + "\"/></args></msg>";
        }

        /// <summary>
        /// Raises a control's event through its own protected On... method, as its input does.
        /// </summary>
        private static void Raise(Control control, string method, EventArgs e)
        {
            // GetMethod picks the overload by the runtime type of e, so e must be exactly the type
            // the On method declares; otherwise it returns null and Invoke throws
            // NullReferenceException.
            control.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic,
                null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        private static void ClickLink(LinkLabel link)
        {
            // Clicks the label's first link, which is the only one these tests use.
            Raise(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
        }

        private static T In<T>(Control scope, string name) where T : Control
        {
            // Controls.Find with true searches all descendants of scope; Assert.Single fails on
            // zero or several matches, and IsAssignableFrom checks the type and returns the cast
            // control.
            return Assert.IsAssignableFrom<T>(Assert.Single(scope.Controls.Find(name, true)));
        }

        private static int Row(Grid grid, int column, string value)
        {
            // Uses value.Equals, so a cell whose value is not an equal string never matches;
            // Single throws unless exactly one row matches.
            return grid.Rows.Cast<DataGridViewRow>().Single(row => value.Equals(row.Cells[column].Value)).Index;
        }

        private static string Cell(Grid grid, string agency, int column)
        {
            // Finds the agency by its name in column 1 and returns the chosen cell as a string.
            return (string)grid.Rows[Row(grid, 1, agency)].Cells[column].Value;
        }

        private static string[] Names(Grid grid, int column)
        {
            // Sorts the names so that callers can compare sets without depending on row order.
            return grid.Rows.Cast<DataGridViewRow>().Select(row => (string)row.Cells[column].Value).OrderBy(name => name).ToArray();
        }

        private static string[] Highlighted(Grid lines)
        {
            // A return line counts as highlighted when its column 1 cell's back colour is
            // SystemColors.Highlight; the value returned is that cell's line number text.
            return lines.Rows.Cast<DataGridViewRow>().Where(row => SystemColors.Highlight == row.Cells[1].Style.BackColor)
                .Select(row => (string)row.Cells[1].Value).ToArray();
        }

        private static string Message(Grid grid)
        {
            // Fails unless exactly one label inside the grid is visible.
            return grid.Controls.OfType<Label>().Single(label => label.Visible).Text;
        }

        private static DataGridViewCellStyle Format(Grid grid, string agency)
        {
            // Builds formatting args for the amount cell (column 3) of the agency's row with a
            // fresh style, lets the grid's handler fill the style in, and returns it to show the
            // colours the grid would apply.
            int row = Row(grid, 1, agency);
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            Raise(grid, "OnCellFormatting", new DataGridViewCellFormattingEventArgs(3, row, grid.Rows[row].Cells[3].Value, typeof(string), style));
            return style;
        }

        /// <summary>
        /// Swaps Console.Error for a StringWriter while the action runs and puts the original back
        /// in finally, even if the action throws; then returns everything written in between.
        /// </summary>
        private static string StandardError(Action action)
        {
            TextWriter original = Console.Error;
            StringWriter captured = new StringWriter();
            Console.SetError(captured);
            try
            {
                action();
            }
            finally
            {
                Console.SetError(original);
            }
            return captured.ToString();
        }
    }
}
