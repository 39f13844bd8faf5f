/*
 * Sizes the editor TextBox as a page inside the window. Width is a fraction of the window width,
 * clamped to 0.1–0.99; height is clamped between 100 and the window height minus the top and
 * bottom margins. The constructor reads the width and its mode from settings, and both are written
 * back whenever the width or the dimensions change. Callers adjust values with SetWidth, SetHeight
 * or ChangeWidthInPx, then call UpdateDimensions to apply them to the TextBox.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Scully
{
    public class ScPage
    {
        private double pageWidth, pageHeight;
        private double marginTop, marginBottom, marginLeft, marginRight;
        private double pageWidthMinimum = 0.1;
        private double pageWidthMaximum = 0.99;
        private double pageHeightMinimum = 100;
        private double pageHeightMaximum;
        private ScullyCaret caret;
        public Text text;
        private System.Windows.Controls.TextBox textbox;
        private System.Windows.Window window;
        private PageWidthMode widthMode;

        public ScPage(System.Windows.Controls.TextBox textbox_, System.Windows.Window window_)
        {
            textbox = textbox_;
            window = window_;
            // Creating Text sets the TextBox text to an empty string.
            text = new Text(textbox_);
            pageHeight = textbox_.Height;
            marginTop = 10;
            marginBottom = 10;
            // The margins must be set before this line, because the maximum height subtracts them.
            pageHeightMaximum = GetMaxHeight();

            GetWidthModeFromSettings();
            GetWidthFromSettings();
            ResetHeight();
            UpdateMargins();
            UpdateAppearance();
            UpdateDimensions();
        }

        /// <summary>
        /// Arguments come in the order value, maximum, minimum. The minimum is checked first, so it
        /// wins when the window is too small: a maximum of 60 with a minimum of 100 yields 100.
        /// </summary>
        private double Clamp(double valueToLegalize, double maximum, double minimum)
        {
            if (valueToLegalize < minimum) {
                return minimum;
            } else if (valueToLegalize > maximum) {
                return maximum;
            }
            return valueToLegalize;
        }

        private double RelativeFromPixels(double valueInPixels)
        {
            // Converts a pixel delta to a width fraction: 50 px in a 1000 px window is 0.05.
            return (valueInPixels / window.Width);
        }

        private void GetWidthModeFromSettings()
        {
            var setting = Properties.Settings.Default.pageWidthMode;
            setting = setting.Trim();
            // Unknown or empty setting values fall back to Relative.
            switch (setting.ToLower())
            {
                case ("relative"):
                    widthMode = PageWidthMode.Relative;
                    break;
                case ("fixed"):
                    widthMode = PageWidthMode.Fixed;
                    break;
                default:
                    widthMode = PageWidthMode.Relative;
                    break;
            }
        }

        private void SetWidthModeInSettings()
        {
            switch (widthMode)
            {
                case (PageWidthMode.Relative):
                    Properties.Settings.Default.pageWidthMode = "relative";
                    break;
                case (PageWidthMode.Fixed):
                    Properties.Settings.Default.pageWidthMode = "fixed";
                    break;
                default:
                    Properties.Settings.Default.pageWidthMode = "relative";
                    break;
            }
        }

        private void GetWidthFromSettings()
        {
            // The setting is a percentage, so 75 becomes 0.75 before clamping.
            double setting = Properties.Settings.Default.pageWidthRelative * 0.01;
            SetWidth(setting);
        }

        private void SetWidthInSettings()
        {
            Properties.Settings.Default.pageWidthRelative = (pageWidth * 100);
        }

        public double GetHeight()
        {
            pageHeight = textbox.Height;
            return pageHeight;
        }

        public double GetMaxHeight()
        {
            return window.Height - marginBottom - marginTop;
        }

        private void UpdateMargins()
        {
            // For a pageWidth of 0.5 this gives 0.75 on each side.
            double marginHorizontal = 1 - (pageWidth / 2);
            marginLeft = marginHorizontal;
            marginRight = marginHorizontal;

        }

        public void UpdateAppearance()
        {

        }

        public void UpdateDimensions()
        {
            // Width is the fraction times the current window width, e.g. 0.5 × 1000 = 500. The
            // fraction is what gets stored, not the pixel width.
            textbox.Width = window.Width * pageWidth;
            textbox.Height = pageHeight;
            textbox.Margin = new Thickness(marginLeft, marginTop, marginRight, marginBottom);

            GetHeight();
            SetWidthInSettings();
            SetWidthModeInSettings();
        }

        public double GetWidth()
        {
            return pageWidth;
        }

        public void ResetHeight()
        {
            SetHeight(GetMaxHeight());
        }

        public void SetHeight(double newHeight)
        {
            pageHeight = Clamp(newHeight, GetMaxHeight(), pageHeightMinimum);
        }

        public void SetWidth(double newWidth)
        {
            pageWidth = Clamp(newWidth, pageWidthMaximum, pageWidthMinimum);
            SetWidthInSettings();
        }

        public void ChangeWidthInPx(double change)
        {
            // Only Relative mode changes the width; in Fixed mode the call does nothing. The new
            // width is not applied to the TextBox until UpdateDimensions runs.
            switch (widthMode)
            {
                case (PageWidthMode.Relative):
                    SetWidth(pageWidth + RelativeFromPixels(change));
                    break;
            }
        }
    }
}
