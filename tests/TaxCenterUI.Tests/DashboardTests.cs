using System;
using Xunit;
using Grid = Intuit.FenriVex.UI.CustomControls.DataGridView;

namespace TaxCenterUI.Tests
{
    public class DashboardTests
    {
        [Fact]
        public void LaunchUI_ShowsOneRowPerVisibleAgencyAndCode()
        {
            using (Dashboard dashboard = new Dashboard())
            {
                Assert.NotEqual(IntPtr.Zero, dashboard.Handle);
                Assert.Equal(3, dashboard.Find<Grid>("m_TaxAgenciesTable").RowCount);
                Assert.Equal(4, dashboard.Find<Grid>("m_SalesTaxCodesTable").RowCount);
            }
        }
    }
}
