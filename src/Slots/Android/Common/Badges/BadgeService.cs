/*
 * Keeps the app-icon badge count in settings storage and pushes it to the home launcher through a
 * manager chosen for that launcher. Callers get the single shared instance through GetInstance.
 * Increment and reset both end in ApplyBadgeCount, which is async void: callers return before the
 * badge changes, and failures are only logged. One static semaphore serialises the
 * read-modify-write of the stored count. The new count is saved only after the manager reports
 * success.
 */
using System;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using XLog;

namespace Slots.Android.Common.Badges
{
    public class BadgeService : IBadgeService
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(BadgeService));

        /// <summary>
        /// Settings key under which the last successfully applied count is stored.
        /// </summary>
        private const string BadgeCountKey = "badge_icon_amount";

        /// <summary>
        /// Longest time ApplyBadgeCount waits for the semaphore.
        /// </summary>
        private readonly TimeSpan _timeOut = TimeSpan.FromSeconds(20);

        private readonly BadgeManagersFactory _badgeManagersFactory;
        private readonly SettingsStorage _settingsStorage;
        private readonly Context _appContext;

        /// <summary>
        /// Created on the first GetInstance call; the context from that call is kept for every
        /// later one.
        /// </summary>
        private static IBadgeService _badgeService;
        private static readonly object _lockObject = new object();
        /// <summary>
        /// One permit, shared by all instances and callers.
        /// </summary>
        private static readonly SemaphoreSlim semphoreSlim = new SemaphoreSlim(1, 1);

        public static IBadgeService GetInstance(Context context)
        {
            // Double-checked locking: the lock is taken only while the instance is still unset,
            // and the check is repeated inside it so only one instance is created.
            if (_badgeService == null)
            {
                lock (_lockObject)
                {
                    if (_badgeService == null)
                    {
                        _badgeService = new BadgeService(context);
                    }
                }
            }

            return _badgeService;
        }

        public void IncrementBadgeCount()
        {
            // If the storage read fails, the count stays 0, so this increment shows 1.
            var badgeCount = 0;

            try
            {
                badgeCount = GetBadgeCountFromSettings();
            }
            catch (Exception ex)
            {
                Log.Error("Failed to read settings from storage", ex);
            }

            // Passing true asks ApplyBadgeCount to add one, based on a fresh read made under the
            // semaphore.
            ApplyBadgeCount(badgeCount, true);
        }

        public void ResetBadgeCount()
        {
            // Zero clears the badge and is saved as 0 once the manager reports success.
            ApplyBadgeCount(0);
        }

        private BadgeService(Context context)
        {
            _badgeManagersFactory = new BadgeManagersFactory();
            _settingsStorage = SettingsStorage.GetStorage(context);
            _appContext = context;
        }

        private async void ApplyBadgeCount(int badgeCount, bool incrementValue = false)
        {
            try
            {
                // A negative count is ignored without touching the launcher or storage.
                if (badgeCount < 0)
                {
                    return;
                }

                // Null when the app has no launch intent or no default home launcher is set;
                // nothing is applied in either case.
                var launcherInfo = InitializeLauncherInfo(_appContext);

                if (launcherInfo == null)
                {
                    return;
                }

                // A first value, replaced under the semaphore when incrementing: a stored 3
                // becomes 4.
                var badgeCountValue = incrementValue ? ++badgeCount : badgeCount;
                var activityName = launcherInfo.Item2;
                var launcherName = launcherInfo.Item1;

                // A new manager is created on every call, from the current launcher package name.
                var currentBadgeManager = _badgeManagersFactory.CreateBadgeManager(launcherName);

                var isLockAcquired = false;

                try
                {
                    // WaitAsync returns false when the timeout runs out; isLockAcquired records
                    // whether a release is owed.
                    isLockAcquired = await semphoreSlim.WaitAsync(_timeOut);

                    if (incrementValue)
                    {
                        // Read the stored value again while holding the semaphore, so each increment
                        // builds on the last saved count.
                        try
                        {
                            badgeCountValue = GetBadgeCountFromSettings() + 1;
                        }
                        catch (Exception ex)
                        {
                            Log.Error("Failed to read settings from storage", ex);
                        }
                    }

                    // Only a successful set is saved. If the manager returns false, the stored
                    // count is unchanged, and the next increment starts from the old value.
                    if (await currentBadgeManager.SetBadgeCount(_appContext, activityName, badgeCountValue))
                    {
                        SaveBadgeCountInSettings(badgeCountValue);
                    }
                }
                finally
                {
                    // Releasing only when acquired keeps the semaphore's count at no more than
                    // one.
                    if (isLockAcquired)
                    {
                        semphoreSlim.Release();
                    }
                }
            }
            catch (Exception ex)
            {
                // Everything is caught here because an exception leaving an async void method
                // cannot be observed by its caller.
                Log.Error("Failed to apply badge count", ex);
            }
        }

        /// <summary>
        /// Returns the default home launcher's package name paired with this app's launch
        /// component, or null when either cannot be found.
        /// </summary>
        private Tuple<string, ComponentName> InitializeLauncherInfo(Context context)
        {
            var launchIntent = context.PackageManager.GetLaunchIntentForPackage(context.PackageName);

            if (launchIntent == null)
            {
                return null;
            }

            var componentName = launchIntent.Component;

            var homeIntent = new Intent(Intent.ActionMain);
            homeIntent.AddCategory(Intent.CategoryHome);

            // Resolves which activity handles the home action by default, which is the current
            // launcher.
            var resolveInfo = context.PackageManager.ResolveActivity(homeIntent, PackageInfoFlags.MatchDefaultOnly);

            // When no default launcher is chosen, the system resolves to its chooser activity,
            // whose name contains "resolver". No launcher can be matched then.
            if (resolveInfo == null || resolveInfo.ActivityInfo.Name.ToLower().Contains("resolver"))
            {
                return null;
            }

            return new Tuple<string, ComponentName>(resolveInfo.ActivityInfo.PackageName, componentName);
        }

        private void SaveBadgeCountInSettings(int badgeCount)
        {
            _settingsStorage.Put(BadgeCountKey, badgeCount);
        }

        private int GetBadgeCountFromSettings()
        {
            return _settingsStorage.Get(BadgeCountKey, 0);
        }
    }
}
