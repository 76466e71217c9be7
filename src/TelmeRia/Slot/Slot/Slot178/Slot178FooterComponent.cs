/*
 * Drives the slot footer's win area during re-spins and win effects. On initialization it moves
 * the flying-coins and total-win-glow scene objects under the footer's win holder and hides them.
 * On deinitialization it stops their animation and removes them again. The Stop and Decelerate
 * handlers keep the footer busy while re-spins continue and fall back to the inherited handling
 * otherwise. Each Slot178WinEffectEvent restarts one shared ActionActivator, which plays the coin
 * flight alongside a glow sequence that updates the footer win and plays a win-type state.
 */
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Slot.Slot178.ReSpin;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot178
{
    /// <summary>
    /// Reel 178 footer component
    /// </summary>
    internal class Slot178FooterComponent : FooterWithTotalWinComponent, IListener<Slot178WinEffectEvent>
    {
        /// <summary>
        /// Duration of the total win frame glow
        /// </summary>
        public const int DurationGlow = 333;
        
        /// <summary>
        /// Ratio index
        /// </summary>
        private const float RatioIndex = 1.775f;     

        /// <summary>
        /// Glow of the total win frame
        /// </summary>
        private const string WinFrameGlow = "total_win_glow";

        /// <summary>
        /// Flying coins
        /// </summary>
        private const string WinFlyCoins = "flying_coins";

        /// <summary>
        /// Final scale for the ipad
        /// </summary>
        private const float ScaleiPadRatio = 1.12f;

        /// <summary>
        /// Detector to find Respin
        /// </summary>
        private readonly IActivityReSpinDetector _reSpinDetector;

        /// <summary>
        /// Win text holder
        /// </summary>
        private GameComponent _winHolder;

        /// <summary>
        /// Total win frame glow
        /// </summary>
        private GameComponent _winGlowObject;

        /// <summary>
        /// Flying coin animation
        /// </summary>
        private GameComponent _winFlyingObject;

        /// <summary>
        /// Action activator
        /// </summary>
        private ActionActivator _flyingObjActivator;

        /// <summary>
        /// Checks if we corrected the position or not
        /// </summary>
        private bool _isPositionCorrected;

        /// <summary>
        /// Slot178FooterComponent
        /// </summary>
        /// <param name="reSpinDetector">Respins detector</param>
        public Slot178FooterComponent(IActivityReSpinDetector reSpinDetector)
        {
            _reSpinDetector = reSpinDetector;
        }

        /// <summary>
        /// Initialize
        /// </summary>
        public override void Initialize()
        {   
            // Base initialization runs before _footer.SlotFooter is read below.
            base.Initialize();

            _winGlowObject = MachineEnvironment.SlotScene.FindById(WinFrameGlow);
            _winFlyingObject = MachineEnvironment.SlotScene.FindById(WinFlyCoins);
            // _winHolder must be set before the two MoveObjectToFooter calls, because they attach
            // the objects to it.
            _winHolder = _footer.SlotFooter.WinHolder;

            // One activator is created here and reused by every win effect; the win effect handler
            // stops it before assigning a new action, so only one effect sequence runs at a time.
            _flyingObjActivator = new ActionActivator(MachineEnvironment.Game.FramePulse, null);
            // Both objects become children of the win holder and stay hidden and deinitialized
            // until a win effect activates them.
            MoveObjectToFooter(_winFlyingObject);
            MoveObjectToFooter(_winGlowObject);
        }

        /// <summary>
        /// Deinitialize
        /// </summary>
        public override void Deinitialize()
        {
            // Stopping first halts any running fly or glow sequence before the objects it animates
            // are detached.
            _flyingObjActivator.Stop();
            _flyingObjActivator = null;
            // Reverses MoveObjectToFooter by taking both objects out of the win holder with the
            // ByReparent mode.
            _winHolder.RemoveChild(_winFlyingObject, ComponentRemoveMode.ByReparent);
            _winHolder.RemoveChild(_winGlowObject, ComponentRemoveMode.ByReparent);

            base.Deinitialize();
        }

        /// <summary>
        /// Handle Stop message
        /// </summary>
        /// <param name="message">Message</param>
        public override void Handle(Stop message)
        {
            var spinResponse = GameStateMachine.Stop.CurrentResponse;
            var previousResponse = GameStateMachine.Stop.PreviousResponse;

            // Parsed as !IsActive || (!IsReSpins && IsFullSlot): inherited handling applies when
            // re-spins are inactive, or when the footer is not yet in re-spin mode and the
            // detector reports a full slot. The cast requires the detector to be a
            // Slot178ReSpinsActivityEngineDetector whenever that operand is reached.
            if (!_reSpinDetector.IsActive(null, spinResponse, previousResponse) ||
                !_footer.IsReSpins && ((Slot178ReSpinsActivityEngineDetector)_reSpinDetector).IsFullSlot(spinResponse))
            {
                base.Handle(message);
                return;
            }

            // On a re-spin that is not the last one, the footer switches to re-spin mode and shows
            // a busy spin, and the inherited Stop handling is skipped.
            if (!_reSpinDetector.IsLastReSpin(spinResponse, previousResponse))
            {
                _footer.SetReSpinMode(true);
                _footer.ToBusySpin();
            }
            else
            {
                // On the last re-spin the mode is cleared before the inherited handling runs.
                _footer.SetReSpinMode(false);
                base.Handle(message);
            }
        }

        /// <summary>
        /// Handle Decelerate message
        /// </summary>
        /// <param name="message">Message</param>
        public override void Handle(Decelerate message)
        {
            var spinResponse = GameStateMachine.Stop.CurrentResponse;
            // Inherited handling runs only when neither the previous nor the current response has
            // re-spins; for example, previous 0 and current 3 sends the footer to busy stop
            // instead.
            if (GameStateMachine.Stop.PreviousResponse.ReSpinCount == 0 && spinResponse.ReSpinCount == 0)
            {
                base.Handle(message);
            }
            else
            {
                _footer.ToBusyStop();
            }
        }

        /// <summary>
        /// Move GameComponent's object HolderComponent
        /// </summary>
        /// <param name="movingObject">Object to move</param>
        private void MoveObjectToFooter(GameComponent movingObject)
        {
            // Detaches the object from its current parent, reparents it under the win holder and
            // hides it through Slot178Helper, which sets Hidden and then deinitializes.
            movingObject.GetParent().RemoveChild(movingObject, ComponentRemoveMode.ByReparent);
            _winHolder.AddChild(movingObject);
            Slot178Helper.DeactivateObject(movingObject);
        }

        /// <summary>
        /// Win effect
        /// </summary>
        /// <param name="message">Event</param>
        public void Handle(Slot178WinEffectEvent message)
        {
            // Events that arrive after the footer is disposed are dropped before any scene object
            // is touched.
            if (Footer.IsDisposed)
            {
                return;
            }

            // Runs only once: the scale below multiplies the current scale, so repeating it on
            // later events would compound it.
            if (!_isPositionCorrected)
            {
                // Example: a screen aspect ratio of 2.0 gives ratio 2.0 / 1.775 ≈ 1.127; with a
                // symbol width of 200 the coins sit about 112.7 units to the right, converted into
                // the win holder's local space.
                var ratio = MachineEnvironment.SlotsGame.DeviceScreen.ScreenAspectRatio / RatioIndex;
                _winFlyingObject.GetTransformModel().Position = _winHolder.GetTransformModel().InvertTransformVector(
                    new Vector2D(MachineEnvironment.ReelConfig.SymbolSize.X * ratio * 0.5f, 0));
                // On a 4:3 scene X is multiplied by ScaleiPadRatio and Y is divided by ratio;
                // otherwise only X is multiplied by ratio.
                _winFlyingObject.GetTransformModel().Scale =
                    MachineEnvironment.SlotsGame.DeviceScreen.SceneAspectRatio == AspectRatio.Aspect4X3
                        ? new Vector2D(_winFlyingObject.GetTransformModel().Scale.X * ScaleiPadRatio, _winFlyingObject.GetTransformModel().Scale.Y / ratio)
                        : new Vector2D(_winFlyingObject.GetTransformModel().Scale.X * ratio, _winFlyingObject.GetTransformModel().Scale.Y);

                // The glow is placed at the win holder's origin.
                _winGlowObject.GetTransformModel().Position = new Vector2D(0,0);

                _isPositionCorrected = true;
            }

            // Stops the previous effect, so a new event replaces it rather than overlapping it.
            _flyingObjActivator.Stop();

            // The coin flight runs in parallel with the glow sequence. The glow is activated at
            // once while a DurationGlow wait elapses. The footer win is then set to WinAmount, the
            // glow plays the state named by the lowercased WinType and is waited on, and finally
            // the glow is hidden again.
            _flyingObjActivator.Action = new ParallelInterval(
                    GetFlyAnimationAction(message),
                    new SequenceInterval(
                        new ParallelInterval(
                            new EmptyIntervalAction(DurationGlow),
                            new FuncIntervalAction(() => Slot178Helper.ActivateObject(_winGlowObject))),
                        new FuncIntervalAction(
                            () => Footer.SetWin(message.WinAmount, 0)),
                        _winGlowObject.PostStateMachineEventAndWait(message.WinType.ToString().ToLower()),
                        new FuncIntervalAction(() => Slot178Helper.DeactivateObject(_winGlowObject))));

            _flyingObjActivator.Start();
        }
        
        /// <summary>
        /// Returns the fly animation of the coins
        /// </summary>
        /// <param name="message">Message</param>
        private AbstractIntervalAction GetFlyAnimationAction(Slot178WinEffectEvent message)
        {
            var animationState = $"fly_{message.Index}";
            // The state id comes from the event index, so Index 2 gives fly_2; if the coins object
            // has no such state, a zero-length action is returned and only the glow sequence
            // plays.
            if (_winFlyingObject.GetStateMachine().FindStateById(animationState) == null)
            {
                return new EmptyIntervalAction(0);
            }

            // Shows the coins, waits for the fly state to finish, then hides and deinitializes
            // them.
            return new SequenceInterval(
                new FuncIntervalAction(() => Slot178Helper.ActivateObject(_winFlyingObject)),
                _winFlyingObject.PostStateMachineEventAndWait(animationState),
                new FuncIntervalAction(() => Slot178Helper.DeactivateObject(_winFlyingObject)));
        }
    }
}
