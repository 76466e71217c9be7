/*
 * Adapts the generic random feature panel to the wheel. Holders slide linearly between cells, and
 * new prizes wait a configured delay before appearing. Placement, queueing and compression each
 * re-stamp the holder's cell index so its prize is read from the matching wheel entry. Triggering
 * moves nothing: it syncs the won cell's index and prepares mystery cells for the mini game, and
 * refill only re-syncs indexes.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components.RandomFeature;
using TelmeRia.Slot.Components.RandomFeature.Holder;
using TelmeRia.Slot.Components.RandomFeature.Panel;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot197.WheelFeature
{
	internal class Slot197WheelFeaturePanel : RandomFeaturePanel<IWheelFeatureItem>
	{
		private readonly int _delayBeforeNewPrize;
		private readonly IPrizeStateHelper _stateHelper;

		public Slot197WheelFeaturePanel
		(
			MachineEnvironment environment, ActionLauncher actionLauncher,
			RandomFeatureConfig<IWheelFeatureItem> featureConfig,
			IRandomFeatureHolderFactory<IWheelFeatureItem> holderFactory,
			int delayBeforeNewPrize, IPrizeStateHelper stateHelper
		)
		: base(environment.ReelEngine, environment.SlotScene, actionLauncher, featureConfig, holderFactory)
		{
			_delayBeforeNewPrize = delayBeforeNewPrize;
			_stateHelper = stateHelper;
		}

		protected override IRandomFeaturePanelNameConvention CreateNameConvention()
		{
			return new Slot197FeaturePanelNameConvention();
		}

		protected override AbstractIntervalAction GetMovingAction(AbstractNode source, AbstractNode target, int turnoverCount, IRandomFeatureHolder<IWheelFeatureItem> holder)
		{
			// Duration scales with the cells crossed: 200 ms per move over 3 cells gives 600 ms.
			var moveAction = new InterpolateIntervalAction<Vector2D>
			{
				InterpolateFunction = Vector2D.LinearInterpolationDelegate,
				DurationInMilliseconds = FeatureConfig.SingleMoveDuration * turnoverCount,
				StartValue = source.TransformModel.Position,
				EndValue = target.TransformModel.Position
			};

			var movingObject = holder.SceneObject;
			// Each interpolation step writes the position straight onto the holder's node.
			moveAction.ValueChange += value => movingObject.GetTransformModel().Position = value;

			return moveAction;
		}

		protected override IRandomFeatureHolder<IWheelFeatureItem> GetHolder(int cellIndex)
		{
			var holder = (ISlot197WheelFeatureHolder)base.GetHolder(cellIndex);
			// The holder's index has to match its queue cell, because its prize lookup uses it.
			holder.SetIndex(cellIndex);
			return holder;
		}

		protected override AbstractIntervalAction GetElementStartAction(int position, IRandomFeatureHolder<IWheelFeatureItem> holder)
		{
			// The delay runs before the base start action, so a new prize appears only after
			// _delayBeforeNewPrize.
			return new SequenceInterval
			(
				new DelayAction(_delayBeforeNewPrize),
				base.GetElementStartAction(position, holder)
			);
		}

		protected override void EnqueueHolder(IRandomFeatureHolder<IWheelFeatureItem> holder, int index)
		{
			base.EnqueueHolder(holder, index);
			((ISlot197WheelFeatureHolder)holder).SetIndex(index);
		}

		protected override AbstractIntervalAction GetElementCompressAction(QueuePositionMove move)
		{
			return new SequenceInterval
			(
				base.GetElementCompressAction(move),
				new FuncIntervalAction(() =>
					{
						// Runs after the compress movement ends, taking the holder now in the
						// target cell and giving it that index.
						var holder = (ISlot197WheelFeatureHolder)FeatureQueue.Items[move.Target];
						holder.SetIndex(move.Target);
					}
				)
			);
		}

		public override Task<IRandomFeatureHolder<IWheelFeatureItem>> TriggerAsync(RandomFeatureTriggerInfo<IWheelFeatureItem> info, CancellationToken token)
		{
			// Cells are offset by one from reels, matching the detector: reel 2 maps to cell 3.
			var index = info.Reel + 1;
			var feature = FeatureQueue.Items[index];
			if (feature is ISlot197WheelFeatureHolder featureHolder)
			{
				featureHolder.SetIndex(index);
				var state = featureHolder.GetFeatureState();
				// Only mystery cells are flagged for the mini game; other cells keep their state.
				if (state == _stateHelper.MysteryStateId)
					featureHolder.SetReadyForMiniGame();
			}
			
			// The holder is returned without any animation, and a holder of another type comes
			// back untouched.
			return Task.FromResult(feature);
		}

		public override Task RefillAsync(IList<IWheelFeatureItem> features, CancellationToken token)
		{
			// The features argument is ignored; cells 0 to 5 only get their indexes refreshed.
			for (var index = 0; index < 6; index++)
			{
				if (FeatureQueue.Items[index] is ISlot197WheelFeatureHolder featureHolder)
					featureHolder.SetIndex(index);
			}
			
			return Task.FromResult(0);
		}

		protected override void InitializeFeatureHolderPool()
		{
			base.InitializeFeatureHolderPool();

			if ((FeatureQueue != null))
			{
				foreach (var featureHolder in FeatureQueue.Items)
				{
					// Every queued holder starts empty, which shows the default state and stops it
					// listening for messages.
					featureHolder.ChangeFeature(null);
				}
			}
		}

		public override void Release(IRandomFeatureHolder<IWheelFeatureItem> holder)
		{
		}
	}
}
