/*
 * Progress panel for a bonus in which each collected progression icon is swapped on the reels for
 * its substitute icon and a prize element animates. Initialize hooks the prize's "win" state so
 * that its enter action returns the prize to "default" when done. GetIconAction plays the
 * start-icon animation, substitutes the entity on the engine and its drawable index, then removes
 * marked substitute entities. GetAdditionalAnimation posts "win" to the prize only for a non-final
 * step that has icons. BonusFinished resets the progress, texts and prize state asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Ext;
using Monosyne.Fsm;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Components.ProgressPanel;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot129.ProgressPanel
{
    internal class Slot129ProgressPanelView : ProgressPanelViewWithBonus
    {
        /// <summary>
        /// Id used to collect every particle component in the scene in InitializeProgressBalls.
        /// </summary>
        protected const string ProgressBallsName = "progressive_particles"; 
        protected readonly int _progressionIconId;
        /// <summary>
        /// Set once by the constructor; GetIconAction replaces _progressionIconId with this id on
        /// the reels.
        /// </summary>
        protected readonly int _progressionSubstituteIconId;

        protected override GameComponent TargetToFly => Prize;

        protected override bool IsNeedIndicatorAnimation => false;

        protected override string PrizeName => "castle"; 
        protected override string ValueTextName => "points_txt";
        protected override string CoinsTextName => "totalwin_txt";
        
        public Slot129ProgressPanelView(IEventAggregator eventAggregator, int progressionIconId, int progressionSubstituteIconId) : 
            base(eventAggregator)
        {
            _progressionIconId = progressionIconId;
            _progressionSubstituteIconId = progressionSubstituteIconId;
        }
        
        public override void Initialize(ProgressPanelViewParameters parameters)
        {
            base.Initialize(parameters);
            var prizeStateMachine = Prize.GetStateMachine();
            // After the prize's win animation completes, OnWinEnterActionDone posts "default", so
            // each "win" returns to "default" on its own. Throws if no state has id "win".
            prizeStateMachine.FindStateById("win").EnterAction.Done += OnWinEnterActionDone;
        }

        protected override void InitializeProgressBalls(GameComponent gameScene)
        {
            ProgressBalls = gameScene.FindAllById<GameComponent>(ProgressBallsName).ToArray();
        }

        protected virtual void OnWinEnterActionDone()
        {
            Prize.PostStateMachineEvent("default");
        }

        protected override string ChangeCoinsView(double coins) 
            => "$" + coins.ToCommaSeparatedStringWithFractional();

        protected override AbstractIntervalAction GetIconAction(Entity entity)
        {
            // Component indices are looked up on every call and captured by the closures below.
            var drawIdx = MachineEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);
            var reelIdx = MachineEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.ReelIndex);
            var lineIdx = MachineEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.LineIndex);
            var substituteAction = new FuncIntervalAction(() =>
            {
                // Substitution uses the entity's reel and line indices, then sets its drawable
                // index to the substitute id so the entity draws as the substitute.
                MachineEnvironment.ReelEngine.SubstituteEntity(entity.Get<int>(reelIdx), entity.Get<int>(lineIdx), _progressionIconId, _progressionSubstituteIconId);
                entity.Set(drawIdx, _progressionSubstituteIconId);
            });
            // Order: start-icon animation, then substitution, then removal of every entity matched
            // by SubstituteSystem.SubstituteMarker.
            return new SequenceInterval(
                ProgressPanelHelper.GetStartIconAction(MachineEnvironment, entity),
                substituteAction,
                new FuncIntervalAction(() => { MachineEnvironment.ReelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);}));
        }
        
        protected override AbstractIntervalAction GetAdditionalAnimation(int value, int size, List<IconIndex> icons)
        {
            // Returns an empty action when value equals size or when icons is null or empty
            // (null?.Count > 0 is false). Example: value 3, size 5 and two icons post "win"; value
            // 5, size 5 does not.
            if (value == size || !(icons?.Count > 0))
                return new EmptyIntervalAction();
            return new FuncIntervalAction(() => 
            {
                Prize.PostStateMachineEvent("win");
            });
        }

        public override void BonusFinished(int value, int size, double coins, List<IconIndex> icons)
        {
            // All updates run inside one action started asynchronously, so BonusFinished returns
            // before the values and prize state change.
            var stepAction = new FuncIntervalAction(() =>
            {
                Progress.GetNumeric().SetValues(0, value, size + 1);
                SetValueText(value, size);
                SetCoinsText(coins);
                Prize.PostStateMachineEvent("default");
            });
            ActionLauncher.StartActionAsync(stepAction);
        }
        
        /// <summary>
        /// Only changes the panel's visibility; nothing else is toggled.
        /// </summary>
        public override void SetActive(bool isEnable)
        {
            Panel.Visible = isEnable;
        }
    }
}
