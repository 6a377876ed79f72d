// Stand-in for the maker's interop library: what a host hands to the plug-in's wizards.
using System.Windows.Forms;

namespace Intuit.FenriVex.UI.InterOpUtils
{
    /// <summary>
    /// Kinds of object the host validates. 0 lets the XML's root element say what it is.
    /// </summary>
    public enum TCValObjs
    {
        vaccount = 1,
    }

    /// <summary>
    /// The host application's side of a wizard: its data, its checks and its windows.
    /// </summary>
    public interface IApplicationProxy
    {
        bool GetData(int requestId, out string data);
        bool SetData(int requestId, string data, out string response);
        bool Validate(TCValObjs objectType, string data, out string response);
        DialogResult DisplayMsg(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);
        bool ExecuteCommandDelayed(string command);
        void ShowHelp(string helpAccessPointId);
        void CloseForm();
    }
}
