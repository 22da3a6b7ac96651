/*
 * Picks a width for a WPF binding from the language name returned by MultiLanguage.GetCountryName,
 * then shortens it by 37 when the bound value's string form is "PART_GridMiddle".
 */
using System;
using System.Windows.Data;

namespace AURA.AURA_Model
{
    public class AdvanceWidthConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
        System.Globalization.CultureInfo culture)
        {
            string countryCode = MultiLanguage.GetCountryName();
            // Fallback width for any language name not matched below; the comparisons are exact
            // and case-sensitive.
            double nHintWidth = 220;

            if (countryCode == "English")
            {
                nHintWidth = 195;
            }
            else if (countryCode == "French")
            {
                nHintWidth = 210;
            }
            else if (countryCode == "German")
            {
                nHintWidth = 210;
            }
            else if (countryCode == "Italian")
            {
                nHintWidth = 230;
            }
            else if (countryCode == "Portugueses")
            {
                nHintWidth = 230;
            }
            else if(countryCode == "Russian")
            {
                nHintWidth = 260;
            }
            else if (countryCode == "Spanish")
            {
                nHintWidth = 250;
            }
            else if(countryCode == "SChinese" || countryCode == "TChinese" || countryCode == "Japanese")
            {
                nHintWidth = 100;
            }

            // Calling ToString means value must not be null. Example: "English" with
            // "PART_GridMiddle" gives 195 - 37 = 158.
            if (value.ToString() == "PART_GridMiddle")
            {
                nHintWidth = nHintWidth - 37;
            }


            return nHintWidth;
        }

        /// <summary>
        /// The binding is one-way, so nothing converts back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            return null;    //Not implemented or required
        }
    }
}
