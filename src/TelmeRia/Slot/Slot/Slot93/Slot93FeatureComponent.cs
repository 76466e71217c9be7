/*
 * Drives a slot machine's giant icon, per-reel sand-fall animations and random voice lines. It
 * finds scene and sound nodes as the scene and resources load. On Initialize, and again whenever a
 * start-game response event arrives, it shows the giant icon if one is on the initial reels. Other
 * code asks it for interval actions for reel falls, giant icon start, skip and reset, and voice
 * playback. Stop and stop-autospin presses end the running giant icon action. When a node or
 * animation state is missing, it returns a zero-length empty action instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Fsm;
using TelmeRia.Core.BaseGame;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using TelmeRia.Slot.Events.FooterEvents;
using Monosyne.Scene.V3;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot93
{
  internal class Slot93FeatureComponent : EnvironmentComponent, IListener<StopPressed>, IListener<StopAutoSpinPressed>, IListener<Slot93Events.StartGameResponseReceived>
  {
    /// <summary>
    /// Random.Next's upper bound is exclusive, so voice events range from vo_0 to vo_6.
    /// </summary>
    private const int MaxRandomVoices = 7;
    private readonly Random _random = new Random();
    private GameComponent _gameScene;
    private ControlNode _giantIcon;
    private ControlNode _randomVoice;
    private ControlNode _freeSpinsBg;
    /// <summary>
    /// Indexes line up with reel numbers only when every sands_fall_N node exists, because missing
    /// nodes are skipped, not padded.
    /// </summary>
    private readonly List<ControlNode> _sandFalls = new List<ControlNode>();
    private SoundPlayerNode _fallSound;
    private ResponseWrapper _responseWrapper;
    /// <summary>
    /// Holds the giant icon start action so a stop press can end it; it is cleared when the skip
    /// action finishes.
    /// </summary>
    private AbstractIntervalAction _currentGiantIconAction;
    private AbstractIntervalAction _currentGiantIconSkipAction;
    private IResourceFactory _resourceFactory;

    public override void ProcessEnvironment()
    {
      // Relies on _gameScene having been set by OnGameSceneLoaded before this runs.
      CollectSandFalls(MachineEnvironment.ReelConfig.ReelCount);
    }

    public override void OnGameSceneLoaded(GameComponent scene)
    {
      base.OnGameSceneLoaded(scene);
      _gameScene = scene;
      _randomVoice = _gameScene.FindById<ControlNode>("random_voice");
      _freeSpinsBg = _gameScene.FindById<ControlNode>("fs_bg");
    }

    public override void Load(LoadContext context)
    {
      base.Load(context);
      _responseWrapper = context.ResponseWrapper;
      _resourceFactory = context.ResourceFactory;
      var collapsingNode = context.SoundsScene.FindById<ControlNode>("collapsing");
      if (collapsingNode != null && collapsingNode.Children.Count > 0)
      {
        // Only the first child of the collapsing node is used, and only if it is a
        // SoundPlayerNode.
        _fallSound = collapsingNode.Children[0] as SoundPlayerNode;
      }
    }

    public override void Initialize()
    {
      base.Initialize();

      // Depends on Load having stored _responseWrapper before Initialize.
      if (_responseWrapper.REStartGameResponse != null)
      {
        ShowInitialGiantIcon(_responseWrapper.REStartGameResponse.InitialReels);
      }
    }

    public override void Subscribe()
    {
      base.Subscribe();
      MachineEnvironment.EventAggregator.AddListener(this);
    }

    public override void Unsubscribe()
    {
      base.Unsubscribe();
      MachineEnvironment.EventAggregator.RemoveListener(this);
    }

    public void Handle(StopPressed message)
    {
      DoGiantIconSkip();
    }

    public void Handle(StopAutoSpinPressed message)
    {
      DoGiantIconSkip();
    }

    public void Handle(Slot93Events.StartGameResponseReceived message)
    {
      ShowInitialGiantIcon(message.Response.InitialReels);
    }

    public SoundPlayerNode GetFallSound()
    {
      return _fallSound;
    }

    private void LoadGiantIcon()
    {
      // The icon is loaded and attached once, then reused; if the holder or resource is missing,
      // _giantIcon stays null and later calls try again.
      if (_giantIcon != null)
      {
        return;
      }

      var holder = _gameScene.FindById<ControlNode>("door_holder");
      if (holder == null)
      {
        return;
      }
      _giantIcon = _resourceFactory.Load<AbstractNode>("slot/scatterpay.object") as ControlNode;
      if (_giantIcon == null)
      {
        return;
      }
      holder.AddChild(_giantIcon);
    }

    private void CollectSandFalls(int reelsCount)
    {
      for (int i = 0; i < reelsCount; i++)
      {
        var sandFall = _gameScene.FindById<ControlNode>("sands_fall_" + i);
        if (sandFall != null)
        {
          _sandFalls.Add(sandFall);
        }
      }
    }

    private AbstractIntervalAction GetReelAnimation(int reel, string animName)
    {
      // Out-of-range reels and nodes with no state machine get an empty action, so callers can
      // chain the result without checks.
      if (reel >= _sandFalls.Count || _sandFalls[reel].StateMachine == null)
      {
        return new EmptyIntervalAction(0);
      }

      var animationState = _sandFalls[reel].StateMachine.FindStateById(animName);
      if (animationState != null)
      {
        return animationState.EnterAction;
      }
      return new EmptyIntervalAction(0);
    }

    private bool IsFreeSpins()
    {

      if (_freeSpinsBg?.StateMachine?.GetActiveStates() == null)
      {
        return false;
      }

      // Free spins are detected from the state of the free-spins background node, not from spin
      // data.
      return _freeSpinsBg.StateMachine.GetActiveStates().Any(p => p.Id == @"show" || p.Id == @"without_sound");
    }

    public AbstractIntervalAction GetStartFallAnimation(int reel)
    {
      return GetReelAnimation(reel, IsFreeSpins() ? "free_spin" : "regular_spin");
    }

    public AbstractIntervalAction GetResetFallAnimation(int reel)
    {
      return GetReelAnimation(reel, "default");
    }

    /// <summary>
    /// Counts consecutive reels, starting at reel 0, whose top symbol is the giant icon; expects at
    /// least one non-empty reel. For example, if reels 0 to 2 start with the icon, reel 3 does not,
    /// and reels hold 4 symbols each, the result is "3x4". If reel 0 does not start with it, the
    /// result is empty.
    /// </summary>
    public string GetGiantIconSize(List<List<int>> viewReels)
    {
      var reelsCount = 1;
      var symbolCount = viewReels[0].Count;
      if (viewReels[0][0] != Slot93Constants.GiantIconId)
      {
        return string.Empty;
      }
      for (int i = 1; i < viewReels.Count; i++)
      {
        if (viewReels[i][0] == Slot93Constants.GiantIconId)
        {
          reelsCount++;
        } else
        {
          break;
        }
      }
      return $@"{reelsCount}x{symbolCount}";
    }

    private void ShowInitialGiantIcon(List<List<int>> initialReels)
    {
      if (initialReels == null)
      {
        return;
      }
      // The initial reels are transposed so that each inner list is read as one reel, as
      // GetGiantIconSize expects.
      var flippedInitialReels = initialReels.Transpose();
      var iconSize = GetGiantIconSize(flippedInitialReels);
      if (string.IsNullOrEmpty(iconSize))
      {
        return;
      }
      LoadGiantIcon();
      if (_giantIcon != null)
      {
        // Posting default first resets the icon before the size-specific show state is entered.
        _giantIcon.PostStateMachineEvent("default");
        _giantIcon.PostStateMachineEvent($@"show_{iconSize}");
      }
    }

    private AbstractIntervalAction GetGiantIconAnimation(string animName, long winAmount)
    {
      if (_giantIcon == null)
      {
        LoadGiantIcon();
      }

      // If the icon could not be loaded, _giantIcon is still null here and an empty action is
      // returned.
      if (_giantIcon?.StateMachine == null)
      {
        return new EmptyIntervalAction(0);
      }
      if (winAmount > 0)
      {
        // The win text is set before the animation is returned, so it is already in place when the
        // animation plays.
        var text = _giantIcon.FindById<RenderStatesNode>("win_txt_anim")?.FindById<BitmapTextNode>("txt");
        if(text != null)
        {
          text.TextRenderer.Text = winAmount.ToCommaSeparatedString();
        }
      }
      var animationState = _giantIcon.StateMachine.FindStateById(animName);
      if (animationState == null)
      {
        return new EmptyIntervalAction(0);
      }
      return animationState.EnterAction;
    }

    public AbstractIntervalAction GetGiantIconStartAnimation(string iconSize, long winAmount)
    {
      // Stores the action so DoGiantIconSkip can end it early.
      return _currentGiantIconAction = GetGiantIconAnimation("anim_" + iconSize, winAmount);
    }

    public AbstractIntervalAction GetGiantIconSkipAnimation(string iconSize, long winAmount)
    {
      _currentGiantIconSkipAction = GetGiantIconAnimation("skip_" + iconSize, winAmount);
      // Removing the handlers before adding them keeps each one subscribed only once if the same
      // action is returned again. The Beginning handler ends the skip action as soon as it starts,
      // so the skip only plays if a stop press has removed that handler first. Done clears both
      // stored actions.
      _currentGiantIconSkipAction.Beginning -= RemoveGiantIconSkipAnimation;
      _currentGiantIconSkipAction.Beginning += RemoveGiantIconSkipAnimation;
      _currentGiantIconSkipAction.Done -= ResetGiantIconAnimations;
      _currentGiantIconSkipAction.Done += ResetGiantIconAnimations;
      return _currentGiantIconSkipAction;
    }

    private void DoGiantIconSkip()
    {
      if (_currentGiantIconSkipAction != null)
      {
        // Detaching the handler lets the skip animation play in full when it begins; ending the
        // start action then moves on to it.
        _currentGiantIconSkipAction.Beginning -= RemoveGiantIconSkipAnimation;
      }
      _currentGiantIconAction?.End();
    }

    private void RemoveGiantIconSkipAnimation()
    {
      _currentGiantIconSkipAction?.End();
    }

    private void ResetGiantIconAnimations()
    {
      _currentGiantIconAction = null;
      _currentGiantIconSkipAction = null;
    }

    public AbstractIntervalAction GetGiantIconResetAnimation()
    {
      return GetGiantIconAnimation("default", 0L);
    }

    public AbstractIntervalAction GetRandomVoiceAnimation()
    {
      // Voice lines need a spin result that passes CheckRandomVoiceConditions.
      if (_responseWrapper?.SpinResult == null || !CheckRandomVoiceConditions(_responseWrapper.SpinResult))
      {
        return new EmptyIntervalAction(0);
      }
      return new FuncIntervalAction(PlayRandomVoice, true);
    }

    private void PlayRandomVoice()
    {
      if (_randomVoice == null)
      {
        return;
      }
      // Resetting to default first lets the same voice state be entered again on the next spin.
      _randomVoice.PostStateMachineEvent(@"default");
      _randomVoice.PostStateMachineEvent("vo_" + _random.Next(0, MaxRandomVoices));
    }

    private bool CheckRandomVoiceConditions(SpinResult spinResult)
    {
      // No voice plays when reel 0's top symbol is the giant icon.
      if (spinResult.viewReels != null && spinResult.viewReels[0][0] == Slot93Constants.GiantIconId)
      {
        return false;
      }
      if (spinResult.winLines == null || spinResult.winLines.Count == 0)
      {
        return false;
      }
      // A lone win on the giant icon's line does not trigger a voice line.
      if (spinResult.winLines.Count == 1 && spinResult.winLines[0].lineId == Slot93Constants.GiantIconLineId)
      {
        return false;
      }
      // The win must be more than three times the total bet. For example, with 20 lines and a bet
      // of 5, the threshold is 300: a win of 301 plays a voice line and a win of 300 does not.
      return spinResult.winAmount > spinResult.linesCount * spinResult.bet.value * 3L;
    }
  }
}
