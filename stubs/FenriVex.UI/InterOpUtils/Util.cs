// Stand-in for the maker's interop library: control lookup and number parsing and formatting.
using System.Globalization;
using System.Windows.Forms;

namespace Intuit.FenriVex.UI.InterOpUtils
{
    /// <summary>
    /// Currency and percent text in the current culture, and focus lookup.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// The focused control inside root, or null when none of its controls has the focus.
        /// </summary>
        public static Control FindActiveControl(Control root)
        {
            if (null == root)
            {
                return null;
            }
            if (root.Focused)
            {
                return root;
            }
            foreach (Control child in root.Controls)
            {
                Control active = FindActiveControl(child);
                if (null != active)
                {
                    return active;
                }
            }
            return null;
        }

        public static bool TryParseCurrencyString(string text, out double value)
        {
            value = 0d;
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            return double.TryParse(text.Trim(), NumberStyles.Currency, CultureInfo.CurrentCulture, out value);
        }

        /// <summary>
        /// Two decimals; the full form groups thousands, the abbreviated one does not.
        /// </summary>
        public static string Double2CurrencyString(double value, bool abbreviated)
        {
            return value.ToString(abbreviated ? "F2" : "N2", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Reads a rate such as "7.5", "7.5%" or "% 7.5" as 7.5.
        /// </summary>
        public static bool TryParsePercentString(string text, out double value)
        {
            value = double.NaN;
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            string number = text.Trim().Trim(CultureInfo.CurrentCulture.NumberFormat.PercentSymbol.ToCharArray()).Trim();
            return double.TryParse(number, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out value);
        }

        public static string Double2PercentString(double value, bool abbreviated)
        {
            return value.ToString(abbreviated ? "0.##########" : "#,0.##########", CultureInfo.CurrentCulture)
                + CultureInfo.CurrentCulture.NumberFormat.PercentSymbol;
        }

        /// <summary>
        /// Decimal places of the value as a double shows it to fifteen significant digits; 0 for
        /// NaN and the infinities.
        /// </summary>
        public static int NumberOfDecimalPlaces(double value)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                return 0;
            }
            string text = ((decimal)value).ToString(CultureInfo.InvariantCulture);
            int point = text.IndexOf('.');
            return (point < 0) ? 0 : text.TrimEnd('0').Length - point - 1;
        }
    }
}
