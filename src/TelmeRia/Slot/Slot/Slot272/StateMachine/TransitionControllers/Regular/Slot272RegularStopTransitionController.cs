/*
 * Builds the animation action for the regular MakeRequest-to-Stop transition. It first gives the
 * landing animators the current and previous responses. It then stops each engine in diagonal
 * strip order with the configured delay between engines. Each reel stops on the symbols held in
 * the response holder's SubViewReels[engine][reel]. Only the engine at the configured anticipation
 * index uses the anticipation variant; all others get the plain stop.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot272.Config.Regular;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot272.StateMachine.TransitionControllers.Regular
{
	public class Slot272RegularStopTransitionController : TransitionControllerBase
	{
		private readonly ISlot272RegularConfig _regularConfig;
		private readonly IMultiReelEngine _multiReelEngine;
		private readonly IMultiEngineResponseHolder _responseHolder;
		private readonly IReelSoundModel _soundModel;
		private readonly IAnticipationConfig _anticipationConfig;
		private readonly IResponseProvider<SpinResponse> _responseProvider;
		private readonly IAnticipationProvider _anticipationProvider;
		private readonly ILandingAnimator[] _landingAnimators;
		private readonly IStageHolder _stageHolder;

		public Slot272RegularStopTransitionController(
			ISlot272RegularConfig regularConfig,
			IMultiReelEngine multiReelEngine,
			IMultiEngineResponseHolder responseHolder,
			IReelSoundModel soundModel,
			IAnticipationConfig anticipationConfig,
			IResponseProvider<SpinResponse> responseProvider,
			IAnticipationProvider anticipationProvider,
			ILandingAnimator[] landingAnimators,
			IStageHolder stageHolder)
		{
			_regularConfig = regularConfig;
			_multiReelEngine = multiReelEngine;
			_responseHolder = responseHolder;
			_soundModel = soundModel;
			_anticipationConfig = anticipationConfig;
			_responseProvider = responseProvider;
			_anticipationProvider = anticipationProvider;
			_landingAnimators = landingAnimators;
			_stageHolder = stageHolder;
		}

		internal override AbstractIntervalAction BuildTransitionAction()
		{
			// Landing animators process the responses before the stop action is built.
			BaseLandingAnimator.ProcessResponse(
				_responseProvider.Current,
				_responseProvider.Previous,
				_landingAnimators
			);

			// The factory is called with each engine index; only the index that equals
			// AnticipationEngineIndex gets anticipation steps.
			return MultiEngineUtils.CreateSlotEngineStripAction(_regularConfig.DiagonalEngineStrip,
				_regularConfig.SlotEngineStopDelay,
				i => i == _regularConfig.AnticipationEngineIndex ? GetEngineStopAnticipationAction(i) : GetEngineStopAction(i));
		}

		/// <summary>
		/// Plain stop: stop sound, then for each reel a stop on its target symbols and a wait, then
		/// a wait for the whole slot and a sound fade.
		/// </summary>
		private AbstractIntervalAction GetEngineStopAction(int engineIndex)
		{
			return new SlotStopActionBuilder(_multiReelEngine.ReelEngines[engineIndex], _soundModel, BuildType.RegularReelSpinning)
				.AddReelStopSound()
				.AddReelStopAction((rb, reelIndex) =>
				{
					rb.AddReelStop(_responseHolder.SubViewReels[engineIndex][reelIndex])
						.AddWaitReelStop();
				}, BuildType.RegularReelSpinning)
				.AddWaitSlotStop()
				.AddFadeSlotStopSound()
				.Build();
		}

		private AbstractIntervalAction GetEngineStopAnticipationAction(int engineIndex)
		{
			// The cancellation token is captured once, while the action is being built, from the
			// stage current at that moment.
			var token = _stageHolder.CurrentStage.StageCancellationToken;

			return new SlotStopActionBuilder(_multiReelEngine.ReelEngines[engineIndex], _soundModel, BuildType.RegularReelSpinning)
				.AddReelStopSound()
				.AddReelStopAction((rb, reelIndex) =>
				{
					// If HasAnticipation(reelIndex) is true for a reel, that reel waits the
					// configured Duration before stopping; all anticipations are cleared after
					// each reel lands.
					rb.AddStartAnticipation(_anticipationProvider, token)
						.AddDelayIf(_anticipationConfig.Duration, () => _anticipationProvider.HasAnticipation(reelIndex))
						.AddReelStop(_responseHolder.SubViewReels[engineIndex][reelIndex])
						.AddWaitReelStop()
						.AddStopAllAnticipations();
				}, BuildType.RegularReelSpinning)
				.AddWaitSlotStop()
				.AddFadeSlotStopSound()
				.Build();
		}

		/// <summary>
		/// Links this controller to the MakeRequestToStopRegularSpin transition from MakeRequest to
		/// Stop.
		/// </summary>
		protected override TransitionIndex GetTransitionIndex()
		{
			return TransitionIndex.FromType<MakeRequestToStopRegularSpin<SpinResponse>>(from: "MakeRequest", to: "Stop");
		}
	}
}
