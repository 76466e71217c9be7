/*
 * Listener component that turns line and bet button events into calls on the shared
 * GameFeatureManager and then publishes the new values. Each handler first changes the manager and
 * then reads LinesCount or FeatureValue together with TotalFeatureValue back from it, so
 * LinesChanged and BetChanged always carry the values after the change. Initialize has to run
 * before any handler, since it is what fetches the manager from MachineEnvironment.BetManager.
 */
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Events.FooterEvents;
using Slots.Common;

namespace TelmeRia.Slot
{
    public class BetManagerComponent : ListenerSlotComponent,
        IListener<LinesDecreasePressed>,
        IListener<LinesIncreasePressed>,
        IListener<LinesIncreaseMaxPressed>,
        IListener<LinesDecreaseMaxPressed>,
        IListener<LinesSetPressed>,
        IListener<BetDecreasePressed>,
        IListener<BetIncreasePressed>,
        IListener<BetIncreaseMaxPressed>,
        IListener<BetDecreaseMaxPressed>
    {
        /// <summary>
        /// Protected so that subclasses overriding the virtual bet handlers can use the same
        /// manager.
        /// </summary>
        protected GameFeatureManager _gameFeatureManager;

        public override void Initialize()
        {
            _gameFeatureManager = MachineEnvironment.BetManager;
        }

        public void Handle(LinesIncreasePressed message)
        {
            _gameFeatureManager.IncreaseLines();
            // The task from SendMessageAsync is not awaited, so the handler returns without
            // waiting for the LinesChanged listeners.
            MachineEnvironment.EventAggregator.SendMessageAsync(
                new LinesChanged(_gameFeatureManager.LinesCount, _gameFeatureManager.TotalFeatureValue));
        }

        public void Handle(LinesDecreasePressed message)
        {
            _gameFeatureManager.DecreaseLines();
            MachineEnvironment.EventAggregator.SendMessageAsync(
                new LinesChanged(_gameFeatureManager.LinesCount, _gameFeatureManager.TotalFeatureValue));
        }

        public void Handle(LinesIncreaseMaxPressed message)
        {
            _gameFeatureManager.SetMaxLines();
            MachineEnvironment.EventAggregator.SendMessageAsync(
                new LinesChanged(_gameFeatureManager.LinesCount, _gameFeatureManager.TotalFeatureValue));
        }

        public void Handle(LinesDecreaseMaxPressed message)
        {
            // Decreasing lines to the limit means setting the manager's minimum count, the
            // counterpart of SetMaxLines.
            _gameFeatureManager.SetLinesCount(_gameFeatureManager.MinLinesCount);
            MachineEnvironment.EventAggregator.SendMessageAsync(
                new LinesChanged(_gameFeatureManager.LinesCount, _gameFeatureManager.TotalFeatureValue));
        }

        public void Handle(LinesSetPressed message)
        {
            var lineCount = message.LineCount;

            // Values below the minimum are raised to MinLinesCount, but values above the maximum
            // keep the current count: with min 1, max 20 and current 10, a request of 0 gives 1,
            // 25 stays 10 and 15 gives 15.
            if (lineCount < _gameFeatureManager.MinLinesCount)
                lineCount = _gameFeatureManager.MinLinesCount;
            else if (lineCount > _gameFeatureManager.MaxLinesCount)
                lineCount = _gameFeatureManager.LinesCount;

            _gameFeatureManager.SetLinesCount(lineCount);

            MachineEnvironment.EventAggregator.SendMessageAsync(
                new LinesChanged(_gameFeatureManager.LinesCount, _gameFeatureManager.TotalFeatureValue));
        }

        /// <summary>
        /// Bet handlers are virtual so that derived components can change how the bet steps; each
        /// publishes BetChanged with FeatureValue instead of the line count.
        /// </summary>
        public virtual void Handle(BetDecreasePressed message)
        {
            _gameFeatureManager.DecreaseFeature();
            MachineEnvironment.EventAggregator.SendMessageAsync(
                new BetChanged(_gameFeatureManager.FeatureValue, _gameFeatureManager.TotalFeatureValue));
        }

        public virtual void Handle(BetIncreasePressed message)
        {
            _gameFeatureManager.IncreaseFeature();
            MachineEnvironment.EventAggregator.SendMessageAsync(
                new BetChanged(_gameFeatureManager.FeatureValue, _gameFeatureManager.TotalFeatureValue));
        }

        public virtual void Handle(BetIncreaseMaxPressed message)
        {
            _gameFeatureManager.SetMaxFeature();
            MachineEnvironment.EventAggregator.SendMessageAsync(
                new BetChanged(_gameFeatureManager.FeatureValue, _gameFeatureManager.TotalFeatureValue));
        }

        public virtual void Handle(BetDecreaseMaxPressed message)
        {
            // The lowest bet is set with the literal 1, unlike lines, which use the manager's
            // MinLinesCount.
            _gameFeatureManager.SetFeatureValue(1);
            MachineEnvironment.EventAggregator.SendMessageAsync(
                new BetChanged(_gameFeatureManager.FeatureValue, _gameFeatureManager.TotalFeatureValue));
        }
    }
}
