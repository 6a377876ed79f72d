/*
 * Implements IApplicationProxy in memory for the wizard tests. GetData hands out the public Data,
 * Permissions and ApplicationMethod strings by request id, and Validate refuses names in
 * RefusedNames. Outgoing calls are appended to public lists or a counter, which tests set up
 * beforehand and read afterwards.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Intuit.FenriVex.UI.InterOpUtils;

namespace TaxCenterUI.Tests
{
    /// <summary>
    /// The host's side of the wizard for tests: it serves the sample data and full permissions,
    /// refuses the names it is told to, answers messages with Answer, and records every call.
    /// </summary>
    internal sealed class TestApplication : IApplicationProxy
    {
        public string Data = Dashboard.SampleData;
        public string Permissions = "<permissions><provincial_taxes access=\"true\"/><change_tax_rate access=\"true\"/>" +
            "<new_sales_tax_code access=\"true\"/><new_agency_and_sales_tax_code access=\"true\"/></permissions>";
        public string ApplicationMethod = "<application_method accrual=\"true\"/>";
        public readonly HashSet<string> RefusedNames = new HashSet<string>();
        public DialogResult Answer = DialogResult.OK;

        public readonly List<string> Messages = new List<string>();
        public readonly List<string> Sent = new List<string>();
        public readonly List<string> Commands = new List<string>();
        public readonly List<string> HelpShown = new List<string>();
        public int CloseCount;

        public bool GetData(int requestId, out string data)
        {
            // Request 1 gets the sample data, 10 the permissions and 20 the application method;
            // any other id leaves data null and returns false.
            data = (1 == requestId) ? Data : (10 == requestId) ? Permissions : (20 == requestId) ? ApplicationMethod : null;
            return null != data;
        }

        public bool SetData(int requestId, string data, out string response)
        {
            // Every payload is recorded whatever its requestId, and the call always reports
            // success with an empty Response.
            Sent.Add(data);
            response = "<Response/>";
            return true;
        }

        public bool Validate(TCValObjs objectType, string data, out string response)
        {
            System.Xml.XmlDocument request = new System.Xml.XmlDocument();
            request.LoadXml(data);
            // Only the Name attribute of the request's root element is checked against
            // RefusedNames.
            bool refused = RefusedNames.Contains(request.DocumentElement.GetAttribute("Name"));
            // A refused name returns false with an error response; an accepted one returns true
            // with a null response.
            response = refused ? "<Response><Error Number=\"1\" Description=\"Name in use\"/></Response>" : null;
            return !refused;
        }

        public DialogResult DisplayMsg(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Messages.Add(message);
            // Every message box gets the same answer, OK unless a test changes Answer.
            return Answer;
        }

        public bool ExecuteCommandDelayed(string command)
        {
            Commands.Add(command);
            return true;
        }

        public void ShowHelp(string helpAccessPointId)
        {
            HelpShown.Add(helpAccessPointId);
        }

        public void CloseForm()
        {
            CloseCount++;
        }
    }
}
