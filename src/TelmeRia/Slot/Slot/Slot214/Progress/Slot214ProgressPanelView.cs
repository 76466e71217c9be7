/*
 * Renders one progress bar of a slot. Initialize finds the root "slot_progress_{slotId}" with its
 * start and cross holders, fly holder, particle and bar nodes. IncrementProgress builds one fly
 * action per icon from the icon's cell to the fly holder. It adds one parallel step: the indicator
 * goes to "big_win" when the bar is full, otherwise it plays "win", while the bar animates from
 * the last shown value to the new one. All actions go to the launcher as one list. ClearProgress
 * puts the bar, text, indicator and stored value back to zero.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components.ProgressPanel;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot214.Progress
{
    /// <summary>
    /// Отображение прогресса
    /// </summary>
    class Slot214ProgressPanelView : ProgressPanelViewWithBonus
    {
        #region Constants
        private const string StartHolderPattern = "start_holder_{0}";
        private const string CrossHolderPattern = "cross_holder_{0}";

        private const string FlyParticleId = "progressive_particles";

        /// <summary>
        /// Bar maximum used when ClearProgress resets the numeric range.
        /// </summary>
        private const int ProgressMaxValue = 100;
        #endregion

        private readonly int _slotId;
        private readonly int _progressId;
        private readonly Slot214Config _slotConfig;
        
        /// <summary>
        /// 15 holders per grid of 3 lines × 5 reels, indexed as line * 5 + reel like _startHolders.
        /// </summary>
        private readonly List<AbstractNode> _crossHolders = new List<AbstractNode>();

        /// <summary>
        /// Last value the bar shows. It is the starting point of the next animation.
        /// </summary>
        private int _currentProgress;

        private AbstractNode _particle;
        private AbstractNode _flyHolder;
        
        private List<AbstractNode> _startHolders;
        
        protected override bool IsNeedIndicatorAnimation { get { return false; } }

        public Slot214ProgressPanelView(IEventAggregator eventAggregator, Slot214Config slotConfig, int slotId, int progressId) : base(eventAggregator)
        {
            _slotId = slotId;
            _progressId = progressId;
            _slotConfig = slotConfig;
        }
        
        public override void Initialize (ProgressPanelViewParameters parameters)
        {
            MachineEnvironment = parameters.MachineEnvironment;
            var root = MachineEnvironment.SlotScene.FindById<AbstractNode>(string.Format("slot_progress_{0}", _slotId));
            _startHolders = root.FindAllByPattern<AbstractNode>(StartHolderPattern);
            for (var i = 0; i < 15; i++)
            {
                _crossHolders.Add(root.FindById(string.Format(CrossHolderPattern, i)));
            }
            
            _flyHolder = root.FindById<AbstractNode>(string.Format("fly_holder_{0}", _progressId));

            _particle = root.FindById<AbstractNode>(FlyParticleId);

            Panel = root.FindById<AbstractNode> (string.Format ("progress_bar_{0}", _progressId));
            Progress = Panel.FindById<AbstractNode>(ProgressName);
            ValueTxt = Panel.FindById<AbstractNode>(ValueTextName);
            Indicator = Panel.FindById<AbstractNode>(IndicatorName);

            ActionLauncher = new ActionLauncher(parameters.FramePulse);
            // The base class's handler follows activation changes of the whole progress root.
            root.ActiveChanged += GameSceneActiveChanged;
        }
        
        public override void InitProgress (int value, int size, double coins)
        {
            base.InitProgress(value, size, coins);
            _currentProgress = value;
            // A bar that starts full lights the indicator right away, without animation.
            if (value == size)
            {
                ActivateIndicator();
            }
        }

        protected override void SetValueText(int value, int size)
        {
            // A value of 35 is shown as "35%".
            ValueTxt.GetFormattedTextLine().Text = string.Format("{0}%", value);
        }
        
        public override Task IncrementProgress (int value, int size, double coins, List<IconIndex> icons)
        {
            var actions = new List<AbstractIntervalAction>();
            foreach (var icon in icons)
            {
                actions.Add(GetFlyBallAction(icon, _particle));
            }
            
            // A full bar lights the indicator in one step. Otherwise the indicator's "win" state
            // is played and waited on.
            AbstractIntervalAction indicatorAnimation = value == size
                ? new FuncIntervalAction(ActivateIndicator, true)
                : Indicator.PostStateMachineEventAndWait("win");
            
            // Progress
            var startProgress = _currentProgress;
            var progressAnimation = new FuncIntervalAction( () =>
            {
                var progressBar = Progress as ProgressBarNode;
                if (progressBar != null)
                {
                    var progressAction = progressBar.GetAnimateProgressBarValueAction(startProgress, value, _slotConfig.ProgressAnimationDuration);
                    // The text follows each intermediate bar value, cast to int.
                    progressBar.ValueChange += (x) => SetValueText((int)x, size);
                    progressBar.StartAction(progressAction);
                }
            }, true) { DurationInMilliseconds =_slotConfig.ProgressAnimationDuration};
            
            actions.Add(
                new ParallelInterval(indicatorAnimation, progressAnimation));

            // Updated before the actions run, so a following call starts from this target value.
            _currentProgress = value;
            return ActionLauncher.StartActionsAsync(actions);
        }

        public void ClearProgress ()
        {
            Indicator.PostStateMachineEvent("default");
            Progress.GetNumeric().SetValues(0, 0, ProgressMaxValue);
            SetValueText(0, ProgressMaxValue);
            _currentProgress = 0;
        }

        protected override AbstractIntervalAction GetFlyBallAction(IconIndex icon, GameComponent progressBall)
        {
            // The cast needs a multi-engine environment. This view uses the reel engine at its own
            // slot index.
            var reelEngine = ((MultiEngineMachineEnvironment)MachineEnvironment).MultiReelEngines.ReelEngines[_slotId];
            // Reels are numbered across both slots, five per slot. Slot 1 reel 7 becomes local
            // reel 2.
            var reel = icon.Reel - 5 * _slotId;
            
            var entity = reelEngine.GetStopedEntity(reel, icon.Line);

            // With no stopped entity the icon adds only an empty action and is not recorded in
            // _animEntities.
            if (entity == null)
            {
                return new EmptyIntervalAction(0);
            }
            
            _animEntities.Add(entity);
            
            var progressBallNode = (AbstractNode)progressBall;
            var index = icon.Line * 5 + reel;
            // The IsAnimated flag chooses the start holder over the cross holder as the fly
            // origin.
            var startHolderNode = icon.IsAnimated ? _startHolders[index] : _crossHolders[index];

            // Shows the ball, flies it from the holder to the fly holder, then returns it to
            // "default". Every fly action uses the same particle node.
            return new SequenceInterval(new FuncIntervalAction(() =>
            { 
                progressBall.PostStateMachineEvent ("show");
            }, true),new Slot214FlyAction(progressBallNode, startHolderNode, _flyHolder, _slotConfig.FlyAnimationDuration),new FuncIntervalAction(() =>
            {
                progressBall.PostStateMachineEvent ("default");
            }, true));
        }
 
        /// <summary>
        /// Активация индикатора
        /// </summary>
        private void ActivateIndicator()
        {
            Indicator.PostStateMachineEvent("big_win");
        }
    }
}
