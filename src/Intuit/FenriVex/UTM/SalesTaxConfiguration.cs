/*
 * Reads the company's sales tax setup from an XML document and keeps it as three name-keyed
 * dictionaries plus the default return. LoadFromXML reads the sections in dependency order:
 * accounts and returns, then agencies, then tax items, then groups, then codes. Each section
 * refers to earlier ones by id through local id-keyed dictionaries. Small static helpers convert
 * attribute text and supply defaults for optional attributes. A missing required attribute, an
 * unknown id, a duplicate id or name, or a malformed value throws partway through, leaving
 * whatever was added before the failure.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Intuit.FenriVex.UTM
{
    /// <summary>
    /// The company's sales tax setup: agencies, tax items and groups, and tax codes, each keyed by
    /// name. LoadFromXML reads it from the host's sales tax data.
    /// </summary>
    class SalesTaxConfiguration
    {
        #region Attributes

        /// <summary>
        /// Keyed by agency Name, so two agencies with the same name make the load throw.
        /// </summary>
        private Dictionary<string, SalesTaxAgency> m_TaxAgencies = new Dictionary<string, SalesTaxAgency>();
        private Dictionary<string, SalesTaxCode> m_SalesTaxCodes = new Dictionary<string, SalesTaxCode>();
        /// <summary>
        /// Plain items and groups share this one dictionary keyed by Name, so an item and a group
        /// cannot have the same name.
        /// </summary>
        private Dictionary<string, TaxItem> m_TaxItems = new Dictionary<string, TaxItem>();
        /// <summary>
        /// Stays null when no return in the document has DEFAULT_RETURN_ID.
        /// </summary>
        private SalesTaxReturn m_DefaultTaxReturn = null;

        #endregion Attributes

        public SalesTaxConfiguration()
        {
        }

        #region Properties

        public Dictionary<string, SalesTaxAgency> TaxAgencies
        {
            get { return m_TaxAgencies; }
        }

        public Dictionary<string, SalesTaxCode> SalesTaxCodes
        {
            get { return m_SalesTaxCodes; }
        }

        /// <summary>
        /// Tax items and tax groups.
        /// </summary>
        public Dictionary<string, TaxItem> TaxItems
        {
            get { return m_TaxItems; }
        }

        /// <summary>
        /// The return a new agency gets: the one with id SalesTaxReturn.DEFAULT_RETURN_ID.
        /// </summary>
        public SalesTaxReturn DefaultTaxReturn
        {
            get { return m_DefaultTaxReturn; }
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Replaces the configuration with the one in the document. References between its parts
        /// are by id and become references to the same objects; an unknown id or a malformed value
        /// throws.
        /// </summary>
        public void LoadFromXML(XmlDocument document)
        {
            // Clearing first makes a second load replace the data rather than merge with it.
            // Because it runs before the root check, a document with the wrong root leaves the
            // configuration empty.
            m_TaxAgencies.Clear();
            m_SalesTaxCodes.Clear();
            m_TaxItems.Clear();
            m_DefaultTaxReturn = null;

            XmlElement root = document.DocumentElement;
            if (null == root || "SalesTaxConfiguration" != root.Name)
            {
                throw new XmlException("The sales tax data must have the root element SalesTaxConfiguration.");
            }

            // Accounts are kept only in this local id-keyed dictionary. They are used just to
            // resolve each agency's SalesAccount and PurchaseAccount.
            Dictionary<int, Account> accounts = new Dictionary<int, Account>();
            foreach (XmlElement element in root.SelectNodes("Accounts/Account"))
            {
                Account account = new Account();
                account.ExportableID = Integer(element, "Id");
                account.Name = element.GetAttribute("Name");
                account.Number = element.GetAttribute("Number");
                // Enum.Parse needs the exact member name (case-sensitive) or a numeric string;
                // anything else, including a missing attribute, throws.
                account.AccountType = (Account.AccountTypes)Enum.Parse(typeof(Account.AccountTypes), element.GetAttribute("Type"));
                accounts.Add(account.ExportableID, account);
            }

            Dictionary<int, SalesTaxReturn> returns = new Dictionary<int, SalesTaxReturn>();
            foreach (XmlElement element in root.SelectNodes("Returns/Return"))
            {
                SalesTaxReturn taxReturn = LoadReturn(element);
                returns.Add(taxReturn.Id, taxReturn);
            }
            // TryGetValue leaves m_DefaultTaxReturn null when that id is absent.
            returns.TryGetValue(SalesTaxReturn.DEFAULT_RETURN_ID, out m_DefaultTaxReturn);

            Dictionary<int, SalesTaxAgency> agencies = new Dictionary<int, SalesTaxAgency>();
            foreach (XmlElement element in root.SelectNodes("Agencies/Agency"))
            {
                SalesTaxAgency agency = new SalesTaxAgency();
                agency.ExportableID = Integer(element, "Id");
                agency.Name = element.GetAttribute("Name");
                // Return is required: a missing attribute reads as an empty string and fails to
                // convert, and an id not in returns throws KeyNotFoundException.
                agency.Return = returns[Integer(element, "Return")];
                // Accounts are optional: an absent attribute gives null, but a present id with no
                // loaded account throws.
                agency.SalesAccount = element.HasAttribute("SalesAccount") ? accounts[Integer(element, "SalesAccount")] : null;
                agency.PurchaseAccount = element.HasAttribute("PurchaseAccount") ? accounts[Integer(element, "PurchaseAccount")] : null;
                // Absent balances become NaN through Number rather than zero.
                agency.CurrentBalance = Number(element, "CurrentBalance");
                agency.LastReportingPeriodBalance = Number(element, "LastPeriodBalance");
                if (element.HasAttribute("LastPeriodEndDate"))
                {
                    // The date must match the pattern exactly, with a four-digit year and
                    // two-digit month and day, or ParseExact throws.
                    agency.LastReportingPeriodEndDate = DateTime.ParseExact(element.GetAttribute("LastPeriodEndDate"),
                        "yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
                agency.TaxLabel = element.GetAttribute("TaxLabel");
                agency.TaxAgencyNumber = element.GetAttribute("TaxAgencyNumber");
                agency.PrintOnChequeAs = element.GetAttribute("PrintOnChequeAs");
                agency.IsTaxOnTax = Flag(element, "IsTaxOnTax", false);
                agency.IsHidden = Flag(element, "IsHidden", false);
                // Accrual defaults to true when the attribute is absent, unlike the other two
                // agency flags.
                agency.IsTaxAppMethodAccrual = Flag(element, "IsTaxAppMethodAccrual", true);
                // When absent, the reporting period and its ending month keep whatever the agency
                // object starts with.
                if (element.HasAttribute("ReportingPeriod"))
                {
                    agency.ReportingPeriod = Period(element, "ReportingPeriod");
                }
                if (element.HasAttribute("ReportingPeriodEnding"))
                {
                    agency.ReportingPeriodEnding = Period(element, "ReportingPeriodEnding");
                }
                agencies.Add(agency.ExportableID, agency);
                m_TaxAgencies.Add(agency.Name, agency);
            }

            // Holds items and then groups by id, so codes loaded later can refer to either. An
            // item and a group with the same id make the second Add throw.
            Dictionary<int, TaxItem> items = new Dictionary<int, TaxItem>();
            foreach (XmlElement element in root.SelectNodes("TaxItems/TaxItem"))
            {
                TaxItem item = new TaxItem();
                LoadItem(element, item);
                item.Rate = Number(element, "Rate");
                // A missing IsPercent means the rate is a percentage.
                item.RateIsPercent = Flag(element, "IsPercent", true);
                item.Agency = agencies[Integer(element, "Agency")];
                item.ReturnLineID = (Int16)Integer(element, "ReturnLine");
                items.Add(item.ExportableID, item);
                m_TaxItems.Add(item.Name, item);
            }
            // Groups are read after all plain items so every Member id can be resolved. A group's
            // Rate, Agency and ReturnLine are not read.
            foreach (XmlElement element in root.SelectNodes("TaxItems/TaxGroup"))
            {
                TaxGroup group = new TaxGroup();
                LoadItem(element, group);
                foreach (XmlElement member in element.SelectNodes("Member"))
                {
                    // AddTaxItem skips a member whose name the group already holds. It adds
                    // nothing when the id names a group, since only plain items are accepted.
                    group.AddTaxItem(items[Integer(member, "Item")]);
                }
                items.Add(group.ExportableID, group);
                m_TaxItems.Add(group.Name, group);
            }

            foreach (XmlElement element in root.SelectNodes("SalesTaxCodes/SalesTaxCode"))
            {
                SalesTaxCode code = new SalesTaxCode();
                code.ExportableID = Integer(element, "Id");
                code.CodeName = element.GetAttribute("Name");
                code.Description = element.GetAttribute("Description");
                code.IsTaxable = Flag(element, "IsTaxable", false);
                code.IsHidden = Flag(element, "IsHidden", false);
                // Either side may be absent (null). A present id may name a plain item or a group.
                code.SalesTaxItem = element.HasAttribute("SalesItem") ? items[Integer(element, "SalesItem")] : null;
                code.PurchaseTaxItem = element.HasAttribute("PurchaseItem") ? items[Integer(element, "PurchaseItem")] : null;
                m_SalesTaxCodes.Add(code.CodeName, code);
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Plain lines are read before group lines because a group line's TaxLine and TaxableLine
        /// refer to line ids within the same return. An unknown line id throws.
        /// </summary>
        private static SalesTaxReturn LoadReturn(XmlElement element)
        {
            SalesTaxReturn taxReturn = new SalesTaxReturn();
            taxReturn.Id = (Int16)Integer(element, "Id");
            taxReturn.Description = element.GetAttribute("Description");
            if (element.HasAttribute("LinePrefix"))
            {
                // LinePrefix must be set before the lines are read, since each line copies it.
                taxReturn.LinePrefix = element.GetAttribute("LinePrefix");
            }
            foreach (XmlElement lineElement in element.SelectNodes("Line"))
            {
                SalesTaxReturnLine line = new SalesTaxReturnLine();
                line.Id = (Int16)Integer(lineElement, "Id");
                line.Line = lineElement.GetAttribute("Line");
                line.Description = lineElement.GetAttribute("Description");
                line.LinePrefix = taxReturn.LinePrefix;
                line.LineType = LineType(lineElement, "Type");
                // A line counts toward the total unless IncludedInTotal is given as false.
                line.IsIncludedInTotal = Flag(lineElement, "IncludedInTotal", true);
                taxReturn.TaxLines.Add(line.Id, line);
            }
            foreach (XmlElement groupElement in element.SelectNodes("GroupLine"))
            {
                SalesTaxReturnGroupLine groupLine = new SalesTaxReturnGroupLine();
                groupLine.Id = (Int16)Integer(groupElement, "Id");
                groupLine.Description = groupElement.GetAttribute("Description");
                // Both line references are optional; an absent attribute gives null.
                groupLine.TaxLine = groupElement.HasAttribute("TaxLine") ? taxReturn.TaxLines[(Int16)Integer(groupElement, "TaxLine")] : null;
                groupLine.TaxableLine = groupElement.HasAttribute("TaxableLine") ? taxReturn.TaxLines[(Int16)Integer(groupElement, "TaxableLine")] : null;
                if (groupElement.HasAttribute("TypeOverride"))
                {
                    groupLine.LineTypeOverride = LineType(groupElement, "TypeOverride");
                }
                taxReturn.GroupLines.Add(groupLine.Id, groupLine);
            }
            return taxReturn;
        }

        /// <summary>
        /// Reads the fields shared by plain items and groups. When Type is absent, TaxType keeps
        /// the value the object was created with.
        /// </summary>
        private static void LoadItem(XmlElement element, TaxItem item)
        {
            item.ExportableID = Integer(element, "Id");
            item.Name = element.GetAttribute("Name");
            item.Description = element.GetAttribute("Description");
            item.IsHidden = Flag(element, "IsHidden", false);
            if (element.HasAttribute("Type"))
            {
                item.TaxType = LineType(element, "Type");
            }
        }

        private static int Integer(XmlElement element, string name)
        {
            // XmlConvert parses the XML Schema form, independent of culture. A missing attribute
            // reads as an empty string and throws FormatException.
            return XmlConvert.ToInt32(element.GetAttribute(name));
        }

        /// <summary>
        /// NaN when the attribute is missing, as an amount never set is.
        /// </summary>
        private static double Number(XmlElement element, string name)
        {
            return element.HasAttribute(name) ? XmlConvert.ToDouble(element.GetAttribute(name)) : Double.NaN;
        }

        private static bool Flag(XmlElement element, string name, bool missing)
        {
            // XmlConvert.ToBoolean accepts "true", "false", "1" and "0". The third argument is the
            // value used when the attribute is absent.
            return element.HasAttribute(name) ? XmlConvert.ToBoolean(element.GetAttribute(name)) : missing;
        }

        private static SalesTaxReturnLine.SalesTaxLineType LineType(XmlElement element, string name)
        {
            // Parsed by exact, case-sensitive member name or numeric string. An empty or unknown
            // value throws ArgumentException.
            return (SalesTaxReturnLine.SalesTaxLineType)Enum.Parse(typeof(SalesTaxReturnLine.SalesTaxLineType), element.GetAttribute(name));
        }

        private static Periods.ReportingPeriodType Period(XmlElement element, string name)
        {
            // Same rule against Periods.ReportingPeriodType. For example, "RP_QUARTERLY" gives 1,
            // and "quarterly" throws.
            return (Periods.ReportingPeriodType)Enum.Parse(typeof(Periods.ReportingPeriodType), element.GetAttribute(name));
        }

        #endregion Private Methods
    }
}
