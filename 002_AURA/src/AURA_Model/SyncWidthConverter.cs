/*
 * Picks a width for a WPF binding from the language name, giving each of the three East Asian
 * names its own value. The width is then reduced by 37 when the bound value's string form is
 * "PART_GridMiddle".
 */
using System;
using System.Windows.Data;

namespace AURA.AURA_Model
{
    public class SyncWidthConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
        System.Globalization.CultureInfo culture)
        {
            string countryCode = MultiLanguage.GetCountryName();
            // Fallback for any language name not matched below, by exact and case-sensitive
            // comparison.
            double nHintWidth = 220;

            if (countryCode == "English")
            {
                nHintWidth = 180;
            }
            else if (countryCode == "French")
            {
                nHintWidth = 320;
            }
            else if (countryCode == "German")
            {
                nHintWidth = 270;
            }
            else if (countryCode == "Italian")
            {
                nHintWidth = 280;
            }
            else if (countryCode == "Portugueses")
            {
                nHintWidth = 320;
            }
            else if(countryCode == "Russian")
            {
                nHintWidth = 190;
            }
            else if (countryCode == "Spanish")
            {
                nHintWidth = 330;
            }
            else if(countryCode == "SChinese")
            {
                nHintWidth = 145;
            }
            else if(countryCode == "Japanese")
            {
                nHintWidth = 160;
            }
            else if(countryCode == "TChinese")
            {
                nHintWidth = 60;
            }

            // value must not be null here. Example: "TChinese" with "PART_GridMiddle" gives 60 -
            // 37 = 23, and "Spanish" gives 330 - 37 = 293.
            if (value.ToString() == "PART_GridMiddle")
            {
                nHintWidth = nHintWidth - 37;
            }
            return nHintWidth;
        }

        /// <summary>
        /// One-way binding; the reverse conversion returns null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            return null;    //Not implemented or required
        }
    }
}
