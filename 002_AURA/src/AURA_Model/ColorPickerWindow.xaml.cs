/*
 * Runs a modal colour picker for one zone: a hue ring and a triangle under it build a working
 * colour, and swatch check boxes load stored colours from the INI file. The constructor scales the
 * window, then loads the zone's saved colour, hue and picker positions from
 * AuraHelper.ColorDataClassList at ZoneIndex and fills the standard and recent swatches. Mouse
 * input on the ring and the triangle updates the shared hue, color and picker-position fields.
 * APPLY writes those fields into the zone slot and into the recent list, both in memory and in
 * AuraHelper.AuraIni. ShowSetting blocks until the window closes and reports whether APPLY was
 * used.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections;

namespace AURA.AURA_Model
{
    public partial class ColorPickerWindow : Window
    {
        /// <summary>
        /// Starts false and becomes true only in APPLYBtn_Click, so closing the window any other
        /// way reports that nothing was saved.
        /// </summary>
        bool SaveIf = false;
        private Brush MessageColor { get; set; }
        /// <summary>
        /// Must run InitializeComponent first, because every later step reads named XAML elements.
        /// </summary>
        public ColorPickerWindow()
        {
            InitializeComponent();

            // Window size grows by the same scale-times-DPI factor used for ContentGrid below; for
            // example, with dScaleX 1.25 and dDpiFactor 1.0 a 400 wide window becomes 500.
            this.Width = this.Width * AuraHelper.dScaleX * AuraHelper.dDpiFactor;
            this.Height = this.Height * AuraHelper.dScaleY * AuraHelper.dDpiFactor;
            MainGrid.Width = this.Width;
            MainGrid.Height = this.Height;
            // Scales the content about its own centre, so the controls grow with the enlarged
            // window while keeping their XAML layout and coordinates.
            ContentGrid.RenderTransform = new ScaleTransform(AuraHelper.dScaleX * AuraHelper.dDpiFactor, AuraHelper.dScaleY * AuraHelper.dDpiFactor, ContentGrid.Width / 2, ContentGrid.Height / 2);

            InitialColorAndPosition();
            SetMultiLanguage();
        }

        /// <summary>
        /// Loads the "AURA" translation set before any caption is translated, so the order of these
        /// calls matters.
        /// </summary>
        void SetMultiLanguage()
        {
            MultiLanguage.IniInitial("AURA");

            APPLYBtn.Content = MultiLanguage.Translate("APPLY");
            CancelBtn.Content = MultiLanguage.Translate("CANCEL");

            RecentText.Text = MultiLanguage.Translate("RECENT");
            StandardText.Text = MultiLanguage.Translate("STANDARD");
            SelectedText.Text = MultiLanguage.Translate("SELECTED");
        }

        /// <summary>
        /// Working state shared by the mouse handlers and the save methods: hue in degrees from 0
        /// up to 360, the colour being built, and the top-left margins of the ring picker and the
        /// triangle picker.
        /// </summary>
        ColorHelper Colorhelp = new ColorHelper();
        double hue = 0;
        Color color = new Color();
        Point NewCirclePos = new Point();
        Point NewTrianglePos = new Point();

        /// <summary>
        /// ShowDialog blocks until Close, so SaveIf and color already hold their final values when
        /// they are read. color is returned even when the user cancels, so callers must check the
        /// bool before using it.
        /// </summary>
        public bool ShowSetting(out Color returnColor)
        {
            try
            {
                this.Topmost = false;
                this.ShowDialog();
            }
            catch (Exception)
            {
                // Any exception from showing the dialog only produces a message box; the method
                // still returns the current colour and SaveIf, which is false unless APPLY ran.
                MessageBox.Show("ColorPickerWindow Error.");
            }

            returnColor = color;
            return SaveIf;
        }

        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            SaveIf = false;
            Close();
        }

        #region Initial Color

        /// <summary>
        /// Compares two lists as sets using Contains in both directions, so order and repeat counts
        /// are ignored: [1, 1, 2] and [2, 1] compare equal. A null argument throws as soon as
        /// foreach runs on it.
        /// </summary>
        public bool ArrayListsEqual(ArrayList a, ArrayList b)
        {
            foreach (var item in a)
            {
                if (!b.Contains(item))
                {
                    return false;
                }
            }

            foreach (var item in b)
            {
                if (!a.Contains(item))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the zone's saved state and draws it, so the dialog opens showing the current
        /// colour with both pickers where they were left.
        /// </summary>
        private void InitialColorAndPosition()
        {
            CheckBox tempCheck;

            for (int i = 1; i <= 10; i++)
            {
                // Names StandardColor1 to StandardColor10 must exist in the XAML as CheckBoxes;
                // otherwise the cast yields null and the next line throws.
                tempCheck = this.FindName("StandardColor" + i) as CheckBox;
                tempCheck.Background = new SolidColorBrush(AuraHelper.newStandardRecentColor.StandardColor[i - 1]);
            }

            // Only the first RecentCount recent swatches get a colour, and a swatch is enabled
            // only when its IsDefined flag is 1. Otherwise it keeps the state set in the XAML.
            for (int i = 1; i <= AuraHelper.newStandardRecentColor.RecentCount; i++)
            {
                tempCheck = this.FindName("RecentColor" + i) as CheckBox;
                tempCheck.Background = new SolidColorBrush(AuraHelper.newStandardRecentColor.RecentColor[i - 1]);
                
                if (AuraHelper.newStandardRecentColor.IsDefined[i - 1] == 1)
                    tempCheck.IsEnabled = true;
            }

            // Turns the 1-based colorIndex into an array index, capped at the last slot:
            // colorIndex 5 with colorCount 3 gives 2, and colorIndex 2 gives 1. SaveZoneColor caps
            // the same way, so loading and saving use the same slot.
            int colorIndex = 0;
            if (AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].colorIndex > AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].colorCount)
                colorIndex = AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].colorCount - 1;
            else
                colorIndex = AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].colorIndex - 1;

            // Hue and the picker coordinates are stored as integers scaled by 1000. Dividing by
            // 1000 turns them back into degrees or pixels, keeping the fraction.
            hue = (double)AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].Hue[colorIndex] / 1000;
            // Redraws the triangle image for the loaded hue before the triangle picker is placed
            // on it.
            TriangleCanvas.Source = Colorhelp.RunTriangleUpdaterAsync(hue);

            // new Color() starts with alpha 0, so alpha is forced to 255 to make the colour
            // opaque.
            color.A = 255;
            color.R = AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].zoneColor[colorIndex].R;
            color.G = AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].zoneColor[colorIndex].G;
            color.B = AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].zoneColor[colorIndex].B;

            ColorCanvas.Background = new SolidColorBrush(color);

            NewCirclePos.X = (double)AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].CirclePickerX[colorIndex] / 1000;
            NewCirclePos.Y = (double)AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].CirclePickerY[colorIndex] / 1000;
            NewTrianglePos.X = (double)AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].TrianglePickerX[colorIndex] / 1000;
            NewTrianglePos.Y = (double)AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].TrianglePickerY[colorIndex] / 1000;

            // Pickers are positioned by their top-left margin, which is the same value that is
            // stored scaled by 1000.
            CirclePicker.Margin = new Thickness(NewCirclePos.X, NewCirclePos.Y, 0, 0);
            TrianglePicker.Margin = new Thickness(NewTrianglePos.X, NewTrianglePos.Y, 0, 0);
        }
        #endregion

        /// <summary>
        /// Takes a point relative to colorWheelCanvas and reacts only when it falls inside the
        /// ring. It sets the hue from the angle, moves the ring picker onto the ring, and then
        /// repaints the colour using the triangle picker's current position.
        /// </summary>
        private void ColorWheelAction(Point pos)
        {
            // Ra and Rb are the outer and inner radii of the clickable ring, 168 and 153. The
            // corrections move the hit-test centre to (173, 174).
            int Ra = 168;
            int Rb = Ra - 15;
            int ColorXCorrect = -5;
            int ColorYCorrect = -6;

            // Ring test on squared distances, which avoids a square root: the point (330, 174)
            // gives 157² = 24649, which lies between 153² = 23409 and 168² = 28224, so it counts
            // as a hit.
            if ((pos.X - Ra + ColorXCorrect) * (pos.X - Ra + ColorXCorrect) + (pos.Y - Ra + ColorYCorrect) * (pos.Y - Ra + ColorYCorrect) < Ra * Ra
                && (pos.X - Ra + ColorXCorrect) * (pos.X - Ra + ColorXCorrect) + (pos.Y - Ra + ColorYCorrect) * (pos.Y - Ra + ColorYCorrect) > Rb * Rb)
            {
                Point centPoint = new Point(colorWheelCanvas.ActualWidth / 2, colorWheelCanvas.ActualHeight / 2);
                // Atan2 returns -180 to 180 degrees, and y grows downward in WPF. Adding 360 and
                // taking the remainder maps the angle to 0 up to 360, so -90 (straight up) becomes
                // 270.
                double radian = Math.Atan2(pos.Y - centPoint.Y, pos.X - centPoint.X);
                double angle = radian * 180 / Math.PI;
                hue = (angle + 360) % 360;

                // Puts the picker's centre on a circle of radius about 160 around the canvas
                // centre, then subtracts half the picker size so the value can be used as a
                // top-left margin.
                double newMarginX = colorWheelCanvas.Width / 2 - CirclePicker.Width / 2 + (Ra - 8) * Math.Cos(hue * Math.PI / 180);
                double newMarginY = colorWheelCanvas.Height / 2 - CirclePicker.Height / 2 + (Ra - 7.5) * Math.Sin(hue * Math.PI / 180);
                NewCirclePos.X = newMarginX;
                NewCirclePos.Y = newMarginY;
                CirclePicker.Margin = new Thickness(newMarginX, newMarginY, 0, 0);

                // Sets a full-strength colour for the new hue. The TrianglePosToRGB call below
                // replaces it at once whenever the triangle picker lies inside the triangle.
                color = Colorhelp.ColorFromHSV(hue, 1, 1);
                TriangleCanvas.Source = Colorhelp.RunTriangleUpdaterAsync(hue);

                // Passes the triangle picker's centre back into TrianglePosToRGB, so the new
                // colour combines the new hue with the triangle position already chosen.
                Point currentMousePos = new Point(TrianglePicker.Margin.Left, TrianglePicker.Margin.Top);
                currentMousePos.X += TrianglePicker.Width / 2;
                currentMousePos.Y += TrianglePicker.Height / 2;
                TrianglePosToRGB(currentMousePos);

                APPLYBtn.IsEnabled = true;
                // A colour picked by hand matches no swatch, so every swatch is unchecked.
                UnCheckedColor();
            }
        }

        #region Color Wheel Mouse Event

        /// <summary>
        /// Takes a point relative to TriangleCanvas. The triangle's base is the left edge and its
        /// apex is in the middle of the right edge. Points inside set the picker and the colour;
        /// points outside are sent to ColorWheelAction.
        /// </summary>
        private void TrianglePosToRGB(Point Pos)
        {
            int triangleHeight = (int)TriangleCanvas.Height;
            int triangleWidth = (int)TriangleCanvas.Width;
            int triangleSide = (int)(triangleHeight * 0.5);
            double delta = 1 / (double)triangleWidth;
            // v is the top edge of the triangle in the column at Pos.X, and bottom mirrors it.
            // With height and width 200, side is 100, and X = 100 gives v = (int)(100 × 0.505) =
            // 50, so only Y from 50 to 150 lies inside. At the right edge both meet at 100.
            int v = (int)(triangleSide * (1 - delta * (triangleWidth - 1 - Pos.X)));

            int bottom = triangleHeight - v;
            // X is bounded by the canvas height rather than its width. A point outside is shifted
            // by fixed offsets and handed to ColorWheelAction, which expects positions relative to
            // colorWheelCanvas, so dragging past the triangle can still turn the hue.
            if (Pos.Y < v || Pos.Y > bottom || Pos.X < 0 || Pos.X >= triangleHeight)
            {
                Pos.X = Pos.X + 107;
                Pos.Y = Pos.Y + 56;

                ColorWheelAction(Pos);
                return;
            }

            // Stores the click as the picker's top-left corner by taking off half the picker size.
            // ColorWheelAction adds that half back when it reuses the position.
            double newTrianglePosX = Pos.X - (TrianglePicker.Width / 2);
            double newTrianglePosY = Pos.Y - (TrianglePicker.Height / 2);

            NewTrianglePos.X = newTrianglePosX;
            NewTrianglePos.Y = newTrianglePosY;
            TrianglePicker.Margin = new Thickness(newTrianglePosX, newTrianglePosY, 0, 0);

            // Both values follow from the distance to the triangle's edges. With height 200 and
            // the point (100, 100), where v = 50 and bottom = 150, s = 1 − 50/200 = 0.75 and v2 =
            // 1 − 50/200 = 0.75. At the top edge s is 1, and at the bottom edge v2 is 1.
            double s = 1 - 1.0 * (Pos.Y + bottom - triangleHeight) / triangleHeight;
            double v2 = 1 - (double)(bottom - (Pos.Y)) / triangleHeight;

            // v2 is never below 0.5, so the upper-left part of the triangle gives the same value
            // as its limit; at the top-left corner v2 would be 0 but becomes 0.5.
            if (v2 < 0.5)
                v2 = 0.5;
            Color color2 = Colorhelp.ColorFromHSV(hue, v2, s);//改变HSV控制正三角形
            color = Color.FromArgb(color2.A, color2.R, color2.G, color2.B);
            // FromRgb makes the preview opaque whatever alpha ColorFromHSV returned, while color
            // keeps that alpha.
            ColorCanvas.Background = new SolidColorBrush(Color.FromRgb(color.R, color.G, color.B));

            APPLYBtn.IsEnabled = true;
            UnCheckedColor();
        }

        /// <summary>
        /// Dragging changes the hue only while CirclePicker is held; a single press anywhere on the
        /// canvas is handled by the mouse-down handler below.
        /// </summary>
        private void colorWheelCanvas_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (CirclePicker.IsPressed == false)
                return;

            Point pos = e.GetPosition(colorWheelCanvas);
            ColorWheelAction(pos);
        }

        private void colorWheelCanvas_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Point pos = e.GetPosition(colorWheelCanvas);
            ColorWheelAction(pos);
        }

        /// <summary>
        /// Like the ring handlers: moves count only while TrianglePicker is held, and a press jumps
        /// the picker straight to the clicked point.
        /// </summary>
        private void Triangle_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (TrianglePicker.IsPressed == false)
                return;

            Point pos = e.GetPosition(TriangleCanvas);
            TrianglePosToRGB(pos);
        }

        private void TriangleColorPickerCanvas_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Point pos = e.GetPosition(TriangleCanvas);
            TrianglePosToRGB(pos);
        }
        #endregion

        #region CheckBox Events
        /// <summary>
        /// Makes the swatches act as one group of radio buttons across both panels. Each child of
        /// the two panels is cast to CheckBox, so any other child type would throw.
        /// </summary>
        private void ColorSampleCheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox currentCheck = sender as CheckBox;
            foreach (var item in StandardColorPanel.Children)
            {
                ((CheckBox)item).IsChecked = false;
            }

            foreach (var item in RecentColorPanel.Children)
            {
                ((CheckBox)item).IsChecked = false;
            }
            currentCheck.IsChecked = true;
            // This preview brush is replaced a few steps below by one built from the INI values,
            // so the colour shown is the stored one.
            ColorCanvas.Background = currentCheck.Background;

            APPLYBtn.IsEnabled = true;

            // The section name is the check box's Name, such as RecentColor3, and each missing key
            // reads as 0. Positions and hue are stored scaled by 1000, the same as in the zone
            // data.
            color.R = (byte)AuraCommonFunction.GetPrivateProfileInt(currentCheck.Name, "R", 0, AuraHelper.AuraIni);
            color.G = (byte)AuraCommonFunction.GetPrivateProfileInt(currentCheck.Name, "G", 0, AuraHelper.AuraIni);
            color.B = (byte)AuraCommonFunction.GetPrivateProfileInt(currentCheck.Name, "B", 0, AuraHelper.AuraIni);

            NewCirclePos.X = (double)AuraCommonFunction.GetPrivateProfileInt(currentCheck.Name, "CirclePickerX", 0, AuraHelper.AuraIni) / 1000;
            NewCirclePos.Y = (double)AuraCommonFunction.GetPrivateProfileInt(currentCheck.Name, "CirclePickerY", 0, AuraHelper.AuraIni) / 1000;
            NewTrianglePos.X = (double)AuraCommonFunction.GetPrivateProfileInt(currentCheck.Name, "TrianglePickerX", 0, AuraHelper.AuraIni) / 1000;
            NewTrianglePos.Y = (double)AuraCommonFunction.GetPrivateProfileInt(currentCheck.Name, "TrianglePickerY", 0, AuraHelper.AuraIni) / 1000;

            hue = (double)AuraCommonFunction.GetPrivateProfileInt(currentCheck.Name, "Hue", 0, AuraHelper.AuraIni) / 1000;
            // Redraws the triangle for the stored hue and moves both pickers, so a later drag
            // continues from the swatch's saved state.
            TriangleCanvas.Source = Colorhelp.RunTriangleUpdaterAsync(hue);

            ColorCanvas.Background = new SolidColorBrush(color);

            CirclePicker.Margin = new Thickness(NewCirclePos.X, NewCirclePos.Y, 0, 0);
            TrianglePicker.Margin = new Thickness(NewTrianglePos.X, NewTrianglePos.Y, 0, 0);
        }

        /// <summary>
        /// Runs after each manual pick so that no swatch stays checked once the colour has changed.
        /// </summary>
        void UnCheckedColor()
        {
            foreach (var item in StandardColorPanel.Children)
            {
                ((CheckBox)item).IsChecked = false;
            }

            foreach (var item in RecentColorPanel.Children)
            {
                ((CheckBox)item).IsChecked = false;
            }
        }
        #endregion

        /// <summary>
        /// Writes the current colour, picker positions and hue into the zone's slot at colorIndex,
        /// which is 1-based and, as in InitialColorAndPosition, no higher than colorCount.
        /// Positions and hue are scaled by 1000 and rounded to fit the integer fields, so 152.5
        /// becomes 152500 and reads back unchanged.
        /// </summary>
        private void SaveZoneColor()
        {
            // Math.Min gives the same capped slot as InitialColorAndPosition; for example,
            // colorIndex 5 with colorCount 3 writes slot 2.
            int index = Math.Min(AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].colorIndex, AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].colorCount);
            AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].zoneColor[index - 1].R = color.R;
            AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].zoneColor[index - 1].G = color.G;
            AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].zoneColor[index - 1].B = color.B;

            AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].CirclePickerX[index - 1] = (int)Math.Round(NewCirclePos.X * 1000);
            AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].CirclePickerY[index - 1] = (int)Math.Round(NewCirclePos.Y * 1000);
            AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].TrianglePickerX[index - 1] = (int)Math.Round(NewTrianglePos.X * 1000);
            AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].TrianglePickerY[index - 1] = (int)Math.Round(NewTrianglePos.Y * 1000);
            AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].Hue[index - 1] = (int)Math.Round(hue * 1000);
        }

        /// <summary>
        /// Pushes the current colour onto the front of the recent list, moving older entries back
        /// by one, and mirrors every moved slot into the INI file. Array slot i is stored in the
        /// section RecentColor(i+1).
        /// </summary>
        private void AddNewRecentColor()
        {
            //Add a new Recent Color and make old color to move enable one by one
            if (AuraHelper.newStandardRecentColor.RecentCount < 10)
            {
                AuraHelper.newStandardRecentColor.RecentCount++;
                AuraCommonFunction.WritePrivateProfileString("Selected", "RecentCount", AuraHelper.newStandardRecentColor.RecentCount.ToString(), AuraHelper.AuraIni);
            }

            // Walks from the back toward the front so that each slot is copied before it is
            // overwritten. With a count that grows from 3 to 4, slots 3←2, 2←1 and 1←0 are copied,
            // and slot 0 is then filled below.
            for (int i = AuraHelper.newStandardRecentColor.RecentCount - 1; i > 0; i--)
            {
                AuraHelper.newStandardRecentColor.IsDefined[i] = 1;
                AuraHelper.newStandardRecentColor.RecentColor[i] = AuraHelper.newStandardRecentColor.RecentColor[i - 1];

                AuraHelper.newStandardRecentColor.RecentCirclePickerX[i] = AuraHelper.newStandardRecentColor.RecentCirclePickerX[i - 1];
                AuraHelper.newStandardRecentColor.RecentCirclePickerY[i] = AuraHelper.newStandardRecentColor.RecentCirclePickerY[i - 1];
                AuraHelper.newStandardRecentColor.RecentTrianglePickerX[i] = AuraHelper.newStandardRecentColor.RecentTrianglePickerX[i - 1];
                AuraHelper.newStandardRecentColor.RecentTrianglePickerY[i] = AuraHelper.newStandardRecentColor.RecentTrianglePickerY[i - 1];
                AuraHelper.newStandardRecentColor.RecentHue[i] = AuraHelper.newStandardRecentColor.RecentHue[i - 1];

                AuraCommonFunction.WritePrivateProfileString("RecentColor" + (i+1), "IsDefined", "1", AuraHelper.AuraIni);
                AuraCommonFunction.WritePrivateProfileString("RecentColor" + (i+1), "R", AuraHelper.newStandardRecentColor.RecentColor[i].R.ToString(), AuraHelper.AuraIni);
                AuraCommonFunction.WritePrivateProfileString("RecentColor" + (i+1), "G", AuraHelper.newStandardRecentColor.RecentColor[i].G.ToString(), AuraHelper.AuraIni);
                AuraCommonFunction.WritePrivateProfileString("RecentColor" + (i+1), "B", AuraHelper.newStandardRecentColor.RecentColor[i].B.ToString(), AuraHelper.AuraIni);

                AuraCommonFunction.WritePrivateProfileString("RecentColor" + (i+1), "CirclePickerX", AuraHelper.newStandardRecentColor.RecentCirclePickerX[i].ToString(), AuraHelper.AuraIni);
                AuraCommonFunction.WritePrivateProfileString("RecentColor" + (i+1), "CirclePickerY", AuraHelper.newStandardRecentColor.RecentCirclePickerY[i].ToString(), AuraHelper.AuraIni);
                AuraCommonFunction.WritePrivateProfileString("RecentColor" + (i+1), "TrianglePickerX", AuraHelper.newStandardRecentColor.RecentTrianglePickerX[i].ToString(), AuraHelper.AuraIni);
                AuraCommonFunction.WritePrivateProfileString("RecentColor" + (i+1), "TrianglePickerY", AuraHelper.newStandardRecentColor.RecentTrianglePickerY[i].ToString(), AuraHelper.AuraIni);
                AuraCommonFunction.WritePrivateProfileString("RecentColor" + (i+1), "Hue", AuraHelper.newStandardRecentColor.RecentHue[i].ToString(), AuraHelper.AuraIni);
            }

            // Slot 0 takes the current colour and its scaled positions and hue, rounded just as in
            // SaveZoneColor and IsEqualsColors so that later exact matches succeed.
            AuraHelper.newStandardRecentColor.IsDefined[0] = 1;
            AuraHelper.newStandardRecentColor.RecentColor[0] = color;

            AuraHelper.newStandardRecentColor.RecentCirclePickerX[0] = (int)Math.Round(NewCirclePos.X * 1000);
            AuraHelper.newStandardRecentColor.RecentCirclePickerY[0] = (int)Math.Round(NewCirclePos.Y * 1000);
            AuraHelper.newStandardRecentColor.RecentTrianglePickerX[0] = (int)Math.Round(NewTrianglePos.X * 1000);
            AuraHelper.newStandardRecentColor.RecentTrianglePickerY[0] = (int)Math.Round(NewTrianglePos.Y * 1000);
            AuraHelper.newStandardRecentColor.RecentHue[0] = (int)Math.Round(hue * 1000);

            AuraCommonFunction.WritePrivateProfileString("RecentColor1", "IsDefined", "1", AuraHelper.AuraIni);
            AuraCommonFunction.WritePrivateProfileString("RecentColor1", "R", AuraHelper.newStandardRecentColor.RecentColor[0].R.ToString(), AuraHelper.AuraIni);
            AuraCommonFunction.WritePrivateProfileString("RecentColor1", "G", AuraHelper.newStandardRecentColor.RecentColor[0].G.ToString(), AuraHelper.AuraIni);
            AuraCommonFunction.WritePrivateProfileString("RecentColor1", "B", AuraHelper.newStandardRecentColor.RecentColor[0].B.ToString(), AuraHelper.AuraIni);
            AuraCommonFunction.WritePrivateProfileString("RecentColor1", "CirclePickerX", AuraHelper.newStandardRecentColor.RecentCirclePickerX[0].ToString(), AuraHelper.AuraIni);
            AuraCommonFunction.WritePrivateProfileString("RecentColor1", "CirclePickerY", AuraHelper.newStandardRecentColor.RecentCirclePickerY[0].ToString(), AuraHelper.AuraIni);
            AuraCommonFunction.WritePrivateProfileString("RecentColor1", "TrianglePickerX", AuraHelper.newStandardRecentColor.RecentTrianglePickerX[0].ToString(), AuraHelper.AuraIni);
            AuraCommonFunction.WritePrivateProfileString("RecentColor1", "TrianglePickerY", AuraHelper.newStandardRecentColor.RecentTrianglePickerY[0].ToString(), AuraHelper.AuraIni);
            AuraCommonFunction.WritePrivateProfileString("RecentColor1", "Hue", ((int)Math.Round(hue * 1000)).ToString(), AuraHelper.AuraIni);
        }

        /// <summary>
        /// Looks for an exact match of the current colour (RGB, both picker positions and hue, with
        /// alpha ignored) in the recent list. If it finds one, that entry moves to the front and
        /// the function returns true, so APPLY adds no duplicate.
        /// </summary>
        bool IsEqualsColors()
        {
            bool Is = false;
            // The search runs from the oldest entry to the newest and stops at the first match, so
            // when entries repeat, the oldest matching one is the one moved.
            for (int i = AuraHelper.newStandardRecentColor.RecentCount - 1; i >= 0; i--)
            {
                // Positions and hue are rounded the same way as when stored, so the integers
                // compare exactly; a hue of 152.5004 rounds to 152500 and matches a stored 152500.
                if (AuraHelper.newStandardRecentColor.RecentColor[i].R == color.R &&
                AuraHelper.newStandardRecentColor.RecentColor[i].G == color.G &&
                AuraHelper.newStandardRecentColor.RecentColor[i].B == color.B &&
                AuraHelper.newStandardRecentColor.RecentCirclePickerX[i] == (int)Math.Round(NewCirclePos.X * 1000) &&
                AuraHelper.newStandardRecentColor.RecentCirclePickerY[i] == (int)Math.Round(NewCirclePos.Y * 1000) &&
                AuraHelper.newStandardRecentColor.RecentTrianglePickerX[i] == (int)Math.Round(NewTrianglePos.X * 1000) &&
                AuraHelper.newStandardRecentColor.RecentTrianglePickerY[i] == (int)Math.Round(NewTrianglePos.Y * 1000) &&
                AuraHelper.newStandardRecentColor.RecentHue[i] == (int)Math.Round(hue * 1000)
                )
                {
                    Is = true;
                    // Only the entries in front of the match move back, and the count stays the
                    // same. From [A, B, C], applying B gives [B, A, C]; a match at slot 0 skips
                    // this loop and only rewrites slot 0.
                    for (int j = i; j > 0; j--)
                    {
                        AuraHelper.newStandardRecentColor.IsDefined[j] = AuraHelper.newStandardRecentColor.IsDefined[j - 1];

                        AuraHelper.newStandardRecentColor.RecentColor[j] = AuraHelper.newStandardRecentColor.RecentColor[j - 1];

                        AuraHelper.newStandardRecentColor.RecentCirclePickerX[j] = AuraHelper.newStandardRecentColor.RecentCirclePickerX[j - 1];
                        AuraHelper.newStandardRecentColor.RecentCirclePickerY[j] = AuraHelper.newStandardRecentColor.RecentCirclePickerY[j - 1];
                        AuraHelper.newStandardRecentColor.RecentTrianglePickerX[j] = AuraHelper.newStandardRecentColor.RecentTrianglePickerX[j - 1];
                        AuraHelper.newStandardRecentColor.RecentTrianglePickerY[j] = AuraHelper.newStandardRecentColor.RecentTrianglePickerY[j - 1];
                        AuraHelper.newStandardRecentColor.RecentHue[j] = AuraHelper.newStandardRecentColor.RecentHue[j - 1];

                        AuraCommonFunction.WritePrivateProfileString("RecentColor" + (j+1), "IsDefined", "1", AuraHelper.AuraIni);
                        AuraCommonFunction.WritePrivateProfileString("RecentColor" + (j+1), "R", AuraHelper.newStandardRecentColor.RecentColor[j].R.ToString(), AuraHelper.AuraIni);
                        AuraCommonFunction.WritePrivateProfileString("RecentColor" + (j+1), "G", AuraHelper.newStandardRecentColor.RecentColor[j].G.ToString(), AuraHelper.AuraIni);
                        AuraCommonFunction.WritePrivateProfileString("RecentColor" + (j+1), "B", AuraHelper.newStandardRecentColor.RecentColor[j].B.ToString(), AuraHelper.AuraIni);

                        AuraCommonFunction.WritePrivateProfileString("RecentColor" + (j+1), "CirclePickerX", AuraHelper.newStandardRecentColor.RecentCirclePickerX[j].ToString(), AuraHelper.AuraIni);
                        AuraCommonFunction.WritePrivateProfileString("RecentColor" + (j+1), "CirclePickerY", AuraHelper.newStandardRecentColor.RecentCirclePickerY[j].ToString(), AuraHelper.AuraIni);
                        AuraCommonFunction.WritePrivateProfileString("RecentColor" + (j+1), "TrianglePickerX", AuraHelper.newStandardRecentColor.RecentTrianglePickerX[j].ToString(), AuraHelper.AuraIni);
                        AuraCommonFunction.WritePrivateProfileString("RecentColor" + (j+1), "TrianglePickerY", AuraHelper.newStandardRecentColor.RecentTrianglePickerY[j].ToString(), AuraHelper.AuraIni);
                        AuraCommonFunction.WritePrivateProfileString("RecentColor" + (j+1), "Hue", AuraHelper.newStandardRecentColor.RecentHue[j].ToString(), AuraHelper.AuraIni);
                    }

                    // The matched entry is written again as slot 0 from the current fields, in
                    // memory and in the RecentColor1 section.
                    AuraHelper.newStandardRecentColor.IsDefined[0] = 1;
                    AuraHelper.newStandardRecentColor.RecentColor[0] = color;

                    AuraHelper.newStandardRecentColor.RecentCirclePickerX[0] = (int)Math.Round(NewCirclePos.X * 1000);
                    AuraHelper.newStandardRecentColor.RecentCirclePickerY[0] = (int)Math.Round(NewCirclePos.Y * 1000);
                    AuraHelper.newStandardRecentColor.RecentTrianglePickerX[0] = (int)Math.Round(NewTrianglePos.X * 1000);
                    AuraHelper.newStandardRecentColor.RecentTrianglePickerY[0] = (int)Math.Round(NewTrianglePos.Y * 1000);
                    AuraHelper.newStandardRecentColor.RecentHue[0] = (int)Math.Round(hue * 1000);

                    AuraCommonFunction.WritePrivateProfileString("RecentColor1", "IsDefined", "1", AuraHelper.AuraIni);
                    AuraCommonFunction.WritePrivateProfileString("RecentColor1", "R", AuraHelper.newStandardRecentColor.RecentColor[0].R.ToString(), AuraHelper.AuraIni);
                    AuraCommonFunction.WritePrivateProfileString("RecentColor1", "G", AuraHelper.newStandardRecentColor.RecentColor[0].G.ToString(), AuraHelper.AuraIni);
                    AuraCommonFunction.WritePrivateProfileString("RecentColor1", "B", AuraHelper.newStandardRecentColor.RecentColor[0].B.ToString(), AuraHelper.AuraIni);
                    AuraCommonFunction.WritePrivateProfileString("RecentColor1", "CirclePickerX", AuraHelper.newStandardRecentColor.RecentCirclePickerX[0].ToString(), AuraHelper.AuraIni);
                    AuraCommonFunction.WritePrivateProfileString("RecentColor1", "CirclePickerY", AuraHelper.newStandardRecentColor.RecentCirclePickerY[0].ToString(), AuraHelper.AuraIni);
                    AuraCommonFunction.WritePrivateProfileString("RecentColor1", "TrianglePickerX", AuraHelper.newStandardRecentColor.RecentTrianglePickerX[0].ToString(), AuraHelper.AuraIni);
                    AuraCommonFunction.WritePrivateProfileString("RecentColor1", "TrianglePickerY", AuraHelper.newStandardRecentColor.RecentTrianglePickerY[0].ToString(), AuraHelper.AuraIni);
                    AuraCommonFunction.WritePrivateProfileString("RecentColor1", "Hue", ((int)Math.Round(hue * 1000)).ToString(), AuraHelper.AuraIni);
                    break;
                }
            }

            return Is;
        }

        /// <summary>
        /// The recent list is updated before the zone is saved, and SaveIf is set before Close so
        /// that ShowSetting, which resumes once the window closes, returns true.
        /// </summary>
        private void APPLYBtn_Click(object sender, RoutedEventArgs e)
        {
            if (!IsEqualsColors())
                AddNewRecentColor();

            SaveZoneColor();

            SaveIf = true;
            this.Close();
        }
    }
}
