/*
 * Extends the Slot197 info panel with a goal display. The goal node shows the current level's
 * state, and the goal text shows that stage's top multiplier times the bet's total feature value.
 * The text is recalculated on game init, on each bet change and on every new level, but the goal's
 * level state is posted only when the level actually changes. Start and new-adventure messages put
 * the panel into "default" mode.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Events.RespinEvents;
using TelmeRia.Slot.Slot.Slot197;
using TelmeRia.Slot.Slot.Slot235.Characters;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot235
{
    internal class Slot235InfoPanelComponent : Slot197InfoPanelComponent, 
        IListener<Slot235Events.NewAdventureStarted>, 
        IListener<Slot235Events.NewLevelAchieved>, 
        IListener<BetChanged>
    {
        private const string GoalTextName = "goal_text";
        private const string GoalObjectName = "goal";
        private readonly IMultipliersProvider _multipliersProvider;

        private BitmapTextNode _goalText;
        private AbstractNode _goal;

        /// <summary>
        /// Starts at -1, so the first update posts level_{n} unless the level itself is -1.
        /// </summary>
        private int _currentLevel = -1;

        public Slot235InfoPanelComponent(IMultipliersProvider multipliersProvider)
        {
            _multipliersProvider = multipliersProvider;
        }

        public override void Initialize()
        {
            base.Initialize();
            _goal = MachineEnvironment.SlotScene.FindById<AbstractNode>(GoalObjectName);
            _goalText = MachineEnvironment.SlotScene.FindById<BitmapTextNode>(GoalTextName);
        }

        protected override void OnInitGame(SpinResponse current, SpinResponse previous)
        {
            base.OnInitGame(current, previous);
            UpdateCurrentGoalValue(current.GameStage);
        }
        
        private void UpdateCurrentGoalValue(int levelId)
        {
            UpdateAward(levelId);
            if (levelId != _currentLevel)
            {
                _goal.PostStateMachineEvent($"level_{levelId}");
                _currentLevel = levelId;
            }
        }

        private void UpdateAward(int stageId)
        {
            // For example, a top multiplier of 50 with a total feature value of 2 gives 100, which
            // is then formatted by ToCommaSeparatedString.
            double question = _multipliersProvider.GetTopMultiplierForStage(stageId) * MachineEnvironment.BetManager.TotalFeatureValue;
            _goalText.TextRenderer.Text = question.ToCommaSeparatedString();
        }

        public override void Handle(Start message)
        {
            SetPanelMode("default", 0);
        }

        protected override string GetPanelMode(int freeSpinsCount, bool isReSpinMode)
        {
            // Free spins or a respin give "default"; otherwise the base class's DefaultModeStateId
            // is used.
            return freeSpinsCount > 0 || isReSpinMode ? "default" : DefaultModeStateId;
        }

        public void Handle(Slot235Events.NewAdventureStarted message)
        {
            SetPanelMode("default", 0);
        }

        public void Handle(BetChanged message)
        {
            // Uses the current response's stage, so only the award text changes and the goal level
            // state stays as it is.
            UpdateAward(CurrentResponse.GameStage);
        }

        public void Handle(Slot235Events.NewLevelAchieved message)
        {
            UpdateCurrentGoalValue(message.Level);
        }
    }
}
