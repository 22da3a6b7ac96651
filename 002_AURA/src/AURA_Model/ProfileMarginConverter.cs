/*
 * Returns a left-only WPF Thickness. For each listed language, the margin depends on whether the
 * bound value, converted to double, is at least 9. Both IsOldModel branches hold identical
 * per-language rules and differ only in the fallback for unlisted names. That fallback is 52 for
 * the old model and 25 otherwise, and it never reads the value.
 */
using System;
using System.Windows.Data;

namespace AURA.AURA_Model
{
    public class ProfileMarginConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
        System.Globalization.CultureInfo culture)
        {
            double leftMargin = 0;
            string countryCode = MultiLanguage.GetCountryName();

            if (AuraHelper.IsOldModel())
            {
                if (countryCode == "Russian")
                {
                    leftMargin = System.Convert.ToDouble(value) >= 9 ? 10 : 15;
                }
                else if (countryCode == "Japanese")
                {
                    leftMargin = System.Convert.ToDouble(value) >= 9 ? 10 : 25;
                }
                else if (countryCode == "Spanish")
                {
                    // Spanish is the only case where reaching 9 gives the larger margin: 20 at 9
                    // or more, 15 below.
                    leftMargin = System.Convert.ToDouble(value) >= 9 ? 20 : 15;
                }
                else if (countryCode == "Portugueses" || countryCode == "Italian")
                {
                    leftMargin = System.Convert.ToDouble(value) >= 9 ? 20 : 35;
                }
                else if (countryCode == "French" || countryCode == "German")
                {
                    // Example: French with a value of 9 gives 30, and with 8.5 gives 52.
                    leftMargin = System.Convert.ToDouble(value) >= 9 ? 30 : 52;
                }
                else
                {
                    // Fallback for unlisted names in the old model, regardless of the value.
                    leftMargin = 52;
                }
            }
            else
            {
                if (countryCode == "Russian")
                {
                    leftMargin = System.Convert.ToDouble(value) >= 9 ? 10 : 15;
                }
                else if (countryCode == "Japanese")
                {
                    leftMargin = System.Convert.ToDouble(value) >= 9 ? 10 : 25;
                }
                else if (countryCode == "Spanish")
                {
                    leftMargin = System.Convert.ToDouble(value) >= 9 ? 20 : 15;
                }
                else if (countryCode == "Portugueses" || countryCode == "Italian")
                {
                    leftMargin = System.Convert.ToDouble(value) >= 9 ? 20 : 35;
                }
                else if (countryCode == "French" || countryCode == "German")
                {
                    leftMargin = System.Convert.ToDouble(value) >= 9 ? 30 : 52;
                }
                else
                {
                    // Fallback for unlisted names when IsOldModel returns false. The value is not
                    // read, so no conversion error can occur here.
                    leftMargin = 25;
                }
            }
            return new System.Windows.Thickness(leftMargin, 0, 0, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            // One-way binding; there is no reverse conversion.
            return null;
        }
    }
}
