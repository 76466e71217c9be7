/*
 * Shows the random multiplier surprise on winning spins and keeps the footer win in step with it.
 * OnEndMakeRequest arms the effect when the result has surprise type 6, a positive multiplier and
 * a win. While it is armed, SendWinMessage, hooked to ReelsGame.OnUpdateBalance, rewrites the
 * footer win to the amount before multiplying. Run disarms it, reloads the multiplier panel and a
 * fly object, and plays one sequence: the panel shows with the fly object appearing after a delay,
 * the fly object moves into the footer win text, the win counts up to its full amount while a Win
 * event is sent, and both objects are hidden and removed. The footer stays busy and the awaiter
 * held until that sequence is done.
 */
using ZALVETIA.Common.UI.Extensions;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Footer;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot111
{
    internal class Slot111RandomMultiplierComponent : Slot111BaseComponent
    {
        /// <summary>
        /// Milliseconds: the fly object appears 6500 after the panel's show clip starts, then flies
        /// to the footer for 500.
        /// </summary>
        private const int AppearDelay = 6500;
        private const int FlyTime = 500;
        /// <summary>
        /// Surprise type that marks a random multiplier in the spin result.
        /// </summary>
        private const int MultiplierSurpriseType = 6;

        private readonly FooterComponent _footer;
        private IResourceFactory _resourceFactory;
        private ControlNode _multiplierObject;
        private AbstractNode _flyObjectSource;
        private ControlNode _flyObject;
        /// <summary>
        /// Scene scale captured at Load and applied to the fly object, which lives under the footer
        /// root instead of the scene.
        /// </summary>
        private Vector2D _slotScale;

        /// <summary>
        /// Divisor for the footer win while the effect is armed; set back to 1 otherwise.
        /// </summary>
        private long _multiplierValue = 1;
        private bool _isRandomMultiplierActive;

        public Slot111RandomMultiplierComponent(FooterComponent footer)
        {
            _footer = footer;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Subscribed here and removed in Unsubscribe, where a missing ReelsGame is guarded
            // against.
            ReelsGame.OnUpdateBalance += SendWinMessage;
        }
        
        public override void Load(SlotCommon.LoadContext context)
        {
            base.Load(context);

            _resourceFactory = context.ResourceFactory;
            _slotScale = context.Scene.GetTransformModel().Scale;
        }

        public override void Unsubscribe()
        {
            if (ReelsGame != null)
            {
                ReelsGame.OnUpdateBalance -= SendWinMessage;
            }

            base.Unsubscribe();
        }

        private void SendWinMessage(long count, double freeSpinsAmount)
        {
            if (_isRandomMultiplierActive)
            {
                // Shows the win without the multiplier, by integer division: count 1003 with
                // multiplier 4 shows 250, which the balance animation later counts up.
                _footer.Footer.SetWin(count / _multiplierValue);
            }
        }
        
        protected override void OnEndMakeRequest()
        {
            // All three must hold; a multiplier with no win leaves the effect unarmed and the
            // divisor at 1.
            if (SpinResult.surpriseType == MultiplierSurpriseType && SpinResult.randomEventMultiplier > 0 && SpinResult.winAmount > 0)
            {
                _multiplierValue = SpinResult.randomEventMultiplier;
                _isRandomMultiplierActive = true;
            }
            else
            {
                _multiplierValue = 1;
                _isRandomMultiplierActive = false;
            }
        }

        private void CreateRandomMultiplier(long multiplier, string stateName)
        {
            _multiplierObject = _resourceFactory.Load<AbstractNode>("slot/random.object") as ControlNode;

            // The cast yields null when the loaded object is not a ControlNode, and then nothing
            // is added.
            if (_multiplierObject == null) return;

            AnimationHolder.AddChild(_multiplierObject);
            _multiplierObject.TransformModel.Position = Vector2D.Zero;
            
            _multiplierObject.FindAllById<BitmapTextNode>("multiplier").ForEach(x => x.TextRenderer.Text = "X" + multiplier);
            _multiplierObject.PostStateMachineEvent(stateName);

            // multi_place marks where the fly object is placed when it appears.
            _flyObjectSource = _multiplierObject.FindById<AbstractNode>("multi_place");
        }

        private void CreateFlyObject(long multiplier, string stateName)
        {
            _flyObject = _resourceFactory.Load<AbstractNode>("slot/multiplier_fly.object") as ControlNode;

            if (_flyObject == null) return;
            
            _flyObject.FindAllById<BitmapTextNode>("multiplier").ForEach(x => x.TextRenderer.Text = "X" + multiplier);
            _flyObject.PostStateMachineEvent(stateName);
            
            // Parented to the footer root so it can move onto the footer win text.
            _footer.Footer.SlotFooter.RootComponent.AddChild(_flyObject);
        }

        private void RemoveRandomMultiplier()
        {
            if (_multiplierObject != null)
            {
                AnimationHolder.RemoveChild(_multiplierObject, mode: ComponentRemoveMode.ByReparent);
                _multiplierObject = null;
            }

            _flyObjectSource = null;
        }

        private void RemoveFlyObject()
        {
            if (_flyObject != null)
            {
                _footer.Footer.SlotFooter.RootComponent.RemoveChild(_flyObject, mode: ComponentRemoveMode.ByReparent);
                _flyObject = null;
            }
        }

        public override void OnSlotStarted()
        {
            // Creates the panel in idle and the fly object in appear for a multiplier surprise;
            // unlike OnEndMakeRequest it ignores winAmount and does not arm the effect.
            if (SpinResult.surpriseType == MultiplierSurpriseType && SpinResult.randomEventMultiplier > 0)
            {
                _multiplierValue = SpinResult.randomEventMultiplier;
                CreateRandomMultiplier(SpinResult.randomEventMultiplier, "idle");
                CreateFlyObject(SpinResult.randomEventMultiplier, "appear");
            }
        }
        
        private AbstractIntervalAction GetShowRandomMultiplierAnimation()
        {
            // Without a loaded panel the whole show step, including the fly object's appearance,
            // is skipped.
            var multiplierObj = _multiplierObject?.StateMachine; 
            if (multiplierObj == null)
            {
                return new EmptyIntervalAction();
            }

            var waitClipBeforeToState = _multiplierObject.GetAnimation("show");

            // The show clip and the delayed fly-object appearance run in parallel, so this step
            // lasts as long as the longer of the two.
            var seq = new SequenceInterval(
                new EmptyIntervalAction(AppearDelay),
                GetShowFlyObjectAnimation());

            return new ParallelInterval(waitClipBeforeToState, seq);
        }

        private AbstractIntervalAction GetIdleRandomMultiplierAnimation()
        {
            var multiplierObj = _multiplierObject?.StateMachine;
            if (multiplierObj == null)
            {
                return new EmptyIntervalAction();
            }

            return new FuncIntervalAction(() => _multiplierObject.PostStateMachineEvent("idle"));
        }

        private AbstractIntervalAction GetHideRandomMultiplierAnimation()
        {
            return _multiplierObject.GetAnimation("hide");
        }

        private AbstractIntervalAction GetHideFlyObjectAnimation()
        {
            return _flyObject.GetAnimation("hide");
        }

        private AbstractIntervalAction GetShowFlyObjectAnimation()
        {
            if (_flyObject == null || _flyObjectSource == null)
            {
                return new EmptyIntervalAction();
            }
            
            var setPositionFunc = new FuncIntervalAction(() =>
            {
                _flyObject.DrawOrder = 100;
                _flyObject.TransformModel.Scale = _slotScale;
                // Converts the multi_place world position into the footer root's local space,
                // since the fly object and the panel have different parents.
                _flyObject.TransformModel.Position = _footer.Footer.SlotFooter.RootComponent.CalculateWorldToLocal(_flyObjectSource.TransformModel.WorldTransform.Position);
            });

            var waitClipBeforeToState = _flyObject.GetAnimation("appear");
            
            return new SequenceInterval(setPositionFunc, waitClipBeforeToState);
        }

        private AbstractIntervalAction GetFlyFlyObjectAnimation()
        {
            var flyObj = _flyObject?.StateMachine;
            // Skips the flight when there is no fly object or the footer has no win text to aim
            // at.
            if (flyObj == null || _footer.Footer.SlotFooter.WinText == null)
            {
                return new EmptyIntervalAction();
            }

            var move = new MoveToObjectV3(_flyObject, _footer.Footer.SlotFooter.WinText) { DurationInMilliseconds = FlyTime };

            // Linear interpolation toward the win text.
            var action = move.WithInterpolateFunction((a, b, c) => a + ((b - a) * c));
            action.Beginning += () => _flyObject.PostStateMachineEvent("fly");
            action.Done += () => _flyObject.PostStateMachineEvent("default");
            
            return action;
        }

        private AbstractIntervalAction GetFooterEffectAnimation()
        {
            return ((GameComponent)_footer.Footer.SlotFooter.WinText).GetAnimation("anim");
        }
        
        private AbstractIntervalAction GetBalanceUpdateAnimation(SpinResult spinResult)
        {
            // Counts the footer win from the unmultiplied amount up to winAmount over 1000 ms,
            // e.g. 250 to 1000 for a win of 1000 with multiplier 4, rounding each step.
            var updateBalanceAnimation = new InterpolateIntervalAction<double>().WithParameters(1000, spinResult.winAmount / spinResult.randomEventMultiplier, spinResult.winAmount, MathHelper.LinearInterpolation);
            updateBalanceAnimation.ValueChange += x =>
            {
                _footer.Footer.SetWin((long)System.Math.Round(x));
            };

            // The Win event is sent once, at the start of the count-up, with the full amount.
            var sendMessageAction = new FuncIntervalAction(() => MachineEnvironment.EventAggregator.SendMessageAsync(new SlotEvents.Win(spinResult.winAmount)));

            return new ParallelInterval(updateBalanceAnimation, sendMessageAction, GetFooterEffectAnimation());
        }

        private AbstractIntervalAction GetRemoveRandomMultiplierAnimation()
        {
            return new FuncIntervalAction(RemoveRandomMultiplier);
        }

        private AbstractIntervalAction GetRemoveFlyObjectAnimation()
        {
            return new FuncIntervalAction(RemoveFlyObject);
        }

        private AbstractIntervalAction CreateAnimationActions(SpinResult spinResult)
        {
            // Loads new objects each run. Objects from OnSlotStarted are removed first.
            RemoveRandomMultiplier();
            RemoveFlyObject();
            // Fresh objects are created in the default state for every run.
            CreateRandomMultiplier(spinResult.randomEventMultiplier, "default");
            CreateFlyObject(spinResult.randomEventMultiplier, "default");
            // Order: show panel and fly object, set panel to idle, fly to the footer, count up the
            // win, hide the panel, then remove both objects.
            return new SequenceInterval(
                GetShowRandomMultiplierAnimation(),
                GetIdleRandomMultiplierAnimation(),
                GetFlyFlyObjectAnimation(),
                GetBalanceUpdateAnimation(spinResult),
                GetHideRandomMultiplierAnimation(),
                GetRemoveRandomMultiplierAnimation(),
                GetRemoveFlyObjectAnimation()
            );
        }

        public override void Run(Awaiter<bool> awaiter = null)
        {
            // Clears the flag first so the effect plays at most once per armed spin and
            // SendWinMessage stops rewriting the footer win; free spins return earlier and leave
            // it armed.
            if (!_isRandomMultiplierActive || IsFreeSpins) return;
            _isRandomMultiplierActive = false;

            if (SpinResult == null) return;

            var action = CreateAnimationActions(SpinResult); //creating the action
            if (action == null) return;

            _footer.Footer.ToBusyStop();
            // The busy footer and the awaiter reference hold the spin flow until the sequence
            // finishes.
            awaiter.AddRef();

            //starting the action
            GetActionActivator().Stop();
            // Stops any running action before starting this one.
            GetActionActivator(action).Start();

            // A one-shot Done handler returns the footer to idle and releases the awaiter.
            EventUtils.SubscribeFireOnceEvent(
                a => action.Done += a,
                a => action.Done -= a,
                () =>
                {
                    _footer.Footer.ToIdleStop();
                    awaiter.Release();
                });
        }
    }
}
