/*
 * Lists launcher package names grouped by launcher family, one property per family. Every read
 * builds a new collection. Arrays returned as IList are fixed-size, so adding to one throws. Two
 * groups are empty lists, so no package name maps to them.
 */
using System.Collections.Generic;

namespace Slots.Android.Common.Badges.Helpers
{
    public class Lauchers
    {
        public IList<string> Adw => new[] { "org.adw.launcher", "org.adwfreak.launcher" };

        public IList<string> Apex => new[] { "com.anddoes.launcher" };

        public IList<string> Asus => new[] { "com.asus.launcher" };

        public IList<string> Default => new List<string>();

        public IList<string> Everything => new[] { "me.everything.launcher" };

        public IList<string> Htc => new[] { "com.htc.launcher" };

        public IList<string> Huawei => new[] { "com.huawei.android.launcher" };

        public IList<string> Nova => new[] { "com.teslacoilsw.launcher" };

        public IList<string> Samsung => new[]
        {
            "com.sec.android.app.launcher",
            "com.sec.android.app.twlauncher"
        };

        public IList<string> Sony => new[]
        {
            "com.sonyericsson.home",
            "com.sonymobile.home"
        };

        public IList<string> Vivo => new[] { "com.vivo.launcher" };

        public IList<string> Zte => new List<string>();

        public IList<string> Zuk => new[] { "com.zui.launcher" };
    }
}
