/*
 * Computes a left-only WPF Thickness from two inputs: the result of AuraHelper.IsOldModel(), and
 * the string form of the bound value. That string picks one of several control-specific tables,
 * and each table maps the name from MultiLanguage.GetCountryName to a margin. Every table ends in
 * an else for unlisted language names. A value string that matches no table leaves the margin at
 * 0. The old-model branch has one table shared by "FastBtn" and "CometRadioBtn" and no entry for
 * "FlashAndDashRadioBtn", so that control gets 0 there. The other branch gives each of those three
 * controls its own table.
 */
using System;
using System.Windows.Data;

namespace AURA.AURA_Model
{
    public class EffectsMarginConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
    System.Globalization.CultureInfo culture)
        {
            // Stays 0 when the value's string matches none of the control keys in the chosen
            // branch.
            double leftMargin = 0;
            // Read once per call. Every language test below is an exact, case-sensitive string
            // comparison, so any other spelling falls to the table's else.
            string countryCode = MultiLanguage.GetCountryName();
            // Splits the tables by model. The two branches agree on StaticBtn, PulseBtn/WaveBtn
            // and SlowBtn/SecGrid, and differ for the remaining controls.
            if (AuraHelper.IsOldModel())
            {
                // value.ToString() is evaluated for each comparison, so a null value throws here
                // before any table is used.
                if (value.ToString() == "StaticBtn")
                {
                    if (countryCode == "Russian" || countryCode == "English")
                    {
                        leftMargin = 12;
                    }
                    else if (countryCode == "German" || countryCode == "French" || countryCode == "Italian" || countryCode == "Portugueses")
                    {
                        leftMargin = 18;
                    }
                    else if (countryCode == "Spanish")
                    {
                        leftMargin = 20;
                    }
                    else if (countryCode == "Japanese")
                    {
                        leftMargin = 26;
                    }
                    else
                    {
                        // Any name not listed above lands here. For example, "SChinese" gives a 22
                        // margin for StaticBtn.
                        leftMargin = 22;
                    }
                }
                else if ((value.ToString() == "PulseBtn" || value.ToString() == "WaveBtn"))
                {
                    // Russian and German both give 20.
                    if (countryCode == "Russian" || countryCode == "German")
                    {
                        leftMargin = 20;
                    }
                    else if (countryCode == "Spanish" || countryCode == "Italian" || countryCode == "French" || countryCode == "Portugueses")
                    {
                        leftMargin = 40;
                    }
                    else if (countryCode == "German")
                    {
                        leftMargin = 20;
                    }
                    else
                    {
                        // English, Japanese and unlisted names all get 50 for the pulse and wave
                        // buttons.
                        leftMargin = 50;
                    }
                }
                else if (value.ToString() == "FastBtn" || value.ToString() == "CometRadioBtn")
                {
                    // In this branch, FastBtn and CometRadioBtn share one table. Example: German
                    // gives 46 for either of them.
                    if (countryCode == "Russian")
                    {
                        leftMargin = 10;
                    }
                    else if (countryCode == "French" || countryCode == "Spanish" || countryCode == "Italian" || countryCode == "Portugueses")
                    {
                        leftMargin = 12;
                    }
                    else if (countryCode == "German")
                    {
                        leftMargin = 46;
                    }
                    else if (countryCode == "English")
                    {
                        leftMargin = 25;
                    }
                    else if (countryCode == "Japanese")
                    {
                        leftMargin = 56;
                    }
                    else
                    {
                        leftMargin = 22;
                    }
                }
                else if (value.ToString() == "SlowBtn" || value.ToString() == "SecGrid")
                {
                    // Russian gets 58 when IsOldModel returns true and 30 otherwise. Every other
                    // language gets the same margin in both inner tables.
                    if (AuraHelper.IsOldModel())
                    {
                        if (countryCode == "Russian")
                        {
                            leftMargin = 58;
                        }
                        else if (countryCode == "German" || countryCode == "French" || countryCode == "Spanish" || countryCode == "Italian" || countryCode == "Portugueses")
                        {
                            leftMargin = 40;
                        }
                        else if (countryCode == "English")
                        {
                            leftMargin = 60;
                        }
                        else if (countryCode == "Japanese")
                        {
                            leftMargin = 82;
                        }
                        else
                        {
                            leftMargin = 50;
                        }
                    }
                    else
                    {
                        if (countryCode == "Russian")
                        {
                            leftMargin = 30;
                        }
                        else if (countryCode == "German" || countryCode == "French" || countryCode == "Spanish" || countryCode == "Italian" || countryCode == "Portugueses")
                        {
                            leftMargin = 40;
                        }
                        else if (countryCode == "English")
                        {
                            leftMargin = 60;
                        }
                        else if (countryCode == "Japanese")
                        {
                            leftMargin = 82;
                        }
                        else
                        {
                            leftMargin = 50;
                        }
                    }

                }
            }            
            else
            {
                // Non-old-model tables. The StaticBtn and PulseBtn/WaveBtn tables here hold the
                // same numbers as in the old-model branch.
                if (value.ToString() == "StaticBtn")
                {
                    if (countryCode == "Russian" || countryCode == "English")
                    {
                        leftMargin = 12;
                    }
                    else if (countryCode == "German" || countryCode == "French" || countryCode == "Italian" || countryCode == "Portugueses")
                    {
                        leftMargin = 18;
                    }
                    else if (countryCode == "Spanish")
                    {
                        leftMargin = 20;
                    }
                    else if (countryCode == "Japanese")
                    {
                        leftMargin = 26;
                    }
                    else
                    {
                        leftMargin = 22;
                    }
                }
                else if ((value.ToString() == "PulseBtn" || value.ToString() == "WaveBtn"))
                {
                    if (countryCode == "Russian" || countryCode == "German")
                    {
                        leftMargin = 20;
                    }
                    else if (countryCode == "Spanish" || countryCode == "Italian" || countryCode == "French" || countryCode == "Portugueses")
                    {
                        leftMargin = 40;
                    }
                    else if (countryCode == "German")
                    {
                        leftMargin = 20;
                    }
                    else
                    {
                        leftMargin = 50;
                    }
                }
                else if (value.ToString() == "FastBtn")
                {
                    // Here FastBtn has its own table. English gets 45 (25 in the old-model
                    // branch), and French, Spanish and Italian get 20 (12 there).
                    if (countryCode == "Russian")
                    {
                        leftMargin = 10;
                    }
                    else if (countryCode == "Spanish" || countryCode == "Italian" || countryCode == "Portugueses")
                    {
                        leftMargin = 20;
                    }
                    else if (countryCode == "German")
                    {
                        leftMargin = 20;
                    }
                    else if (countryCode == "English")
                    {
                        leftMargin = 45;
                    }
                    else if (countryCode == "Japanese")
                    {
                        leftMargin = 56;
                    }
                    else if (countryCode == "French")
                    {
                        leftMargin = 20;
                    }
                    else
                    {
                        leftMargin = 22;
                    }
                }
                else if (value.ToString() == "CometRadioBtn")
                {
                    // CometRadioBtn gets a separate table in this branch. Example: German gives 77
                    // here, against 46 in the old-model shared table.
                    if (countryCode == "Russian")
                    {
                        leftMargin = 10;
                    }
                    else if (countryCode == "Italian")
                    {
                        leftMargin = 30;
                    }
                    else if (countryCode == "German")
                    {
                        leftMargin = 77;
                    }
                    else if (countryCode == "English")
                    {
                        leftMargin = 25;
                    }
                    else if (countryCode == "Japanese")
                    {
                        leftMargin = 40;
                    }
                    else if (countryCode == "French")
                    {
                        leftMargin = 30;
                    }
                    else if (countryCode == "Portugueses")
                    {
                        leftMargin = 51;
                    }
                    else if (countryCode == "Spanish")
                    {
                        leftMargin = 45;
                    }
                    else
                    {
                        leftMargin = 22;
                    }
                }
                else if (value.ToString() == "FlashAndDashRadioBtn")
                {
                    // Only this branch recognizes this key. Example: Japanese gives 77, and an
                    // unlisted name gives 50.
                    if (countryCode == "Russian")
                    {
                        leftMargin = 10;
                    }
                    else if (countryCode == "French" || countryCode == "Spanish")
                    {
                        leftMargin = 28;
                    }
                    else if (countryCode == "German")
                    {
                        leftMargin = 39;
                    }
                    else if (countryCode == "English")
                    {
                        leftMargin = 51;
                    }
                    else if (countryCode == "Japanese")
                    {
                        leftMargin = 77;
                    }
                    else if (countryCode == "Italian")
                    {
                        leftMargin = 23;
                    }
                    else if (countryCode == "Portugueses")
                    {
                        leftMargin = 26;
                    }
                    else
                    {
                        leftMargin = 50;
                    }
                }
                else if (value.ToString() == "SlowBtn" || value.ToString() == "SecGrid")
                {
                    // Same two inner tables as the old-model SlowBtn/SecGrid case, chosen again by
                    // a fresh IsOldModel call. When that call returns false, Russian gets 30.
                    if (AuraHelper.IsOldModel())
                    {
                        if (countryCode == "Russian")
                        {
                            leftMargin = 58;
                        }
                        else if (countryCode == "German" || countryCode == "French" || countryCode == "Spanish" || countryCode == "Italian" || countryCode == "Portugueses")
                        {
                            leftMargin = 40;
                        }
                        else if (countryCode == "English")
                        {
                            leftMargin = 60;
                        }
                        else if (countryCode == "Japanese")
                        {
                            leftMargin = 82;
                        }
                        else
                        {
                            leftMargin = 50;
                        }
                    }
                    else
                    {
                        if (countryCode == "Russian")
                        {
                            leftMargin = 30;
                        }
                        else if (countryCode == "German" || countryCode == "French" || countryCode == "Spanish" || countryCode == "Italian" || countryCode == "Portugueses")
                        {
                            leftMargin = 40;
                        }
                        else if (countryCode == "English")
                        {
                            leftMargin = 60;
                        }
                        else if (countryCode == "Japanese")
                        {
                            leftMargin = 82;
                        }
                        else
                        {
                            leftMargin = 50;
                        }
                    }

                }
            }
            // Only the left edge is set; top, right and bottom stay 0.
            return new System.Windows.Thickness(leftMargin, 0, 0, 0);
        }

        /// <summary>
        /// The binding is one-way; converting back returns null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            return null;    //Not implemented or required
        }
    }
}
