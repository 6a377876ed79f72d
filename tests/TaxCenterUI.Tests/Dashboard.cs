/*
 * Opens the Tax Center dashboard for tests the same way the host form does. It first hands sales
 * tax XML to NativeHost, then connects callbacks that record into the public Commands and
 * Preferences collections, then calls TaxCenterAgent.LaunchUI with metadata shaped like the
 * host's. Tests build one, find child controls by name with Find, and dispose it to release the
 * dashboard control. NativeHost keeps the data and callbacks in static state, so a new Dashboard
 * replaces what an earlier one connected. The assembly attribute below makes the tests run one at
 * a time, so two dashboards never share that state at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using TaxCenterHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TaxCenterUI.Tests
{
    /// <summary>
    /// Opens the dashboard as the host does: the data served by the TaxCenter.dll stand-in, the
    /// commands and preferences it sends recorded.
    /// </summary>
    internal sealed class Dashboard : IDisposable
    {
        /// <summary>
        /// Read once, when the type is first used, from the test output folder; if the file is
        /// missing, the type initializer throws and every use of Dashboard fails.
        /// </summary>
        public static readonly string SampleData = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleSalesTaxData.xml"));

        /// <summary>
        /// Each entry is "widgetId name args", where the name comes from NativeHost.CommandName and
        /// is "unknown" for an id missing from the plug-in's command tables.
        /// </summary>
        public readonly List<string> Commands = new List<string>();
        /// <summary>
        /// Keyed by widget id, so a later SetPreferences from the same widget overwrites the
        /// earlier string and only the latest one is kept.
        /// </summary>
        public readonly Dictionary<int, string> Preferences = new Dictionary<int, string>();
        /// <summary>
        /// Control.FromHandle gives null when the handle is not a managed control in this process;
        /// Find and Dispose then throw a NullReferenceException.
        /// </summary>
        public readonly Control Control;
        public readonly IntPtr Handle;

        /// <summary>
        /// Data and callbacks are set before LaunchUI, in the host form's order, so they are in
        /// place when the dashboard starts; null data means SampleData.
        /// </summary>
        public Dashboard(string data = null, string accountsPreferences = "", string setupPreferences = "")
        {
            NativeHost.SetSalesTaxData(data ?? SampleData);
            NativeHost.Connect(
                (widgetId, commandId, args) => { Commands.Add(widgetId + " " + NativeHost.CommandName(commandId) + " " + args); return 1; },
                (widgetId, prefs) => { Preferences[widgetId] = prefs; return 1; });
            Handle = TaxCenterAgent.GetInstance().LaunchUI(Metadata(accountsPreferences, setupPreferences));
            Control = Control.FromHandle(Handle);
        }

        /// <summary>
        /// Widget ids 1000 and 2000 and the types LIST and TAXSETUP match the host form's, and 1000
        /// by 640 matches its starting client size; CDATA lets preference XML pass through without
        /// escaping.
        /// </summary>
        public static string Metadata(string accountsPreferences, string setupPreferences)
        {
            return "<metadata><form_size width=\"1000\" height=\"640\"/><control_size min_width=\"860\" min_height=\"540\"/>" +
                "<widget type=\"LIST\" id=\"1000\"><![CDATA[" + accountsPreferences + "]]></widget>" +
                "<widget type=\"TAXSETUP\" id=\"2000\"><![CDATA[" + setupPreferences + "]]></widget></metadata>";
        }

        /// <summary>
        /// The control of the given type and name inside the dashboard.
        /// </summary>
        public T Find<T>(string name) where T : Control
        {
            // The search covers all descendants. Assert.Single fails the test when no control or
            // more than one has the name, and IsAssignableFrom fails unless the control is T or
            // derives from it.
            Control[] found = Control.Controls.Find(name, true);
            Assert.Single(found);
            return Assert.IsAssignableFrom<T>(found[0]);
        }

        public void Dispose()
        {
            // Releases the dashboard's window only; the NativeHost callbacks stay connected to
            // this instance's collections until the next Dashboard connects its own.
            Control.Dispose();
        }
    }
}
