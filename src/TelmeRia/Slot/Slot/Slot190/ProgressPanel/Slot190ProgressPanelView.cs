/*
 * Plays the progress panel on the reels and scene. Initialize gathers the reel engine, scene
 * nodes, sounds and an action launcher, then creates the view controller. The
 * Slot190ProgressViewData overloads either reset a level or animate a gain; the untyped
 * IProgressPanelView overloads do nothing. A gain swaps each progress icon for the substitute icon
 * and flies a particle from each icon cell to the controller's next point. It then moves the
 * controller to the new point.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Components.ProgressPanel;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot190.ProgressPanel
{
    class Slot190ProgressPanelView : IProgressPanelView
    {
        private readonly int _progressIconId;
        private readonly int _substituteIconId;
        private readonly int _flyDuration;

        private int _transitionDuration;
        private Monosyne.Entities.Index _drawIndex;

        private ReelEngine _reelEngine;
        private AbstractNode _progressContainer;
        private Slot190ProgressPanelViewController _viewController;
        private ActionLauncher _actionLauncher;

        private ISoundPlayerWrapper _transitionSound;
        private ISoundPlayerWrapper _progressParticlesSound;
        private ISoundPlayerWrapper _progressParticlesEndSound;

        private IList<AbstractNode> _progressParticles;
        private readonly TelmeRia.Slot.Components.ReelsEffects.IReelsEffect _winEffect;

        public Slot190ProgressPanelView(TelmeRia.Slot.Components.ReelsEffects.IReelsEffect winEffect, int progressIconId, int substituteIconId, int progressParticleFlyDuration = 500)
        {
            _winEffect = winEffect;
            _progressIconId = progressIconId;
            _substituteIconId = substituteIconId;
            _flyDuration = progressParticleFlyDuration;
        }

        public void Initialize(ProgressPanelViewParameters parameters)
        {
            _reelEngine = parameters.MachineEnvironment.ReelEngine;
            _drawIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);
            // Waiting this long after substitution lets the substitute's transition animation
            // finish before the particles fly.
            _transitionDuration = (int)_reelEngine.IconModel.Icon(_substituteIconId, true, 0).GetActions()["transition"].DurationInMilliseconds;
            _transitionSound = _reelEngine.IconModel.GetIconSound(_progressIconId);
            _progressContainer = parameters.GameScene.FindById<AbstractNode>("progressive");
            var shakeContainer = parameters.GameScene.FindById<AbstractNode>("shake_slot_container");
            _progressParticles = shakeContainer.FindAllById<AbstractNode>("progressive_particle");
            _progressParticlesSound = parameters.SoundsScene.FindById<AbstractNode>("fly_sound").ToSoundWrapper();
            _progressParticlesEndSound = parameters.SoundsScene.FindById<AbstractNode>("fly_sound_end").ToSoundWrapper();

            _actionLauncher = new ActionLauncher(parameters.FramePulse, parameters.CancellationTokenSource);

            // 500 is the overlap in milliseconds that the controller gives the win effect before
            // the bonus indicator animation ends.
            _viewController = new Slot190ProgressPanelViewController(_progressContainer, _winEffect, 500);
            _viewController.Initialize();
        }

        public void InitProgress(int value, int size, double coins)
        {
        }

        public void InitProgress(Slot190ProgressViewData data)
        {
            // Started without awaiting, so the level setup plays while the caller continues.
            _actionLauncher.StartActionAsync(_viewController.ChangeLevel(data));
        }

        public Task IncrementProgress(int value, int size, double coins, List<IconIndex> icons) => Task.CompletedTask;

        public async Task IncrementProgress(Slot190ProgressViewData data)
        {
            var flyActions = new List<AbstractIntervalAction>();
            // Particle index matches icon index, so this needs at least as many
            // progressive_particle nodes as icons to animate.
            for (var index = 0; index < data.IconsToAnimate.Count; index++)
            {
                var iconIndex = data.IconsToAnimate[index];
                _reelEngine.SubstituteEntity(iconIndex.Reel, iconIndex.Line, iconIndex.DrawableIndex, _substituteIconId, true, "transition");
                // Also records the substitute id on the stopped entity's drawable index, so the
                // stopped reel entity reports the substitute rather than the progress icon.
                _reelEngine.GetStopedEntity(iconIndex.Reel, iconIndex.Line).Set(_drawIndex, _substituteIconId);
                // TargetToFly is read here, before GoToPoint advances the controller, so every
                // particle heads to the point just past the current one.
                flyActions.Add(GetFlyAction(_progressParticles[index], iconIndex, _viewController.TargetToFly));
            }

            if (data.IconsToAnimate.Count > 0)
            {
                // The transition sound and wait happen only when icons were swapped; with none,
                // only the fly sound plays before the controller moves.
                await _actionLauncher.StartActionAsync(new PlaySoundAction(_transitionSound));
                await GameTimer.Wait(_transitionDuration);
            }
            
            flyActions.Add(new PlaySoundAction(_progressParticlesSound));
            await _actionLauncher.StartActionAsync(new ParallelInterval(flyActions));
            // Arguments are built left to right, so UpdateAnimIndicator fires on the next point
            // before GoToPoint moves the base point.
            await _actionLauncher.StartActionAsync(new ParallelInterval(new PlaySoundAction(_progressParticlesEndSound), _viewController.UpdateAnimIndicator(), _viewController.GoToPoint(data.CurrentPoint)));
            // Removing the substitute-marked entities last clears the overlays added in the loop.
            _reelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
        }

        private AbstractIntervalAction GetFlyAction(AbstractNode particle, IconIndex iconIndex, AbstractNode target)
        {
            var action = new SequenceInterval(
                new FuncIntervalAction(() => { particle.TransformModel.Position = GetIconPosition(iconIndex); }),
                new FuncIntervalAction(() => { particle.PostStateMachineEvent("show"); }),
                new MoveToObjectV3(particle, target) { DurationInMilliseconds = _flyDuration }.WithInterpolateFunction(Vector2D.LinearInterpolation));

            // Once the flight is done, the particle returns to its default state a second later;
            // the handler detaches after its first firing.
            EventUtils.SubscribeFireOnceEvent( e => action.Done += e, e => action.Done -= e, () => {
                GameTimer.Wait(1000).ContinueWith(t => particle.PostStateMachineEvent("default"));
            });
            return action;
        }

        private Vector2D GetIconPosition(IconIndex iconIndex)
        {
            var slotPosition = _reelEngine.ReelConfig.SlotPosition;
            var symbolSize = _reelEngine.ReelConfig.SymbolSize;
            // The start point is the icon's own cell on the reels. With a symbol width of 200,
            // reel 1 starts at slot X plus 200.
            return slotPosition + new Vector2D(iconIndex.Reel * symbolSize.X, iconIndex.Line * symbolSize.Y);
        }

        /// <summary>
        /// True posts the current level's show state, and false posts the off state.
        /// </summary>
        public void SetActive(bool isEnable)
        {
            if (isEnable)
            {
                _viewController.Show();
            }
            else
            {
                _viewController.Hide();
            }
        }

        public void Skip()
        {
        }
    }
}
