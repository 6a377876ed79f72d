// Stand-in for the accounting program that hosts the Tax Center: it serves the sales tax data
// through the TaxCenter.dll stand-in, shows the dashboard, sends it notifications, prints what the
// plug-in sends back, and opens the sales tax code wizard.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

using Intuit.FenriVex.TaxCenter.UI.SalesTaxCodeWizard;
using Intuit.FenriVex.UI.InterOpUtils;
using TaxCenterUI;

namespace TaxCenterHost
{
    /// <summary>
    /// The host's side of the native TaxCenter.dll stand-in.
    /// </summary>
    public static class NativeHost
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int CommandCallback(int widgetId, int commandId, string args);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int PreferencesCallback(int widgetId, string prefs);

        private static CommandCallback m_Command;
        private static PreferencesCallback m_Preferences;

        [DllImport("TaxCenter.dll", EntryPoint = "TaxCenterHost_SetSalesTaxData")]
        public static extern void SetSalesTaxData(string xml);

        [DllImport("TaxCenter.dll", EntryPoint = "TaxCenterHost_SetCallbacks")]
        private static extern void SetCallbacks(CommandCallback command, PreferencesCallback preferences);

        /// <summary>
        /// Commands and preferences that the plug-in sends reach these; the delegates are kept
        /// alive here for as long as the library may call them.
        /// </summary>
        public static void Connect(CommandCallback command, PreferencesCallback preferences)
        {
            m_Command = command;
            m_Preferences = preferences;
            SetCallbacks(m_Command, m_Preferences);
        }

        /// <summary>
        /// The name of a command id, from the plug-in's own command tables.
        /// </summary>
        public static string CommandName(int commandId)
        {
            Assembly plugIn = typeof(TaxCenterAgent).Assembly;
            foreach (string table in new[] { "TaxCenterUI.WidgetCommandId", "TaxCenterUI.TaxCenterController+ControllerCommands" })
            {
                foreach (FieldInfo field in plugIn.GetType(table).GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (commandId.Equals(field.GetRawConstantValue()))
                    {
                        return field.Name;
                    }
                }
            }
            return "unknown";
        }
    }

    internal class HostForm : Form
    {
        private const int AccountsWidgetId = 1000;
        private const int SetupWidgetId = 2000;
        private readonly string m_DataPath;
        private readonly string m_PreferencesPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "preferences.xml");
        private readonly Dictionary<int, string> m_Preferences = new Dictionary<int, string>();
        private readonly Timer m_ReloadTimer = new Timer();
        private FileSystemWatcher m_Watcher;

        public HostForm(string dataPath)
        {
            m_DataPath = Path.GetFullPath(dataPath);
            Text = "Sales Tax Center - " + Path.GetFileName(m_DataPath);
            ClientSize = new Size(1000, 640);
            LoadPreferences();
            NativeHost.SetSalesTaxData(File.ReadAllText(m_DataPath));
            NativeHost.Connect(OnCommand, OnPreferences);

            IntPtr handle = TaxCenterAgent.GetInstance().LaunchUI(BuildMetadata());
            Control dashboard = Control.FromHandle(handle);
            if (null == dashboard)
            {
                throw new InvalidOperationException("The Tax Center did not open.");
            }
            Controls.Add(dashboard);
            Resize += delegate { Notify(string.Format("<msg id=\"5002\" widgetid=\"-1\"><args><size width=\"{0}\" height=\"{1}\"/></args></msg>", ClientSize.Width, ClientSize.Height)); };

            m_ReloadTimer.Interval = 300;
            m_ReloadTimer.Tick += delegate { m_ReloadTimer.Stop(); ReloadData(); };
            m_Watcher = new FileSystemWatcher(Path.GetDirectoryName(m_DataPath), Path.GetFileName(m_DataPath));
            FileSystemEventHandler changed = delegate { BeginInvoke((MethodInvoker)delegate { m_ReloadTimer.Stop(); m_ReloadTimer.Start(); }); };
            m_Watcher.Changed += changed;
            m_Watcher.Created += changed;
            m_Watcher.Renamed += delegate(object sender, RenamedEventArgs e) { changed(sender, e); };
            m_Watcher.EnableRaisingEvents = true;
        }

        private string BuildMetadata()
        {
            XmlDocument metadata = new XmlDocument();
            XmlElement root = metadata.CreateElement("metadata");
            metadata.AppendChild(root);
            XmlElement formSize = metadata.CreateElement("form_size");
            formSize.SetAttribute("width", ClientSize.Width.ToString());
            formSize.SetAttribute("height", ClientSize.Height.ToString());
            root.AppendChild(formSize);
            XmlElement controlSize = metadata.CreateElement("control_size");
            controlSize.SetAttribute("min_width", "860");
            controlSize.SetAttribute("min_height", "540");
            root.AppendChild(controlSize);
            foreach (KeyValuePair<int, string> widget in new Dictionary<int, string> { { AccountsWidgetId, "LIST" }, { SetupWidgetId, "TAXSETUP" } })
            {
                XmlElement element = metadata.CreateElement("widget");
                element.SetAttribute("type", widget.Value);
                element.SetAttribute("id", widget.Key.ToString());
                string preferences;
                element.InnerText = m_Preferences.TryGetValue(widget.Key, out preferences) ? preferences : string.Empty;
                root.AppendChild(element);
            }
            return metadata.OuterXml;
        }

        private void ReloadData()
        {
            Console.WriteLine("Data file changed; sending REFRESH");
            NativeHost.SetSalesTaxData(File.ReadAllText(m_DataPath));
            Notify("<msg id=\"5001\" widgetid=\"-1\"/>");
        }

        private void Notify(string messages)
        {
            int result = TaxCenterAgent.GetInstance().HandleNotification("<dashboard>" + messages + "</dashboard>");
            if (0 != result)
            {
                Console.WriteLine("HandleNotification returned {0}", result);
            }
        }

        private int OnCommand(int widgetId, int commandId, string args)
        {
            Console.WriteLine("ExecuteCommand widget={0} command={1} ({2}) args={3}", widgetId, commandId, NativeHost.CommandName(commandId), args);
            if ("qbw:sales_tax_code_wizard" == args)
            {
                BeginInvoke((MethodInvoker)OpenWizard);
            }
            return 1;
        }

        private int OnPreferences(int widgetId, string prefs)
        {
            Console.WriteLine("SetPreferences widget={0} prefs={1}", widgetId, prefs);
            m_Preferences[widgetId] = prefs;
            XmlDocument saved = new XmlDocument();
            saved.AppendChild(saved.CreateElement("preferences"));
            foreach (KeyValuePair<int, string> entry in m_Preferences)
            {
                XmlElement widget = saved.CreateElement("widget");
                widget.SetAttribute("id", entry.Key.ToString());
                widget.InnerText = entry.Value;
                saved.DocumentElement.AppendChild(widget);
            }
            saved.Save(m_PreferencesPath);
            return 1;
        }

        private void LoadPreferences()
        {
            if (File.Exists(m_PreferencesPath))
            {
                XmlDocument saved = new XmlDocument();
                saved.Load(m_PreferencesPath);
                foreach (XmlElement widget in saved.DocumentElement.SelectNodes("widget"))
                {
                    m_Preferences[int.Parse(widget.GetAttribute("id"))] = widget.InnerText;
                }
            }
        }

        private void OpenWizard()
        {
            Form window = new Form();
            window.Text = "Sales Tax Code Setup";
            TaxCodeSetupWizard wizard = new TaxCodeSetupWizard(new WizardHost(m_DataPath, window));
            window.ClientSize = wizard.Size;
            wizard.Dock = DockStyle.Fill;
            window.Controls.Add(wizard);
            window.Show(this);
        }

        [STAThread]
        private static void Main(string[] args)
        {
            string dataPath = (args.Length > 0) ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleSalesTaxData.xml");
            Application.EnableVisualStyles();
            Application.Run(new HostForm(dataPath));
        }
    }

    /// <summary>
    /// What the host hands the wizard: the data file, the permissions beside it, and its checks.
    /// </summary>
    public class WizardHost : IApplicationProxy
    {
        private readonly string m_DataPath;
        private readonly Form m_Window;

        public WizardHost(string dataPath, Form window)
        {
            m_DataPath = dataPath;
            m_Window = window;
        }

        public bool GetData(int requestId, out string data)
        {
            data = null;
            switch (requestId)
            {
                case 1:
                    data = File.ReadAllText(m_DataPath);
                    break;
                case 10:
                    string permissions = Path.Combine(Path.GetDirectoryName(m_DataPath), "SalesTaxPermissions.xml");
                    data = File.Exists(permissions) ? File.ReadAllText(permissions) : null;
                    break;
                case 20:
                    XmlDocument salesTaxData = new XmlDocument();
                    salesTaxData.Load(m_DataPath);
                    string accrual = salesTaxData.DocumentElement.GetAttribute("IsTaxAppMethodAccrual");
                    data = string.Format("<application_method accrual=\"{0}\"/>", ("false" == accrual) ? "false" : "true");
                    break;
            }
            return null != data;
        }

        public bool SetData(int requestId, string data, out string response)
        {
            Console.WriteLine("SetData {0}", data);
            response = "<Response/>";
            return true;
        }

        /// <summary>
        /// Refuses a tax item, tax code or account name that the data file already holds.
        /// </summary>
        public bool Validate(TCValObjs objectType, string data, out string response)
        {
            response = null;
            XmlDocument request = new XmlDocument();
            request.LoadXml(data);
            string name = request.DocumentElement.GetAttribute("Name");
            string existing = "Accounts/Account";
            if ("TaxItemToValidate" == request.DocumentElement.Name)
            {
                existing = "TaxItems/*";
            }
            else if ("TaxCodeToValidate" == request.DocumentElement.Name)
            {
                existing = "SalesTaxCodes/SalesTaxCode";
            }
            XmlDocument salesTaxData = new XmlDocument();
            salesTaxData.Load(m_DataPath);
            XmlElement found = null;
            foreach (XmlElement element in salesTaxData.DocumentElement.SelectNodes(existing))
            {
                if (name == element.GetAttribute("Name"))
                {
                    found = element;
                }
            }
            Console.WriteLine("Validate {0} {1}", data, (null == found) ? "accepted" : "refused");
            if (null != found)
            {
                XmlDocument error = new XmlDocument();
                XmlElement errorElement = error.CreateElement("Error");
                errorElement.SetAttribute("Number", "1");
                errorElement.SetAttribute("Description", string.Format("The name \"{0}\" is already in use.", name));
                error.AppendChild(error.CreateElement("Response")).AppendChild(errorElement);
                response = error.OuterXml;
            }
            return null == found;
        }

        public DialogResult DisplayMsg(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Console.WriteLine("DisplayMsg {0}: {1}", caption, message);
            return MessageBox.Show(m_Window, message, caption, buttons, icon);
        }

        public bool ExecuteCommandDelayed(string command)
        {
            Console.WriteLine("ExecuteCommandDelayed {0}", command);
            return true;
        }

        public void ShowHelp(string helpAccessPointId)
        {
            Console.WriteLine("ShowHelp {0}", helpAccessPointId);
        }

        public void CloseForm()
        {
            Console.WriteLine("CloseForm");
            m_Window.Close();
        }
    }
}
