/*
 * Builds the animations for the free-spins progress feature on top of the base provider. A flying
 * coin is placed over the icon cell it starts from and stays hidden except while its "show"
 * animation plays. It reports the start and end of the flight through CoinFlyStarted and
 * CoinFlyEnded. Before either slot-opening animation, the coins-to-collect counter text is
 * refreshed from the progressive state. The counter text node is looked up once in the
 * constructor.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot119.FreeSpins;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot153.FreeSpins
{
	internal class Slot153AnimationActionsProvider : Slot119AnimationActionsProvider
	{
		private const string CoinsCollectObjectId = "coins_collect";
		private readonly int _progressStepSize;
		private readonly BitmapTextNode _coinsCollectTextField;

		public Slot153AnimationActionsProvider(GameComponent scene, MultiReelEngines multiReelEngines,
		    int substituteIconId, int progressStepSize) : base(scene, multiReelEngines, substituteIconId)
		{
			_progressStepSize = progressStepSize;

			// The path "dimmed_top_slot" then "coins_collect" then "txt" must already exist in the
			// scene when the provider is constructed.
			_coinsCollectTextField = scene.FindById<AbstractNode>("dimmed_top_slot").FindById<AbstractNode>(CoinsCollectObjectId)
				.FindById<BitmapTextNode>("txt");
		}

		public override AbstractIntervalAction GetFlyingObjectsAnimation(int reelEngineIndex, ControlNode flyingObj,
			Slot119FlyTarget target, IconIndex icon, Vector2D holderPosition)
		{
			var symbolSize = MultiReelEngines.ReelEngines[reelEngineIndex].ReelConfig.SymbolSize;
			var show = flyingObj.GetAnimation("show");
			flyingObj.TransformModel.Position = holderPosition + new Vector2D(symbolSize.X * icon.Reel, symbolSize.Y * icon.Line);
			// The coin stays hidden until the sequence begins, so it does not show at its start
			// cell before the animation runs.
			flyingObj.Hidden = true;
			var animationAction = new SequenceInterval(show);
			animationAction.Beginning += () =>
			{
				flyingObj.Hidden = false;
				CoinFlyStarted(flyingObj, target);
			};
			animationAction.Done += () =>
			{
				flyingObj.Hidden = true;
				CoinFlyEnded(flyingObj, target);
			};
			return animationAction;
		}

		private AbstractIntervalAction GetCoinsToCollectAnimation(ProgressiveState state)
		{
			// The counter is computed when the action runs, not when it is built, using the state
			// object captured here.
			return new FuncIntervalAction(() =>
			{
				_coinsCollectTextField.TextRenderer.Text =
					Slot153Helper.GetCoinsToCollect(state, _progressStepSize).ToString();
			});
		}

		public override AbstractIntervalAction GetOpenFirstSlotAnimation(ProgressiveState state)
		{
			// The counter text is set first, then the base opening animation plays.
			return new SequenceInterval(GetCoinsToCollectAnimation(state), base.GetOpenFirstSlotAnimation(state));
		}

		public override AbstractIntervalAction GetOpenSecondSlotAnimation(ProgressiveState state)
		{
			return new SequenceInterval(GetCoinsToCollectAnimation(state), base.GetOpenSecondSlotAnimation(state));
		}
	}
}
