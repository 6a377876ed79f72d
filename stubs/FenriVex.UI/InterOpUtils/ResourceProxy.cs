// Stand-in for the maker's interop library: shared fonts and the characters numbers may hold.
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Intuit.FenriVex.UI.InterOpUtils
{
    public sealed class ResourceProxy
    {
        private static readonly ResourceProxy m_Instance = new ResourceProxy();

        private ResourceProxy()
        {
        }

        public static ResourceProxy Instance
        {
            get { return m_Instance; }
        }

        public void SetControlFont(Control control)
        {
            control.Font = new Font("Tahoma", 8.25F);
        }

        public string ValidCurrencyStringCharacters()
        {
            NumberFormatInfo format = CultureInfo.CurrentCulture.NumberFormat;
            return "0123456789" + format.NumberDecimalSeparator + format.NumberGroupSeparator +
                format.NegativeSign + format.CurrencySymbol + "()";
        }

        public string ValidPercentStringCharacters()
        {
            NumberFormatInfo format = CultureInfo.CurrentCulture.NumberFormat;
            return "0123456789" + format.NumberDecimalSeparator + format.NegativeSign + format.PercentSymbol;
        }
    }

    public static class DrawingUtil
    {
        /// <summary>
        /// A colour from "#rrggbb" or a colour name such as "White".
        /// </summary>
        public static Color GetColor(string color)
        {
            return ColorTranslator.FromHtml(color);
        }
    }
}
