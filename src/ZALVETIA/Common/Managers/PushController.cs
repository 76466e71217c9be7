using Slots.Common;
using Slots.Common.DeviceInfo;
using ZALVETIA.Common.Factory;
using ZALVETIA.Common.Stages;

namespace ZALVETIA.Common.Managers
{
    /// <summary>
    /// Asks the player to turn push notifications on, from the stage the game is in, no sooner
    /// than the cool-down allows. The Android bootstrapper registers it; no code in the parts
    /// resolves or calls it yet, so it holds only what it is built with.
    /// </summary>
    public class PushController
    {
        private readonly UserSettings _userSettings;
        private readonly IStageManager _stageManager;
        private readonly ScreenFactory _screenFactory;
        private readonly IEventAggregator _eventAggregator;
        private readonly PushCoolDown _coolDown;

        public PushController(UserSettings userSettings, IStageManager stageManager, ScreenFactory screenFactory, IEventAggregator eventAggregator, PushCoolDown coolDown)
        {
            _userSettings = userSettings;
            _stageManager = stageManager;
            _screenFactory = screenFactory;
            _eventAggregator = eventAggregator;
            _coolDown = coolDown;
        }
    }
}
