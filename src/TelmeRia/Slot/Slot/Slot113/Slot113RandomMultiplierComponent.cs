/*
 * Plays the random multiplier feature of a base-game spin in two stages. CreateAnimationActions
 * wraps the spin's base animation when a multiplier arrived outside free spins: it fades in, opens
 * the door, runs the head, shoots one multiplier step for each value from 2 up to the received
 * multiplier, then closes the door and hands over to the base animation. Run later counts the
 * footer win up to the unmultiplied amount, flies the last multiplier shown to the footer win
 * text, and counts on to the full win. _lastMultiplierFlyObject carries the shown multiplier from
 * the first stage to the second.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.Events;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using ReelsEngine.V2ToV3Migration;
using System;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot113 {
	internal class Slot113RandomMultiplierComponent : Slot113BaseWildComponent, IRunnerComponent {
		/// <summary>
		/// Length in milliseconds of both footer win count-ups, the one from zero and the one up to
		/// the multiplied win.
		/// </summary>
		private const int WinCountingTime = 1000;

		private readonly FooterComponent _footer;

		private ControlNode _multiplierFlyObject;
		private ControlNode _lastMultiplierFlyObject;
		private ControlNode _randomMultiplierObject;
		/// <summary>
		/// Vector2D.Zero means not yet captured, so FixFlyObjectPosition treats it as a first-call
		/// flag.
		/// </summary>
		private Vector2D _flyObjectInitialPosition;
		private Vector2D _slotScale;

		public Slot113RandomMultiplierComponent(Slot113Config config, Slot113DoorOpenerComponent doorOpenerComponent,
			FooterComponent footer) : base(config, doorOpenerComponent) {
			_footer = footer;
		}

		public override void Load(LoadContext context) {
			base.Load(context);
			_slotScale = context.Scene.GetTransformModel().Scale;
		}

		public override void OnGameSceneLoaded(GameComponent scene) {
			base.OnGameSceneLoaded(scene);
			_randomMultiplierObject = scene.FindById<ControlNode>("random_multiplier");
			_multiplierFlyObject = scene.FindById<ControlNode>("multiplier_fly");
		}

		private AbstractIntervalAction GetRunAnimation() => _randomMultiplierObject.GetAnimation("run");

		private AbstractIntervalAction GetShootAnimation() => _randomMultiplierObject.GetAnimation("shoot");

		/// <summary>
		/// For value 3 this looks up the child "x3" and the state "x3", then enters that state and
		/// plays the child's "shoot". It returns null when the child, the state machine or the
		/// state is missing, and the caller then skips that value.
		/// </summary>
		private AbstractIntervalAction GetMultiplierAnimation(long multiplierValue) {
			var stateName = "x" + multiplierValue;
			var multObj = _multiplierFlyObject.FindById<ControlNode>(stateName);
			if (multObj == null || _multiplierFlyObject.StateMachine == null) {
				return null;
			}

			// Set before the state check, so the fly stage uses the highest value whose child was
			// found, even if its state is missing.
			_lastMultiplierFlyObject = multObj;

			var multState = _multiplierFlyObject.StateMachine.FindStateById(stateName);
			if (multState == null) {
				return null;
			}

			return new SequenceInterval(multState.EnterAction, multObj.GetAnimation("shoot"));
		}

		private AbstractIntervalAction GetHeadBoomAnimation() => _randomMultiplierObject.GetAnimation("headboom");

		/// <summary>
		/// On the first call it records the node's world position, moves the node under the footer
		/// root with a high draw order, and copies the scale read from the slot scene in Load.
		/// Later calls only put it back at that point, undoing the previous fly.
		/// </summary>
		private void FixFlyObjectPosition() {
			if (_flyObjectInitialPosition != Vector2D.Zero) {
				_multiplierFlyObject.TransformModel.Position = _flyObjectInitialPosition;
				return;
			}

			_flyObjectInitialPosition = _multiplierFlyObject.TransformModel.WorldTransform.Position;
			_multiplierFlyObject.Parent.RemoveChild(_multiplierFlyObject);
			_footer.Footer.SlotFooter.RootComponent.AddChild(_multiplierFlyObject);
			_multiplierFlyObject.DrawOrder = 100;
			_multiplierFlyObject.TransformModel.Scale = _slotScale;
			_multiplierFlyObject.TransformModel.Position = _flyObjectInitialPosition;
		}

		private AbstractIntervalAction GetFlyAnimation() {
			if (_lastMultiplierFlyObject == null) {
				return new EmptyIntervalAction();
			}

			var multObjClosure = _lastMultiplierFlyObject;
			var flyAnimation = _lastMultiplierFlyObject.GetAnimation("fly");
			// Targets the win text's world position moved right by half its width; a width of 200
			// gives 100 to the right.
			var offset = new Vector2D(_footer.Footer.SlotFooter.WinText.BoundingRect.Width * .5f, 0);
			var targetPos = _footer.Footer.SlotFooter.WinText.TransformModel.WorldTransform.Position + offset;
			// Moves from the captured start to the target over the length of the child's own "fly"
			// animation.
			var action = new InterpolateIntervalAction<Vector2D>().WithParameters(flyAnimation.DurationInMilliseconds,
				_flyObjectInitialPosition,
				targetPos,
				(a, b, t) => new Vector2D(MathHelper.LinearInterpolation(a.X, b.X, t),
					MathHelper.LinearInterpolation(a.Y, b.Y, t)));
			// The copied reference keeps these events on the child captured here, even if
			// _lastMultiplierFlyObject changes before the action runs.
			action.Beginning += () => multObjClosure.PostStateMachineEvent("fly");
			action.Done += () => multObjClosure.PostStateMachineEvent("hide");
			action.ValueChange +=
				position => _multiplierFlyObject.TransformModel.Position = position;
			return action;
		}

		protected AbstractIntervalAction GetSetWinValueAnimation(long win) {
			var counter = new InterpolateIntervalAction<double>().WithParameters(WinCountingTime, 0, win,
				MathHelper.LinearInterpolation);
			counter.ValueChange += x => _footer.Footer.SetWin((long) Math.Round(x));
			return counter;
		}

		/// <summary>
		/// Counts from the win before the multiplier to the full win, e.g. win 600 with multiplier
		/// 3 counts 200 to 600, while the win event is sent in parallel.
		/// </summary>
		private AbstractIntervalAction GetBalanceUpdateAnimation(SpinResponse spinResponse) {
			var counter = new InterpolateIntervalAction<double>().WithParameters(WinCountingTime,
				spinResponse.WinAmount / spinResponse.RandomEventMultiplier, spinResponse.WinAmount,
				MathHelper.LinearInterpolation);
			counter.ValueChange += x => _footer.Footer.SetWin((long) Math.Round(x));
			var winEvent = new FuncIntervalAction(() =>
				MachineEnvironment.EventAggregator.SendMessageAsync(new SlotEvents.Win(spinResponse.WinAmount, 0)));
			return new ParallelInterval(counter, winEvent);
		}

		protected override AbstractIntervalAction CreateAnimationActions(SpinResponse spinResponse,
			AbstractIntervalAction baseAnimation) {
			// Run repeats this same check, so both stages play or neither does.
			if (SlotStateListener.IsFreeSpins || !Slot113Helper.IsRandomMultiplierReceived(spinResponse)) {
				return baseAnimation;
			}

			// Resets the fly node before the new sequence plays.
			FixFlyObjectPosition();

			long randomEventMultiplier = spinResponse.RandomEventMultiplier;
			var passItems = new List<AbstractIntervalAction> {
				DisableControllsAction,
				GetMuteSoundAnimation(),
				ActionPlans.Sounds.PlayLooping(BgSound),
				GetShowFadeAnimation(), GetDoorOpenAnimation(), GetRunAnimation()
			};
			// A multiplier of 3 adds steps x2 and x3, each paired with the head's shoot; a
			// multiplier of 1 or less adds none.
			for (int i = 2; i <= randomEventMultiplier; i++) {
				var multiplierAnimation = GetMultiplierAnimation(i);
				if (multiplierAnimation != null) {
					passItems.Add(new ParallelInterval(GetShootAnimation(), multiplierAnimation));
				}
			}

			passItems.Add(GetHeadBoomAnimation());
			passItems.Add(GetDoorCloseAnimation());
			passItems.Add(ActionPlans.Sounds.Stop(BgSound));
			passItems.Add(GetHideFadeAnimation());
			// The spin's own animation plays only after the door closes and the fade hides.
			passItems.Add(baseAnimation);
			return new SequenceInterval(passItems);
		}

		public void Run(Awaiter<bool> awaiter) {
			var spinResponse = GameStateMachine.Stop.CurrentResponse;
			if (SlotStateListener.IsFreeSpins || !Slot113Helper.IsRandomMultiplierReceived(spinResponse)) {
				return;
			}

			long randomEventMultiplier = spinResponse.RandomEventMultiplier;
			// Shows the unmultiplied win for RandomMultiplierWinShowTime, rounded to whole
			// milliseconds, before the fly starts.
			var animationList = new List<AbstractIntervalAction> {
				GetSetWinValueAnimation(spinResponse.WinAmount / randomEventMultiplier),
				new EmptyIntervalAction((int) Math.Round(Config.RandomMultiplierWinShowTime)),
				GetFlyAnimation(), GetBalanceUpdateAnimation(spinResponse), GetPlaySoundAnimation(),
				EnableControllsAction
			};
			var multAnimation = new SequenceInterval(animationList);
			
			// The awaiter is held until the sequence's Done fires once, then released.
			awaiter.AddRef();
			GetActionActivator().Stop();
			GetActionActivator(multAnimation).Start();

			EventUtils.SubscribeFireOnceEvent(a => multAnimation.Done += a, a => multAnimation.Done -= a, () => awaiter.Release());
		}
	}
}
