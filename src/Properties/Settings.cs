/*
 * The editor's preferences, kept by ApplicationSettingsBase: user-scope values are read at start and
 * saved on exit, application-scope *Default values are the read-only factory settings.
 */
using System.Configuration;
using System.Drawing;

namespace Scully.Properties
{
    /// <summary>
    /// Each property reads and writes through the base class's string indexer, and the key must
    /// match the property's own name, because the settings provider registers every attributed
    /// property under that name; a mismatched key compiles but fails when it is used.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// The static initializer runs once, and Synchronized wraps that single instance so calls
        /// from different threads are serialized; every caller therefore shares one object and one
        /// set of values.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Gives back the instance built above, so a change made through it is seen by every later
        /// reader in the process.
        /// </summary>
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        // colours
        [UserScopedSetting, DefaultSettingValue("DimGray")]
        public Color brushWindowBg
        {
            // The indexer returns object, so the cast unboxes the Color that the property's type
            // converter built from the named default, DimGray here, or from the value saved for
            // the user.
            get { return (Color)this["brushWindowBg"]; }
            // Setting only changes the value held in memory; the user's stored copy changes once
            // Save is called on this instance.
            set { this["brushWindowBg"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("Black")]
        public Color brushCanvasFg
        {
            get { return (Color)this["brushCanvasFg"]; }
            set { this["brushCanvasFg"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("WhiteSmoke")]
        public Color brushCanvasBg
        {
            get { return (Color)this["brushCanvasBg"]; }
            set { this["brushCanvasBg"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("SkyBlue")]
        public Color brushCanvasHighlight
        {
            // Like the other colour defaults, the text "SkyBlue" must be a name the Color
            // converter knows, or reading the value fails.
            get { return (Color)this["brushCanvasHighlight"]; }
            set { this["brushCanvasHighlight"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("Black")]
        public Color brushCanvasHighlightFg
        {
            get { return (Color)this["brushCanvasHighlightFg"]; }
            set { this["brushCanvasHighlightFg"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("DarkGray")]
        public Color brushCanvasBounds
        {
            get { return (Color)this["brushCanvasBounds"]; }
            set { this["brushCanvasBounds"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("DarkOrange")]
        public Color brushCaret
        {
            get { return (Color)this["brushCaret"]; }
            set { this["brushCaret"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("White")]
        public Color brushInfobarFg
        {
            get { return (Color)this["brushInfobarFg"]; }
            set { this["brushInfobarFg"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("DimGray")]
        public Color brushInfobarBg
        {
            get { return (Color)this["brushInfobarBg"]; }
            set { this["brushInfobarBg"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("WhiteSmoke")]
        public Color brushDialogBg
        {
            get { return (Color)this["brushDialogBg"]; }
            set { this["brushDialogBg"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("Black")]
        public Color brushDialogFg
        {
            get { return (Color)this["brushDialogFg"]; }
            set { this["brushDialogFg"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("SteelBlue")]
        public Color brushDialogEmphasis
        {
            get { return (Color)this["brushDialogEmphasis"]; }
            set { this["brushDialogEmphasis"] = value; }
        }

        // default colours
        [ApplicationScopedSetting, DefaultSettingValue("DimGray")]
        public Color brushWindowBgDefault
        {
            // Application-scoped properties have no setter, and the base class does not write them
            // back when saving, so each keeps its declared default unless the application's config
            // file overrides it; the names given match the matching user settings, DimGray here as
            // for brushWindowBg.
            get { return (Color)this["brushWindowBgDefault"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("Black")]
        public Color brushCanvasFgDefault
        {
            get { return (Color)this["brushCanvasFgDefault"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("WhiteSmoke")]
        public Color brushCanvasBgDefault
        {
            get { return (Color)this["brushCanvasBgDefault"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("SkyBlue")]
        public Color brushCanvasHighlightDefault
        {
            get { return (Color)this["brushCanvasHighlightDefault"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("Black")]
        public Color brushCanvasHighlightFgDefault
        {
            get { return (Color)this["brushCanvasHighlightFgDefault"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("DarkGray")]
        public Color brushCanvasBoundsDefault
        {
            get { return (Color)this["brushCanvasBoundsDefault"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("DarkOrange")]
        public Color brushCaretDefault
        {
            get { return (Color)this["brushCaretDefault"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("White")]
        public Color brushInfobarFgDefault
        {
            get { return (Color)this["brushInfobarFgDefault"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("DimGray")]
        public Color brushInfobarBgDefault
        {
            get { return (Color)this["brushInfobarBgDefault"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("WhiteSmoke")]
        public Color brushDialogBgDefault
        {
            get { return (Color)this["brushDialogBgDefault"]; }
        }

        // font sizes
        [UserScopedSetting, DefaultSettingValue("16")]
        public int fontsizeCanvas
        {
            // The cast to int unboxes exactly, so the stored value must be an int; the default
            // text "16" becomes one because the property is declared as int.
            get { return (int)this["fontsizeCanvas"]; }
            set { this["fontsizeCanvas"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("12")]
        public int fontsizeInfobar
        {
            get { return (int)this["fontsizeInfobar"]; }
            set { this["fontsizeInfobar"] = value; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("16")]
        public int fontsizeCanvasDefault
        {
            // Same 16 as fontsizeCanvas, read-only like the other Default values.
            get { return (int)this["fontsizeCanvasDefault"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("12")]
        public int fontsizeInfobarDefault
        {
            get { return (int)this["fontsizeInfobarDefault"]; }
        }

        // display
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool useSystemCaret
        {
            // The defaults "False" and "True" are turned into bool values by the property type's
            // converter, so they must be spelled as bool parsing accepts them.
            get { return (bool)this["useSystemCaret"]; }
            set { this["useSystemCaret"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool displayPageBounds
        {
            get { return (bool)this["displayPageBounds"]; }
            set { this["displayPageBounds"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool displayInfoBar
        {
            // Of the three display flags here, this is the only one that starts as true.
            get { return (bool)this["displayInfoBar"]; }
            set { this["displayInfoBar"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("relative")]
        public string pageWidthMode
        {
            // Held as plain text, not as the PageWidthMode enum; the default is lower-case while
            // the enum's names begin with a capital.
            get { return (string)this["pageWidthMode"]; }
            set { this["pageWidthMode"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("50")]
        public double pageWidthRelative
        {
            // The default text "50" becomes the double 50.0; the value is stored whatever
            // pageWidthMode holds, since this class does not link the two.
            get { return (double)this["pageWidthRelative"]; }
            set { this["pageWidthRelative"] = value; }
        }
    }
}
