/*
 * Builds the timed action that runs when the game moves into respins. The action plays the pending
 * base-game actions and wins, then changes the screen to respin mode, then removes the reel cover.
 * It draws on fifteen injected collaborators plus the config. The state changes are made in one
 * synchronous step placed after all the animations, so the player never sees the respin mode
 * before the win and start animations have finished.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.RespinsSlot.Transitions;
using TelmeRia.Slot.Slot.Slot141.Engine;
using TelmeRia.Slot.Slot.Slot214.Animations;
using TelmeRia.Slot.Slot.Slot253.Footer;
using TelmeRia.Slot.Slot.Slot253.Jackpot;
using TelmeRia.Slot.Slot.Slot253.Respin;
using TelmeRia.Slot.Slot.Slot253.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot253.Sticky;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot253.Transitions;

public class Slot253BeginReSpinsTransitionController : TransitionControllerBase
{
	private readonly IStageHolder _stage;

	private readonly ICatsController _cats;

	private readonly Slot253Config _config;

	private readonly ISlotSwitcher _switcher;

	private readonly IFrameController _frames;

	private readonly IReelCoverController _cover;

	private readonly ISlot253WinUpdater _updater;

	private readonly ILineAnimator _lineAnimator;

	private readonly IBackgroundSwitcher _background;

	private readonly IRespinPanelController _respinPanel;

	private readonly IRespinLightsController _anticipatior;

	private readonly IStickyIconsController _stickyController;

	private readonly ISlot253RespinController _respinController;

	private readonly IList<ISlotActionProvider> _actionProviders;

	private readonly IResponseProvider<SpinResponse> _responseProvider;

	private readonly IJackpotAnimationManager _jackpotManager;

	public Slot253BeginReSpinsTransitionController(ISlot253RespinController respinController, ISlotSwitcher switcher, ILineAnimator lineAnimator, ICatsController cats, IList<ISlotActionProvider> actionProviders, Slot253Config config, IResponseProvider<SpinResponse> responseProvider, IBackgroundSwitcher background, IRespinPanelController respinPanel, IStageHolder stage, ISlot253WinUpdater updater, IReelCoverController cover, IFrameController frames, IJackpotAnimationManager jackpotManager, IStickyIconsController stickyController, IRespinLightsController anticipatior)
	{
		_cats = cats;
		_cover = cover;
		_stage = stage;
		_frames = frames;
		_config = config;
		_updater = updater;
		_switcher = switcher;
		_background = background;
		_respinPanel = respinPanel;
		_anticipatior = anticipatior;
		_lineAnimator = lineAnimator;
		_jackpotManager = jackpotManager;
		_actionProviders = actionProviders;
		_respinController = respinController;
		_stickyController = stickyController;
		_responseProvider = responseProvider;
	}

	internal override AbstractIntervalAction BuildTransitionAction()
	{
		// The steps run in series. First the provider actions play in sequence, then the win
		// updates, then the line animation and the frame preparation are each awaited in turn.
		// After that come the respin start animations, then StartRespinActions, then hiding the
		// cover. The stage token is read once, when this action is built. The lambdas ignore the
		// token they receive.
		return new SeriesAction(new SequenceInterval(_actionProviders.Select((ISlotActionProvider x) => x.GetAction()).ToList()), new FuncIntervalAction(_updater.UpdateWin, true), new LazyTaskAction((System.Threading.CancellationToken token) => _lineAnimator.ExecuteLineActionAsync(), _stage.CurrentStage.StageCancellationToken), new LazyTaskAction((System.Threading.CancellationToken token) => _frames.PrepareFramesAsync(), _stage.CurrentStage.StageCancellationToken), _respinController.GetStartAnimations(), new FuncIntervalAction(StartRespinActions, true), _cover.Hide());
	}

	/// <summary>
	/// Sticky icons are restored before the win is reset and the view is switched. The counter
	/// shows ReSpinCount from the current response. The slot mode comes from
	/// SwitcherConfig.RespinSlotMode.
	/// </summary>
	private void StartRespinActions()
	{
		_stickyController.RestoreStickyIcons();
		_updater.ResetWin();
		_cats.Show();
		_background.ShowRespinBackground();
		_switcher.Switch(_config.SwitcherConfig.RespinSlotMode);
		_respinPanel.UpdateCounter(_responseProvider.Current.ReSpinCount);
		_jackpotManager.UpdateJackpotAnimations();
		_anticipatior.ShowLights();
	}

	protected override TransitionIndex GetTransitionIndex()
	{
		// Ties this controller to the transition on MakeRequestToStopBeginRespins between
		// "MakeRequest" and "Stop".
		return TransitionIndex.FromType<MakeRequestToStopBeginRespins<SpinResponse>>("MakeRequest", "Stop");
	}
}
