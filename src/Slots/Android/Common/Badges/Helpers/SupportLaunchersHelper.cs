using System;
using System.Collections.Generic;
using System.Linq;
using Slots.Android.Common.Badges.Managers;

namespace Slots.Android.Common.Badges.Helpers
{
    /// <summary>
    /// Finds the badge manager for a launcher package. Launchers of a family without its own
    /// manager give null, and the manager is then chosen by manufacturer.
    /// </summary>
    public class SupportLaunchersHelper
    {
        private readonly IList<Tuple<IList<string>, Type>> _managers;

        public SupportLaunchersHelper()
        {
            var launchers = new Lauchers();
            _managers = new List<Tuple<IList<string>, Type>>
            {
                Tuple.Create(launchers.Adw, typeof(AdwBadgeManager)),
                Tuple.Create(launchers.Asus, typeof(AsusBadgeManager)),
                Tuple.Create(launchers.Nova, typeof(NovaBadgeManager)),
                Tuple.Create(launchers.Vivo, typeof(VivoBadgeManager)),
                Tuple.Create(launchers.Zuk, typeof(ZukBadgeManager)),
            };
        }

        public Type GetManagerTypeBySupportLauncher(string launcherName)
        {
            return _managers.FirstOrDefault(m => m.Item1.Contains(launcherName))?.Item2;
        }
    }
}
