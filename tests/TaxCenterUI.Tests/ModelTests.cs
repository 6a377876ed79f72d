/*
 * Tests the sales tax model classes without any UI. Load parses XML into an XmlDocument and passes
 * it to SalesTaxConfiguration.LoadFromXML, and the tests then read the name-keyed dictionaries of
 * agencies, codes and items to check shared references, hidden flags and rejected documents. Other
 * tests build codes, items, groups, return group lines and accounts in memory. They check how
 * groups unwrap, convert and consolidate, how group lines classify their side and origin, and how
 * accounts name themselves and limit balances.
 */
using System;
using System.Linq;
using System.Xml;
using Intuit.FenriVex.UTM;
using Xunit;
using LineType = Intuit.FenriVex.UTM.SalesTaxReturnLine.SalesTaxLineType;

namespace TaxCenterUI.Tests
{
    public class ModelTests
    {
        private static SalesTaxConfiguration Load(string xml)
        {
            XmlDocument document = new XmlDocument();
            // LoadXml throws on XML that is not well formed, before the configuration is touched.
            document.LoadXml(xml);
            SalesTaxConfiguration configuration = new SalesTaxConfiguration();
            configuration.LoadFromXML(document);
            return configuration;
        }

        [Fact]
        public void LoadFromXML_ResolvesEveryReferenceToTheSameObjects()
        {
            SalesTaxConfiguration configuration = Load(Dashboard.SampleData);

            SalesTaxAgency receiver = configuration.TaxAgencies["Receiver General"];
            SalesTaxAgency ministry = configuration.TaxAgencies["Ministry of Finance"];
            TaxGroup salesGroup = Assert.IsType<TaxGroup>(configuration.SalesTaxCodes["GP"].SalesTaxItem);
            // A group's members are the same objects as the dictionary's items, not copies.
            Assert.Same(configuration.TaxItems["GST"], salesGroup.TaxItems[0]);
            Assert.Same(receiver, configuration.TaxItems["GST"].Agency);
            // Ministry of Finance uses one account object for both sides; Receiver General has two
            // different accounts.
            Assert.Same(ministry.SalesAccount, ministry.PurchaseAccount);
            Assert.NotSame(receiver.SalesAccount, receiver.PurchaseAccount);
            // An agency with no return of its own shares the configuration's default return
            // object.
            Assert.Same(configuration.DefaultTaxReturn, configuration.TaxAgencies["Municipal Tax Office"].Return);
            // An item's ReturnLineID is the key into its agency's GroupLines; GST's line is the
            // one described as Sales.
            Assert.Equal("Sales", receiver.Return.GroupLines[configuration.TaxItems["GST"].ReturnLineID].Description);
            Assert.Same(receiver.Return.TaxLines[101], receiver.Return.GroupLines[1].TaxLine);
            // An agency with no CurrentBalance loads as NaN, which the dashboard shows as an
            // unknown amount.
            Assert.True(double.IsNaN(configuration.TaxAgencies["Municipal Tax Office"].CurrentBalance));
            Assert.Equal(new DateTime(2026, 9, 30), receiver.LastReportingPeriodEndDate);
            Assert.False(receiver.Return.TaxLines[109].IsIncludedInTotal);
        }

        [Fact]
        public void LoadFromXML_ReadsHiddenFlags()
        {
            SalesTaxConfiguration configuration = Load(Dashboard.SampleData);

            // Exactly one agency, one code and two items are flagged hidden in the sample data.
            Assert.Equal(new[] { "Harbour Levy Board" }, configuration.TaxAgencies.Values.Where(a => a.IsHidden).Select(a => a.Name));
            Assert.Equal(new[] { "OLD" }, configuration.SalesTaxCodes.Values.Where(c => c.IsHidden).Select(c => c.CodeName));
            Assert.Equal(new[] { "GST Old Rate", "Harbour Levy" }, configuration.TaxItems.Values.Where(i => i.IsHidden).Select(i => i.Name));
        }

        [Theory]
        [InlineData("<Other/>")]
        [InlineData("<SalesTaxConfiguration><Agencies><Agency Id=\"1\" Name=\"A\" Return=\"9\"/></Agencies></SalesTaxConfiguration>")]
        [InlineData("<SalesTaxConfiguration><Returns><Return Id=\"0\"/></Returns><Agencies><Agency Id=\"1\" Name=\"A\" Return=\"0\"/></Agencies>" +
                    "<TaxItems><TaxItem Id=\"2\" Name=\"T\" Rate=\"five\" Agency=\"1\" ReturnLine=\"1\"/></TaxItems></SalesTaxConfiguration>")]
        public void LoadFromXML_RefusesAMalformedDocument(string xml)
        {
            // Each case fails differently: the wrong root element, an agency whose Return id 9 is
            // never declared, and a Rate that is not a number. Any exception type is accepted.
            Assert.ThrowsAny<Exception>(() => Load(xml));
        }

        [Fact]
        public void TaxItemLists_UnwrapGroupsAndLeaveOutNestedGroups()
        {
            TaxItem gst = new TaxItem { Name = "GST" };
            TaxGroup inner = new TaxGroup(new TaxItem { Name = "Inner" }) { Name = "InnerGroup" };
            TaxGroup outer = new TaxGroup(gst);
            // The outer group holds GST plus a nested group.
            outer.TaxItems.Add(inner);
            SalesTaxCode code = new SalesTaxCode { SalesTaxItem = outer, PurchaseTaxItem = gst };

            // SalesTaxItems lists only GST, so the nested group and its Inner item are left out,
            // not flattened. A plain item on the purchase side is listed as itself, and a code
            // with no items gives an empty list.
            Assert.Equal(new[] { "GST" }, code.SalesTaxItems.Keys);
            Assert.Same(gst, code.PurchaseTaxItems["GST"]);
            Assert.Empty(new SalesTaxCode().SalesTaxItems);
        }

        [Fact]
        public void ConvertThenConsolidate_GivesBackTheSingleItemsOrNone()
        {
            TaxItem sales = new TaxItem("GST", LineType.TaxOnSales, null);
            SalesTaxCode code = new SalesTaxCode { CodeName = "G", Description = "GST", SalesTaxItem = sales };

            // Wraps the sales item in a group named after the code and creates a purchase group
            // named code plus " (Purchases)", even though the code had no purchase item.
            code.ConvertTaxItemsToTaxGroups();

            Assert.True(code.SalesTaxItem.IsTaxGroup() && code.PurchaseTaxItem.IsTaxGroup());
            Assert.Equal("G", code.SalesTaxItem.Name);
            Assert.Equal("G (Purchases)", code.PurchaseTaxItem.Name);
            // Consolidating unwraps the single sales item back to the original object and leaves
            // the purchase side null, since it had no item.
            code.ConsolidateTaxItemsFromTaxGroups();
            Assert.Same(sales, code.SalesTaxItem);
            Assert.Null(code.PurchaseTaxItem);
        }

        [Fact]
        public void Consolidate_KeepsAGroupWhoseOnlyItemIsOfTheOtherSide()
        {
            TaxItem purchases = new TaxItem("GST", LineType.TaxOnPurchases, null);
            SalesTaxCode code = new SalesTaxCode { SalesTaxItem = new TaxGroup(purchases) };

            // The group's only member is a purchases item sitting on the sales side, so it is not
            // unwrapped and stays a group.
            code.ConsolidateTaxItemsFromTaxGroups();

            Assert.True(code.SalesTaxItem.IsTaxGroup());
        }

        [Fact]
        public void AddTaxCode_AddsTheCodesItemsOfOneSideOnce()
        {
            SalesTaxConfiguration configuration = Load(Dashboard.SampleData);
            TaxGroup group = new TaxGroup(configuration.TaxItems["GST"]);

            // GP's sales side is GST and PST; GST is already in the group, so only PST is
            // appended.
            group.AddTaxCode(configuration.SalesTaxCodes["GP"], LineType.TaxOnSales);

            Assert.Equal(new[] { "GST", "PST" }, group.TaxItems.Select(i => i.Name));
        }

        /// <summary>
        /// After the three line types, the columns give the expected IsValid, IsTaxOnSales,
        /// IsTaxOnPurchases, HasDomesticLinesOnly and HasEuropeanCommunityLine. The enum values are
        /// passed as object and cast back below.
        /// </summary>
        [Theory]
        [InlineData(LineType.TaxOnSales, LineType.Sales, LineType.None, true, true, false, true, false)]
        [InlineData(LineType.TaxOnSales, LineType.Purchases, LineType.None, false, true, true, true, false)]
        [InlineData(LineType.TaxOnSales, LineType.ECSales, LineType.None, true, true, false, false, true)]
        [InlineData(LineType.Subtotal, LineType.None, LineType.None, true, false, false, false, false)]
        [InlineData(LineType.TaxOnSales, LineType.Sales, LineType.TaxOnECPurchases, true, false, true, false, true)]
        public void GroupLine_SideAndOriginRules(object tax, object taxable, object typeOverride,
            bool valid, bool onSales, bool onPurchases, bool domesticOnly, bool european)
        {
            SalesTaxReturnGroupLine groupLine = new SalesTaxReturnGroupLine
            {
                Id = 1,
                TaxLine = new SalesTaxReturnLine { LineType = (LineType)tax },
                TaxableLine = new SalesTaxReturnLine { LineType = (LineType)taxable },
                LineTypeOverride = (LineType)typeOverride,
            };

            // Some traced rows: a TaxOnSales line with a Purchases taxable line counts on both
            // sides but is invalid. An ECSales taxable line makes the line European, not
            // domestic-only. An override of TaxOnECPurchases turns a sales pair into a European
            // purchases line.
            Assert.Equal(valid, groupLine.IsValid());
            Assert.Equal(onSales, groupLine.IsTaxOnSales());
            Assert.Equal(onPurchases, groupLine.IsTaxOnPurchases());
            Assert.Equal(domesticOnly, groupLine.HasDomesticLinesOnly());
            Assert.Equal(european, groupLine.HasEuropeanCommunityLine());
        }

        [Fact]
        public void GroupLine_WithoutIdOrLinesIsInvalid()
        {
            // A tax line without an Id is invalid, and so is an Id without a tax line.
            Assert.False(new SalesTaxReturnGroupLine { TaxLine = new SalesTaxReturnLine() }.IsValid());
            Assert.False(new SalesTaxReturnGroupLine { Id = 1 }.IsValid());
        }

        [Fact]
        public void Account_NamedConstructorAndBalanceLimits()
        {
            Account payable = new Account("GST", Account.AccountTypes.AR_OTHERCURLIABILITIES);
            Account invalid = new Account("GST", Account.AccountTypes.AR_NO_ACCOUNT);

            // The type-only constructor names this type Sales Tax Payable, ignoring the GST
            // argument, and starts the opening balance at 0.
            Assert.Equal("Sales Tax Payable", payable.Name);
            Assert.Equal(0.0, payable.OpeningBalance);
            // Setting a balance above MAX_OPENING_BALANCE_AMOUNT leaves it at 0.
            payable.OpeningBalance = Account.MAX_OPENING_BALANCE_AMOUNT + 1;
            Assert.Equal(0.0, payable.OpeningBalance);
            // The no-account type gets no name and an empty display string, and the parameterless
            // constructor starts at NaN.
            Assert.Null(invalid.Name);
            Assert.Equal(string.Empty, invalid.AccountTypeAsDisplayString);
            Assert.True(double.IsNaN(new Account().OpeningBalance));
        }

        [Fact]
        public void Agency_ListsEachAccountNameOnce()
        {
            SalesTaxConfiguration configuration = Load(Dashboard.SampleData);

            // Two different accounts are joined with a comma and a space, a shared account is
            // named once, and an agency without accounts gives an empty string.
            Assert.Equal("GST/HST Payable, GST/HST Recoverable", configuration.TaxAgencies["Receiver General"].GetAccountListAsString());
            Assert.Equal("PST Payable", configuration.TaxAgencies["Ministry of Finance"].GetAccountListAsString());
            Assert.Equal(string.Empty, configuration.TaxAgencies["Municipal Tax Office"].GetAccountListAsString());
        }
    }
}
