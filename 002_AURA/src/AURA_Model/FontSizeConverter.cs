/*
 * Returns a font size for a WPF binding from the language name alone: 12 for Russian, Spanish and
 * German, 14 for the two Chinese names, and 15 otherwise. The bound value is ignored, so a null
 * value is accepted.
 */
using System;
using System.Windows.Data;

namespace AURA.AURA_Model
{
    public class FontSizeConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Used for English, Japanese and any other name not listed.
            double fFontSize = 15;
            string countryCode = MultiLanguage.GetCountryName();
            if (countryCode == "Russian"
                || countryCode == "Spanish"
                || countryCode == "German")
            {
                fFontSize = 12;
            }
            else if (countryCode == "TChinese"
                 || countryCode == "SChinese")
            {
                fFontSize = 14;
            }
            return fFontSize;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            return null;    //Not implemented or required
        }
    }
}
