/*
 * Holds application-wide name and version constants, with the version read from the App assembly
 * when the type is initialized.
 */
using System;

namespace Scully
{
    public class AppGlobals
    {


        public static readonly String appNameShort = "Scully";
        public static readonly String appNameLong = "Scully Text Editor";
        public static readonly String appNameInternal = "scully";
        public static readonly String appCreator = "NormeTia";

        public static readonly String appVersion = typeof(App).Assembly.GetName().Version.ToString();
        public static readonly String appYear = "2016";
        public static readonly bool appIsBeta = true;

        public static String appVersionShort()
        {
            // Keeps everything before the second dot, so a four-part version a.b.c.d becomes a.b.
            var first = appVersion.IndexOf(".");
            var second = appVersion.IndexOf(".", first+1);
            return appVersion.Substring(0, second);
        }

    }
}
