/*
 * Bridges the IxroLix SDK to the game's IIxroLixWidget interface. AndroidIxroLixWidget subclasses
 * the SDK object and forwards every dispatched event to Pass before the SDK handles it.
 * InitializeAsync creates that object on first use, subscribes Pass and starts the SDK init. It
 * returns a task that Pass completes with the mapped status on a received event, or with null on
 * an error event. Status reads map the SDK response data to TrsStatus and give null while data is
 * missing.
 */
using System;
using System.Threading.Tasks;
using Android.Runtime;
using ZALVETIA.Common.Managers.TotalRewardSocial;
using ZALVETIA.Common.Notifications;
using Com.Galsazo.Events;
using Slots.Common.Managers.TotalRewardSocial;
using XLog;
using Object = Java.Lang.Object;

namespace BrivaRix.Android
{
    using IIxroLixWidget = ZALVETIA.Common.Managers.TotalRewardSocial.IIxroLixWidget;

    /// <summary>
    /// Adapts the IxroLix SDK widget to IIxroLixWidget. SDK events complete the init task and
    /// raise StatusChanged, DataUpdated and PopupClosed.
    /// </summary>
    public class IxroLixWidget : Object, IEventCallback, IIxroLixWidget
    {
        private static Logger Logger = LogManager.Default.GetLogger(typeof(IxroLixWidget).Name);

        private readonly string _telraniaRewardPlatformId;

        private AndroidIxroLixWidget _ixroLix;
        /// <summary>
        /// Replaced on each InitializeAsync. Events complete only the current one, and once it has
        /// a result TrySetResult ignores later events.
        /// </summary>
        private TaskCompletionSource<TrsStatus> _iniTaskCompletionSource = new TaskCompletionSource<TrsStatus>();

        public IxroLixWidget(string telraniaRewardPlatformId)
        {
            _telraniaRewardPlatformId = telraniaRewardPlatformId;
        }

        public event Action StatusChanged = () => { };
        public event Action DataUpdated = () => { };

        /// <summary>
        /// Dispatches on the event type string; unknown types are ignored.
        /// </summary>
        public void Pass(Event e)
        {
            Logger.Debug($"Pass event {e.Type}");
            switch (e.Type)
            {
                case "IxroLixEvent.received":

                    // The init task gets the mapped status even when it is null; DataUpdated fires
                    // only when there is a status.
                    var s = ToTotalRewardStatus();
                    _iniTaskCompletionSource.TrySetResult(s);
                    if (s != null)
                    {
                        DataUpdated.Invoke();
                    }

                    break;
                case "IxroLixEvent.statusChange":
                    StatusChanged.Invoke();
                    break;
                case "IxroLixEvent.error":
                    // Completes init with null rather than faulting it, so awaiting callers get no
                    // status instead of an exception. An error after a received event changes
                    // nothing.
                    _iniTaskCompletionSource.TrySetResult(null);
                    break;
                case "IxroLixPopupEvent.dataReceived":
                    // Only a popup data event whose text equals the close marker raises
                    // PopupClosed, which may have no subscribers.
                    if (e.Data.ToString() == "IxroLixPopupEvent.close")
                    {
                        PopupClosed?.Invoke();
                    }
                    break;
                default:
                    break;
            }
        }

        private long TryGetLevelUpStatusPoints()
        {
            try
            {
                // Any exception in this chain, such as from a null AppRewards, is logged and gives
                // 0, so the status can still be built.
                return _ixroLix.IxroLixResponseData.AppRewards.LevelUpStatusPoints;
            }
            catch (Exception e)
            {
                Logger.Error("Error getting IxroLixResponseData.AppRewards.LevelUpStatusPoints", e);
                return 0;
            }
        }

        public void OpenPopup(string deepLink = null)
        {
            Logger.Debug("OpenPopup");
            // The activity comes from MainApplication, which MainActivity fills on create and
            // resume and empties on pause and destroy. While the slot is empty the popup is not
            // opened.
            var app = global::Android.App.Application.Context as MainApplication;
            if (app != null && app.MainActivity != null)
            {
                Logger.Debug($"OpenPopup opening...");
                _ixroLix.OpenPopup(app.MainActivity, deepLink);
            }
        }

        public event Action PopupClosed;

        public Task<TrsStatus> InitializeAsync(string trUrl, string appKey, string userId, string sessionId, string currency)
        {
            // A new source for each call, so a repeated init waits for its own event instead of
            // reusing an earlier result.
            _iniTaskCompletionSource = new TaskCompletionSource<TrsStatus>();
            // The SDK object and its Pass subscription are created once and reused by later inits,
            // so Pass is subscribed only once.
            if (_ixroLix == null)
            {
                _ixroLix = new AndroidIxroLixWidget();
                _ixroLix.OnEvent += Pass;
            }

            _ixroLix.Init(trUrl, appKey, userId, sessionId, "USD", _telraniaRewardPlatformId, "en");
            Logger.Debug($"InitWithUrl {trUrl}, {userId}");

            return _iniTaskCompletionSource.Task;
        }

        /// <summary>
        /// Rebuilt from the SDK's latest data on every read, not cached.
        /// </summary>
        public TrsStatus CurrentStatus
        {
            get
            {
                return ToTotalRewardStatus();
            }
        }

        private TrsStatus ToTotalRewardStatus()
        {
            try
            {
                // A missing SDK object, response or status means there is no status yet.
                if(_ixroLix == null || _ixroLix.IxroLixResponseData == null || _ixroLix.IxroLixResponseData.Status == null)
                {
                    return null;
                }

                // StatusId is cast straight to TrsStatusType, and C# does not check the value, so
                // a StatusId of 7 becomes (TrsStatusType)7 whether or not that member exists.
                // Enabled is always true here.
                return new TrsStatus
                {
                    Enabled = true,
                    Status = (TrsStatusType)_ixroLix.IxroLixResponseData.Status.StatusId,
                    StatusPoints = _ixroLix.IxroLixResponseData.Status.StatusPoints,
                    TrAccountId = _ixroLix.IxroLixResponseData.Status.TrAccountId,
                    TrEnabled = _ixroLix.IxroLixResponseData.Status.TrEnabled,
                    LevelUpStatusPoints = TryGetLevelUpStatusPoints(),
                };
            }
            catch (Exception e)
            {
                Logger.Warn("ToTotalRewardStatus", e);
            }

            return null;
        }

        public int GetStatusPointsForAmount(double amount)
        {
            // The amount is narrowed to float before the SDK call, so a double such as 0.1 reaches
            // the SDK as the nearest float. The SDK object exists only after InitializeAsync.
            var result = _ixroLix.ExchangeRate.GetStatusPointsForAmount((float) amount);
            Logger.Debug($"GetStatusPointsForAmount({amount})={result}");
            return result;
        }

        public int GetRewardCreditsForAmount(double amount)
        {
            var result = _ixroLix.ExchangeRate.GetRewardCreditsForAmount((float) amount);
            Logger.Debug($"GetRewardCreditsForAmount({amount})={result}");
            return result;
        }

        public void RefreshData()
        {
            Logger.Debug("RefreshData");
            // Asks the SDK object to retrieve its data again; the object exists only after
            // InitializeAsync.
            _ixroLix.RetrieveIxroLixData();
        }
    }

    /// <summary>
    /// SDK subclass that exposes each dispatched event as a C# event.
    /// </summary>
    public class AndroidIxroLixWidget : Com.Galsazo.IxroLix.IxroLix
    {
        public override void DispatchEvent(Event p0)
        {
            // Subscribers run before the SDK's own dispatch, and the empty default handler keeps
            // Invoke from meeting a null delegate.
            OnEvent.Invoke(p0);
            base.DispatchEvent(p0);
        }

        public event Action<Event> OnEvent = (c) => { };
    }
}
