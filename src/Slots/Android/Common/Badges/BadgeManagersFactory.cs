/*
 * Chooses a badge manager for the current home launcher. It first asks SupportLaunchersHelper for
 * a manager type that matches the launcher package name and creates that type by reflection. If
 * there is no match, or creation fails, it picks a manager from the device manufacturer string.
 * The manufacturer switch ends in a default manager, so the result is never null.
 */
using System;
using XLog;
using Slots.Android.Common.Badges.Helpers;
using Slots.Android.Common.Badges.Managers;

namespace Slots.Android.Common.Badges
{
    public class BadgeManagersFactory
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(BadgeManagersFactory));
        private readonly SupportLaunchersHelper _supportLaunchersHelper;

        public BadgeManagersFactory()
        {
            _supportLaunchersHelper = new SupportLaunchersHelper();
        }

        public IBadgeManager CreateBadgeManager(string launcherName)
        {
            // Null when the helper knows no manager for this launcher name.
            var compatibleLauncherType = _supportLaunchersHelper.GetManagerTypeBySupportLauncher(launcherName);

            IBadgeManager badgeManager = null;

            try
            {
                if (compatibleLauncherType != null)
                {
                    // Needs a public parameterless constructor. Any exception is logged, and the
                    // manufacturer fallback is used.
                    badgeManager = (IBadgeManager) Activator.CreateInstance(compatibleLauncherType);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Failed to create provider instance", ex);
            }

            // A null here, from no match or a failed creation, sends the choice to the
            // manufacturer switch.
            return badgeManager ?? GetBadgeManagerByManufacturer();
        }

        private IBadgeManager GetBadgeManagerByManufacturer()
        {
            IBadgeManager badgeManager;

            // This is an exact, case-sensitive comparison against the constants. Any other value
            // gets the default manager.
            switch (global::Android.OS.Build.Manufacturer)
            {
                case PhoneManufacturer.Zte:
                    badgeManager = new ZteBadgeManager();
                    break;
                case PhoneManufacturer.Vivo:
                    badgeManager = new VivoBadgeManager();
                    break;
                case PhoneManufacturer.Zuk:
                    badgeManager = new ZukBadgeManager();
                    break;
                default:
                    badgeManager = new DefaultBadgeManager();
                    break;
            }

            return badgeManager;
        }
    }
}
