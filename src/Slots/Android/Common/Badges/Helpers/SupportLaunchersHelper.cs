using System;
using System.Collections.Generic;
using System.Linq;
using Slots.Android.Common.Badges.Managers;

namespace Slots.Android.Common.Badges.Helpers
{
    /// <summary>
    /// Finds the badge manager for a launcher package among the launcher families that have one; null for any
    /// other launcher, which leaves the choice to the phone's manufacturer.
    /// </summary>
    public class SupportLaunchersHelper
    {
        private readonly Lauchers _lauchers = new Lauchers();

        public Type GetManagerTypeBySupportLauncher(string launcherName)
        {
            var families = new List<Tuple<IList<string>, Type>>
            {
                Tuple.Create(_lauchers.Adw, typeof(AdwBadgeManager)),
                Tuple.Create(_lauchers.Asus, typeof(AsusBadgeManager)),
                Tuple.Create(_lauchers.Nova, typeof(NovaBadgeManager)),
                Tuple.Create(_lauchers.Vivo, typeof(VivoBadgeManager)),
                Tuple.Create(_lauchers.Zuk, typeof(ZukBadgeManager)),
            };
            return families.FirstOrDefault(f => f.Item1.Contains(launcherName))?.Item2;
        }
    }
}
