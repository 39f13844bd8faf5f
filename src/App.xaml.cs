/*
 * Builds the main window at startup, fills its nine brush fields from the stored color settings,
 * and then shows it. On exit it copies colors from the window back into settings and saves them.
 * ResetPreferences is static and works on the settings object alone, so it can run without a
 * window and does not touch mainWindow's brushes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Scully.classes;
using ColorConverter = Scully.classes.ColorConverter;

namespace Scully
{
    public partial class App : Application
    {
        public Boolean changesPending = false;
        public MainWindow mainWindow;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // The window must exist before LoadPreferences, which writes straight into its fields.
            // Show comes last so the brushes are already set when the window first appears.
            mainWindow = new MainWindow();
            LoadPreferences();
            mainWindow.Show();
           
        }
        
        private void LoadPreferences()
        {
            var mw = mainWindow;
            // Each stored color goes through ToMediaColor and is wrapped in a new SolidColorBrush,
            // so every window field gets its own brush object.
            mw.brushWindowBg = new SolidColorBrush(ColorConverter.ToMediaColor(Scully.Properties.Settings.Default.brushWindowBg));
            mw.brushCanvasFg = new SolidColorBrush(ColorConverter.ToMediaColor(Scully.Properties.Settings.Default.brushCanvasFg));
            mw.brushCanvasBg = new SolidColorBrush(ColorConverter.ToMediaColor(Scully.Properties.Settings.Default.brushCanvasBg));
            mw.brushCanvasHighlight = new SolidColorBrush(ColorConverter.ToMediaColor(Scully.Properties.Settings.Default.brushCanvasHighlight));
            mw.brushCanvasHighlightFg = new SolidColorBrush(ColorConverter.ToMediaColor(Scully.Properties.Settings.Default.brushCanvasHighlightFg));
            mw.brushCanvasBounds = new SolidColorBrush(ColorConverter.ToMediaColor(Scully.Properties.Settings.Default.brushCanvasBounds));
            mw.brushCaret = new SolidColorBrush(ColorConverter.ToMediaColor(Scully.Properties.Settings.Default.brushCaret));
            mw.brushInfobarFg = new SolidColorBrush(ColorConverter.ToMediaColor(Scully.Properties.Settings.Default.brushInfobarFg));
            mw.brushInfobarBg = new SolidColorBrush(ColorConverter.ToMediaColor(Scully.Properties.Settings.Default.brushInfobarBg));
        }

        public static void ResetPreferences()
        {
            var prefs = Scully.Properties.Settings.Default;
            // Reset restores every setting to its declared default. The lines below then copy each
            // *Default companion into its live setting and set the three display flags explicitly.
            prefs.Reset();

            prefs.fontsizeCanvas = prefs.fontsizeCanvasDefault;
            prefs.fontsizeInfobar = prefs.fontsizeInfobarDefault;

            prefs.useSystemCaret = false;
            prefs.displayPageBounds = false;
            prefs.displayInfoBar = true;

            prefs.brushWindowBg = prefs.brushWindowBgDefault;
            prefs.brushCanvasFg = prefs.brushCanvasFgDefault;
            prefs.brushCanvasBg = prefs.brushCanvasBgDefault;
            prefs.brushCanvasHighlight = prefs.brushCanvasHighlightDefault;
            prefs.brushCanvasHighlightFg = prefs.brushCanvasHighlightFgDefault;
            prefs.brushCanvasBounds = prefs.brushCanvasBoundsDefault;
            prefs.brushCaret = prefs.brushCaretDefault;
            prefs.brushInfobarFg = prefs.brushInfobarFgDefault;
            prefs.brushInfobarBg = prefs.brushInfobarBgDefault;
        }

        private void WritePreferences()
        {
            var mw = mainWindow;
            // Writes the window background and the canvas foreground and background back in
            // System.Drawing form, the reverse of the conversion in LoadPreferences.
            Scully.Properties.Settings.Default.brushWindowBg = ColorConverter.ToDrawingColor(mw.brushWindowBg.Color);
            Scully.Properties.Settings.Default.brushCanvasFg = ColorConverter.ToDrawingColor(mw.brushCanvasFg.Color);
            Scully.Properties.Settings.Default.brushCanvasBg = ColorConverter.ToDrawingColor(mw.brushCanvasBg.Color);
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            // Writing comes before Save so the colors copied from the window are part of what gets
            // persisted.
            WritePreferences();
            Scully.Properties.Settings.Default.Save();
        }
    }
}
