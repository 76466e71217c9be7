/*
 * Drives a bucket-shaped progress panel for a puzzle feature by turning status changes into timed
 * state-machine events on the panel and on its play button. ActivateFeature classifies the move
 * from the previous status to the new one, builds a list of actions from one of four
 * status-to-event tables, and hands that list to ActionLauncher to run. The map scene is taken out
 * of the slot scene, and a disabled button is placed on it as the map button; the timer and
 * open-map hooks do nothing. The play button's upgrade role shows for every status except Giant.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Renderers;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Shared.Slot.Components.PuzzleFeature;
using TelmeRia.Shared.Slot.Components.PuzzleFeature.Panel;
using TelmeRia.Slot.Components.ProgressPanel;

namespace TelmeRia.Slot.Slot.Slot185.Progress
{
	internal class Slot185ProgressPanelView : PuzzleProgressPanelView
	{
		/// <summary>
		/// Events posted to Panel when the bucket grows into a status; Small and Medium share the
		/// same "min" look.
		/// </summary>
		private readonly IReadOnlyDictionary<PuzzleProgressFeatureStatus, string> _mapFeatureStatusToUp = new Dictionary<PuzzleProgressFeatureStatus, string>
		{
			{ PuzzleProgressFeatureStatus.Small,    BucketStates.Min },
			{ PuzzleProgressFeatureStatus.Medium,   BucketStates.Min },
			{ PuzzleProgressFeatureStatus.Big,      BucketStates.Mid },
			{ PuzzleProgressFeatureStatus.Giant,    BucketStates.Max },
		};

		/// <summary>
		/// Events for shrinking into a status; Medium and Big use their own down variants here.
		/// </summary>
		private readonly IReadOnlyDictionary<PuzzleProgressFeatureStatus, string> _mapFeatureStatusToDown = new Dictionary<PuzzleProgressFeatureStatus, string>
		{
			{ PuzzleProgressFeatureStatus.Small,    BucketStates.Min },
			{ PuzzleProgressFeatureStatus.Medium,   BucketStates.MinDown },
			{ PuzzleProgressFeatureStatus.Big,      BucketStates.MidDown },
			{ PuzzleProgressFeatureStatus.Giant,    BucketStates.Max },
		};

		/// <summary>
		/// Events for enabling at a status; Big and Giant use static variants.
		/// </summary>
		private readonly IReadOnlyDictionary<PuzzleProgressFeatureStatus, string> _mapFeatureStatusToUiStatic = new Dictionary<PuzzleProgressFeatureStatus, string>
		{
			{ PuzzleProgressFeatureStatus.Small,    BucketStates.Min },
			{ PuzzleProgressFeatureStatus.Medium,   BucketStates.Min },
			{ PuzzleProgressFeatureStatus.Big,      BucketStates.MidStatic },
			{ PuzzleProgressFeatureStatus.Giant,    BucketStates.MaxStatic },
		};

		/// <summary>
		/// Events for disabling, looked up by the status held before the change, so the disabled
		/// look keeps the old size: for example, a previous status of Big gives "dis_mid".
		/// </summary>
		private readonly IReadOnlyDictionary<PuzzleProgressFeatureStatus, string> _mapFeatureStatusToUiDisable = new Dictionary<PuzzleProgressFeatureStatus, string>
		{
			{ PuzzleProgressFeatureStatus.Small,    BucketStates.MinDisabled },
			{ PuzzleProgressFeatureStatus.Medium,   BucketStates.MinDisabled },
			{ PuzzleProgressFeatureStatus.Big,      BucketStates.MidDisabled },
			{ PuzzleProgressFeatureStatus.Giant,    BucketStates.MaxDisabled },
		};

		private const string EventDisable = "dis";
		private const string EventEnable = "up";

		protected override string ProgressMapHolderName => "drops_container_holder";

		protected override AbstractNode GetProgressMapScene(ProgressPanelViewParameters parameters)
		{
			var sceneObj = parameters.MachineEnvironment.SlotScene.FindById<AbstractNode>("drops_container");
			// The node is detached from the slot scene and handed back to the base class.
			sceneObj.Parent.RemoveChild(sceneObj);
			return sceneObj;
		}

		protected override void InitializePuzzle()
		{
			var container = ProgressMapScene.FindById<ContainerNode>("fly_holder");
			// The button sits at the fly_holder position, starts disabled, and is stored in
			// OpenMapButton.
			OpenMapButton = new ButtonNode(Panel.Game, 0)
			{
				TransformModel =
				{
					Position = container.TransformModel.Position,
				},
				Disabled = true,
			};

			ProgressMapScene.AddChild(OpenMapButton);
		}

		protected override void InitializeTimer(PuzzleProgressFeatureTimer timerManager)
		{
			//do nothing
		}

		protected override void OnOpenMapRequested()
		{
			//do nothing
		}

		public override void ActivateFeature(
			PuzzleProgressFeatureStatus status,
			PuzzleProgressFeatureStatus previousStatus,
			bool showAnimation)
		{
			// The order of checks matters: a move from Disabled or Disconnection to an active
			// status counts as enabling, and a move into a disabled status is handled before any
			// size comparison. For example, Disabled to Big gives "mid_static", the button event
			// "up" and the button enabled. If no case matches, for instance the same active status
			// twice, the list stays empty.
			var actions = new List<AbstractIntervalAction>();
			if (IsEnabling(status, previousStatus))
			{
				actions.AddRange(EnableBucket(status));
			}
			else if (IsDisabled(status))
			{
				actions.AddRange(DisableBucket(previousStatus));
			}
			else if (IsIncreasing(status, previousStatus))
			{
				actions.AddRange(IncreaseBucket(status, previousStatus));
			}
			else if (IsDecreasing(status, previousStatus))
			{
				actions.AddRange(DecreaseBucket(status, previousStatus));
			}
			else if (IsInitializing(status, previousStatus))
			{
				actions.AddRange(SetInitialAppearance(status));
			}

			ActionLauncher.StartActionsAsync(actions);
		}

		private IEnumerable<AbstractIntervalAction> SetInitialAppearance(PuzzleProgressFeatureStatus status)
		{
			var result = new List<AbstractIntervalAction>();
			// An active status uses the enabling table; any other status goes through the
			// disabling table, which has entries only for the four active statuses.
			result.AddRange(IsActive(status) ? EnableBucket(status) : DisableBucket(status));
			// A Giant start turns the button "off", because the upgrade button is not shown at
			// that size.
			if (!IsButtonUpgradeVisible(status))
			{
				result.Add(new FuncIntervalAction(() => LetsPlayButton.PostStateMachineEvent("off")));
			}
			
			return result;
		}

		private bool IsInitializing(
			PuzzleProgressFeatureStatus status,
			PuzzleProgressFeatureStatus previousStatus) =>
			status != PuzzleProgressFeatureStatus.None &&
			previousStatus == PuzzleProgressFeatureStatus.None;

		/// <summary>
		/// The comparison relies on the numeric order of the enum's active values.
		/// </summary>
		private bool IsIncreasing(
			PuzzleProgressFeatureStatus status,
			PuzzleProgressFeatureStatus previousStatus) =>
			IsActive(status) &&
			IsActive(previousStatus) &&
			previousStatus < status;

		private bool IsDecreasing(
			PuzzleProgressFeatureStatus status,
			PuzzleProgressFeatureStatus previousStatus) =>
			IsActive(status) &&
			IsActive(previousStatus) &&
			previousStatus > status;

		private bool IsEnabling(
			PuzzleProgressFeatureStatus status,
			PuzzleProgressFeatureStatus previousStatus) =>
			IsActive(status) &&
			IsDisabled(previousStatus);

		private bool IsActive(PuzzleProgressFeatureStatus status) =>
			status == PuzzleProgressFeatureStatus.Small ||
			status == PuzzleProgressFeatureStatus.Medium ||
			status == PuzzleProgressFeatureStatus.Big ||
			status == PuzzleProgressFeatureStatus.Giant;

		private bool IsDisabled(PuzzleProgressFeatureStatus status) =>
			status == PuzzleProgressFeatureStatus.Disconnection ||
			status == PuzzleProgressFeatureStatus.Disabled;

		private IEnumerable<AbstractIntervalAction> IncreaseBucket(
			PuzzleProgressFeatureStatus status,
			PuzzleProgressFeatureStatus previousStatus) =>
			ChangeBucketAmountUi(status, previousStatus, _mapFeatureStatusToUp, true);

		private IEnumerable<AbstractIntervalAction> DecreaseBucket(
			PuzzleProgressFeatureStatus status,
			PuzzleProgressFeatureStatus previousStatus) =>
			ChangeBucketAmountUi(status, previousStatus, _mapFeatureStatusToDown, false);

		private IEnumerable<AbstractIntervalAction> EnableBucket(PuzzleProgressFeatureStatus status) =>
			ChangeBucketStateUi(status, _mapFeatureStatusToUiStatic, true);

		private IEnumerable<AbstractIntervalAction> DisableBucket(PuzzleProgressFeatureStatus previousStatus) =>
			ChangeBucketStateUi(previousStatus, _mapFeatureStatusToUiDisable, false);

		/// <summary>
		/// Because this is an iterator, its visibility checks run when ActivateFeature's AddRange
		/// enumerates it, while the lambdas post their events only later, when ActionLauncher runs
		/// them.
		/// </summary>
		private IEnumerable<AbstractIntervalAction> ChangeBucketAmountUi(
			PuzzleProgressFeatureStatus status,
			PuzzleProgressFeatureStatus previousStatus,
			IReadOnlyDictionary<PuzzleProgressFeatureStatus, string> states,
			bool isInPreviousStateWasVisible)
		{
			// isInPreviousStateWasVisible is true for growth and false for shrinking, and the
			// button event is posted only when visibility flips in that direction. Big to Giant
			// goes from visible to hidden, giving "off" and "max". Giant to Medium goes from
			// hidden to visible, giving "on" and "min_down". Any other move only posts the panel
			// event.
			var isUpgradeVisible = IsButtonUpgradeVisible(status);
			if (IsButtonUpgradeVisible(previousStatus) == isInPreviousStateWasVisible && isUpgradeVisible == !isInPreviousStateWasVisible)
			{
				yield return new FuncIntervalAction(() =>
				{
					var eventName = isInPreviousStateWasVisible ? "off" : "on";
					LetsPlayButton.PostStateMachineEvent(eventName);
					Panel.PostStateMachineEvent(states[status]);
				});
			}
			else
			{
				yield return new FuncIntervalAction(() => Panel.PostStateMachineEvent(states[status]));
			}
			// The button is disabled whenever the new status is Giant; the effect node may be
			// absent, so it is null-checked.
			yield return new FuncIntervalAction(() => LetsPlayButton.Disabled = !isUpgradeVisible);
			yield return new FuncIntervalAction(() => LetsPlayEffect?.PostStateMachineEvent("on"));
		}

		private IEnumerable<AbstractIntervalAction> ChangeBucketStateUi(
			PuzzleProgressFeatureStatus status,
			IReadOnlyDictionary<PuzzleProgressFeatureStatus, string> states,
			bool isTouchable)
		{

			// A status outside the four active ones yields no actions. For Giant, only the panel
			// event and the Disabled flag are set, with no button event.
			if (states.ContainsKey(status))
			{
				yield return new FuncIntervalAction(() => Panel.PostStateMachineEvent(states[status]));
				if (IsButtonUpgradeVisible(status))
				{
					yield return new FuncIntervalAction(() => LetsPlayButton.PostStateMachineEvent(isTouchable
						? EventEnable
						: EventDisable));
				}
				yield return new FuncIntervalAction(() => LetsPlayButton.Disabled = !isTouchable);
			}
		}

		/// <summary>
		/// True for every status except Giant, including None and the disabled statuses.
		/// </summary>
		private bool IsButtonUpgradeVisible(PuzzleProgressFeatureStatus status)
		{
			return status != PuzzleProgressFeatureStatus.Giant;
		}

		/// <summary>
		/// Event names posted to Panel's state machine.
		/// </summary>
		private static class BucketStates
		{
			public const string Min = "min";
			public const string Mid = "mid";
			public const string Max = "max";
			public const string MinDown = "min_down";
			public const string MidDown = "mid_down";
			public const string MidStatic = "mid_static";
			public const string MaxStatic = "max_static";
			public const string MinDisabled = "dis_min";
			public const string MidDisabled = "dis_mid";
			public const string MaxDisabled = "dis_max";
		}
	}
}
