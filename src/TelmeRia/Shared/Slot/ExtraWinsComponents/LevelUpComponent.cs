using TelmeRia.Core;
using TelmeRia.Shared.Slot.Events.ExtraWinEvents;
using TelmeRia.Slot.ExtraWinsComponents;

namespace TelmeRia.Shared.Slot.ExtraWinsComponents
{
    /// <summary>
    /// Sends LevelUp at the end of a spin whose answer gives the player a level above the one the
    /// machine last knew (the session's level when the machine started).
    /// </summary>
    public class LevelUpComponent : BaseExtraWinComponent
    {
        private int _level;

        public override void Initialize()
        {
            base.Initialize();
            _level = MachineEnvironment.GameSession.CurrentLevel;
        }

        public override void Run(Awaiter<bool> awaiter)
        {
            var level = _responseWrapper.SpinGameResponse?.userLevel?.level ?? 0;
            if (level <= _level)
                return;

            _level = level;
            MachineEnvironment.EventAggregator.SendMessage(new LevelUp(level));
        }
    }
}
