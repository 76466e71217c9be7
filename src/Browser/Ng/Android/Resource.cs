#pragma warning disable 1591

namespace Browser.Ng.Android
{
    /// <summary>
    /// The resource ids of the Browser.Ng Android library, which the app's Resource.UpdateIdValues sets to the app's own ids at start.
    /// </summary>
    public partial class Resource
    {
        public partial class Drawable
        {
            public static int browser_close = 0x7f060054;
        }

        public partial class Id
        {
            public static int browserLayout = 0x7f070023;
            public static int closeBtn = 0x7f070034;
            public static int webView = 0x7f07009e;
        }

        public partial class Layout
        {
            public static int browser_dialog = 0x7f09001e;
        }
    }
}
