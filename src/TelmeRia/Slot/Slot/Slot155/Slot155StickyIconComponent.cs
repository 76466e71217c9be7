/*
 * Keeps reel cells locked on screen through a respin sequence by drawing overlay icons on two icon
 * scenes and registering sticky entities on the reel engine at index 4. Run is called after each
 * stop. It compares the current and previous respin counts, sticks prize icons at restored cells,
 * and plays a landing animation for new cells. It then sticks red icons outside the locked lines
 * and gold icons inside them, with a red-to-gold transform, adds backgrounds under the gold cells,
 * and steps any prize whose drawable index changed. InitGameOnExited rebuilds the same state
 * without animation when a game resumes mid-respins. UnStickIcons clears all of it when respins
 * end or the component unloads.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Common;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Utils;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot155
{
  /// <summary>
  /// Shares two collaborators: the cash component receives the value text for each prize cell, and
  /// the line-border component supplies the locked-line cells that decide which positions are gold.
  /// </summary>
  internal class Slot155StickyIconComponent : MultiEngineStickyIconComponent, IRunnerComponent
  {
    /// <summary>
    /// Draw orders assigned to the icon objects before they are drawn: backgrounds 100, red 120,
    /// gold 130, prizes 140, so each layer has its own value for the scene ordering.
    /// </summary>
    private const int StickyBackDrawOrder = 100;
    private const int RedRoseDrawOrder = 120;
    private const int GoldRoseDrawOrder = 130;
    private const int PrizeDrawOrder = 140;

    private ReelsEngine.ReelsSceneObjects.IReelsIconsObject _stickyIconsScene;
    private ReelsEngine.ReelsSceneObjects.IReelsIconsObject _stickyBackgroundsIconsScene;
    /// <summary>
    /// Cells already stuck, one list per layer. Each Stick method subtracts its list by reel and
    /// line before adding, so a cell is added once per layer until UnStickIcons clears all four
    /// lists. Prize entries also carry the DrawableIndex that the prize animation increments in
    /// place.
    /// </summary>
    private readonly List<IconIndex> _stickedPrizes = new List<IconIndex>();
    private readonly List<IconIndex> _stickedBackgrounds = new List<IconIndex>();
    private readonly List<IconIndex> _goldStickedIcons = new List<IconIndex>();
    private readonly List<IconIndex> _redStickedIcons = new List<IconIndex>();
    /// <summary>
    /// Cached by GetStateMachineInternal. Unsubscribe detaches from its states only when it has
    /// been set.
    /// </summary>
    private IRespinsStateMachine<SpinResponse> _stateMachine;
    private Monosyne.Components.GameComponent _prizeUpdateSound;
    private Monosyne.Components.GameComponent _rosesTransformSound;
    private ReelsEngine.V2ToV3Migration.ISoundPlayerWrapper _rosesLandingSound;
    /// <summary>
    /// Runs every timed sequence on the game frame pulse. OnActiveChanged pauses it while the game
    /// scene is inactive, and Deinitialize disposes it.
    /// </summary>
    private Slots.Common.Utils.ActionLauncher _stickIconsActionLauncher;
    private readonly Slot155LineBorderComponent _lineBorderComponent;
    /// <summary>
    /// Gate for Run. It is set by InitGameOnExited or SetRunMode, and cleared when respins end or
    /// no locked lines are found.
    /// </summary>
    private bool _isNeedRun;
    private readonly Slot155IconsCashComponent _iconCashComponent;
    /// <summary>
    /// Computed in Run before StickGoldIconsAsync. When true, the border line is cleared and
    /// redrawn for the current result.
    /// </summary>
    private bool _isRetrigger;

    public Slot155StickyIconComponent(
      Slot155IconsCashComponent iconCashComponent, 
      Slot155LineBorderComponent lineBorderComponent, 
      params int[] staticEngineIndexes) : base(staticEngineIndexes)
    {
      _iconCashComponent = iconCashComponent;
      _lineBorderComponent = lineBorderComponent;
    }

    protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
    {
      // Assigning inside the return caches the respins machine, so the handlers can later read its
      // InitGame and Stop responses.
      return _stateMachine = MachineEnvironment.GetGameStateMachine<IRespinsStateMachine<SpinResponse>>();
    }

    public override void Initialize()
    {
      base.Initialize();
      Monosyne.Scene.V3.ContainerNode machineNode = MachineEnvironment.SlotScene;
      // The holder name is a format string from the last engine's resource convention. It is
      // filled with 4 below, the same engine index used everywhere else here.
      var animIconHolderName = MultiEnviroment.MultiSlotParams.Params.Last().ResourceConvention.AnimIconHolderName;
      _stickyIconsScene = ReelsIconsFactory.CreateReelIcons(machineNode.Game);
      // Only the main overlay scene gets this comparer, built from the transform and digit sticky
      // icon ids; the background scene created next is left without one.
      _stickyIconsScene.IconDrawOrderComparer = new Slot155IconsComparer(
        new List<int>(),
        Slot155Helper.TransformIcons.Concat(Slot155Helper.DigitStickyIcons).ToArray());
      _stickyBackgroundsIconsScene = ReelsIconsFactory.CreateReelIcons(machineNode.Game);
      // Rose and prize overlays go under the animated icon holder, and backgrounds under
      // rose_bg_holder, so the two scenes are shown and cleared independently.
      Monosyne.Components.GameComponent stickyIcons = machineNode.BfSearch(string.Format(animIconHolderName, 4));
      stickyIcons.AddChild(_stickyIconsScene.GameComponent);
      ((Monosyne.Components.GameComponent)machineNode.BfSearch("rose_bg_holder")).AddChild(_stickyBackgroundsIconsScene.GameComponent);
      _stickIconsActionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse);
      _prizeUpdateSound = MachineEnvironment.SlotScene.FindById("rose_prize_update_snd");
      _rosesTransformSound = MachineEnvironment.SlotScene.FindById("rose_red2gold_snd");
      // Wraps the first child of the landing sound node. GetLandingAction calls Stop before Play
      // so that the sound restarts instead of overlapping.
      _rosesLandingSound = MachineEnvironment.SoundsScene.FindById("icon_landing_12_sound").GetChildren().First().ToSoundWrapper();
    }

    public override void Deinitialize()
    {
      // The launcher is disposed before base cleanup so that no queued action runs against
      // torn-down state.
      _stickIconsActionLauncher.Dispose();
      base.Deinitialize();
    }

    public override void Subscribe()
    {
      base.Subscribe();
      _stateMachine.InitGame.Exited += InitGameOnExited;
      _stateMachine.Stop.ParamedEntered += OnStopToEndRespinsFinished;
      MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
    }

    public override void Unsubscribe()
    {
      if (_stateMachine != null)
      {
        _stateMachine.InitGame.Exited -= InitGameOnExited;
        _stateMachine.Stop.ParamedEntered -= OnStopToEndRespinsFinished;
      }
      MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;
      base.Unsubscribe();
    }

    private void OnActiveChanged(Monosyne.Components.GameComponent pulser)
    {
      // While the scene is inactive, running sequences hold their place instead of advancing, and
      // they resume when it becomes active again.
      _stickIconsActionLauncher.Pause = !pulser.Active;
    }

    private void OnStopToEndRespinsFinished(SpinResponse current, SpinResponse previous)
    {
    }

    private void InitGameOnExited()
    {
      // Restores only when the resumed game is mid-respins and a result exists. With zero respins
      // nothing is drawn and Run stays disabled.
      if (_stateMachine.InitGame.CurrentResponse.ReSpinCount == 0 || SpinResult == null)
      {
        return;
      }
      var icons = SpinResult.FindRestoredIcons();
      var lockedGoldIcons = _lineBorderComponent
        .FindLockedIcons(SpinResult)
        .SelectMany(item => item)
        .ToList();
      // Restored cells inside locked lines become gold and only the remainder is stuck red, so no
      // cell gets both rose layers here.
      var onlyRestored = icons.Except(lockedGoldIcons).ToList();
      StickRedIcons(onlyRestored);
      // With skipTransform true and _isRetrigger false, the method reaches no await, so the gold
      // icons are in place before prizes and backgrounds are added.
      StickGoldIconsAsync(lockedGoldIcons, true);
      // Prizes are stuck for every restored cell, whether it is red or gold.
      StickPrizes(icons);
      StickBackgrounds(lockedGoldIcons);
      _lineBorderComponent.InitLine(SpinResult);
      _lineBorderComponent.DrawLine();
      _isNeedRun = true;
    }

    /// <summary>
    /// Returns the items of full, in order, whose reel and line match no item in needRemove.
    /// DrawableIndex is ignored, so a stored cell is never re-added with a different value. For
    /// example, full (0,0),(1,2) with needRemove (1,2) gives (0,0). An empty needRemove returns a
    /// copy of full.
    /// </summary>
    private List<IconIndex> GetExceptedArray(List<IconIndex> full, List<IconIndex> needRemove)
    {
      var result = new List<IconIndex>();
      foreach (var item in full)
      {
        if (!needRemove.Exists(icon => icon.Line == item.Line && icon.Reel == item.Reel))
        {
          result.Add(item);
        }
      }

      return result;
    }

    /// <summary>
    /// Returns the gold cells that already hold a stuck red icon, matched by reel and line. These
    /// are the red icons the transform sequence removes.
    /// </summary>
    private List<IconIndex> FindIconsToRemove(List<IconIndex> goldIcons, List<IconIndex> redIcons)
    {
      var result = new List<IconIndex>();
      foreach (var item in goldIcons)
      {
        if (redIcons.Exists(icon => icon.Line == item.Line && icon.Reel == item.Reel))
        {
          result.Add(item);
        }
      }

      return result;
    }

    /// <summary>
    /// Adds only cells not already gold. Unless skipTransform is set, it first waits for the
    /// transform sequence, which also removes overlapping red icons from the scene and from
    /// _redStickedIcons. Every cell added in one call shares one icon 47 object, so the draw order
    /// and state event set here apply to all of them.
    /// </summary>
    public async Task StickGoldIconsAsync(List<IconIndex> goldIconsToStick, bool skipTransform)
    {
      var goldToStick = GetExceptedArray(goldIconsToStick, _goldStickedIcons);
      if (goldToStick == null || !goldToStick.Any())
      {
        return;
      }

      // Built from the full input rather than only the new cells, so red icons at cells that are
      // already gold are also picked up.
      var removeList = FindIconsToRemove(goldIconsToStick, _redStickedIcons);
      if (!skipTransform)
      {
        await _stickIconsActionLauncher.StartActionAsync(GetRoseTransformAction(goldToStick, removeList, 44));
      }

      if (_isRetrigger)
      {
        _lineBorderComponent.ClearLine();
        _lineBorderComponent.InitLine(SpinResult);
        _lineBorderComponent.DrawLine();
      }

      var animEngine = MultiEnviroment.MultiReelEngines.ReelEngines[4];
      _stickyIconsScene.GameComponent.Active = true;
      _stickyIconsScene.GameComponent.Visible = true;
      var bgRose = animEngine.IconModel.Icon(48, false);
      var roseIcon = animEngine.IconModel.Icon(47, true);
      foreach (var iconIndex in goldToStick)
      {
        animEngine.CreateStickyWildIconEntity(iconIndex.Reel, iconIndex.Line, 47);
        roseIcon.DrawOrder = GoldRoseDrawOrder;
        _stickyIconsScene.DrawableIcons.Add(new IconsInfo { Icon = roseIcon, Id = 47, Position = PositionInReels(iconIndex.Reel, iconIndex.Line) });
      }

      // Moves the shared gold icon to idle only when its state machine is in default, leaving an
      // icon that is already animating untouched.
      if (roseIcon.GetChildren()[0].GetStateMachine().GetActiveStates()[0].Id == "default")
      {
        roseIcon.GetChildren()[0]?.PostStateMachineEvent("idle");
      }

      _goldStickedIcons.AddRange(goldToStick);
    }

    /// <summary>
    /// Unlike the rose layers, each new prize cell gets its own digit icon from GetIconId. That
    /// call also pushes the cell's value text to the cash component before the icon is drawn and
    /// set to idle.
    /// </summary>
    public void StickPrizes(List<IconIndex> prizes)
    {
      var prizesToStick = GetExceptedArray(prizes, _stickedPrizes);
      if (prizesToStick == null || !prizesToStick.Any())
      {
        return;
      }

      var animEngine = MultiEnviroment.MultiReelEngines.ReelEngines[4];
      animEngine.IconModel.Icon(47, true);
      foreach (var iconIndex in prizesToStick)
      {
        var iconId = GetIconId(iconIndex);
        var roseIcon = animEngine.IconModel.Icon(iconId, true);
        animEngine.CreateStickyWildIconEntity(iconIndex.Reel, iconIndex.Line, iconId);
        roseIcon.DrawOrder = PrizeDrawOrder;
        _stickyIconsScene.DrawableIcons.Add(new IconsInfo { Icon = roseIcon, Id = iconId, Position = PositionInReels(iconIndex.Reel, iconIndex.Line) });
        roseIcon.GetChildren()[0]?.PostStateMachineEvent("idle");
      }

      _stickedPrizes.AddRange(prizesToStick);
    }

    /// <summary>
    /// Removes the sticky entities and drawable entries for the given cells under one icon id.
    /// Entries are matched by both id and pixel position, so other layers at the same cell stay. A
    /// null collection leaves the tracking lists untouched, which is how the temporary animation
    /// icons are cleared.
    /// </summary>
    private void UnstickIconsCollection(List<IconIndex> collectionToRemove, List<IconIndex> iconsToUnstick, int iconId)
    {
      var animEngine = MultiEnviroment.MultiReelEngines.ReelEngines[4];
      animEngine.IconModel.Icon(iconId, true);
      foreach (var icon in iconsToUnstick)
      {
        animEngine.EntitiesEngine.RemoveStickyWildEntity(icon.Line, icon.Reel, iconId);
        _stickyIconsScene.DrawableIcons.RemoveAll(item => item.Id == iconId && item.Position.Equals(PositionInReels(icon.Reel, icon.Line)));
        collectionToRemove?.Remove(icon);
      }
    }

    /// <summary>
    /// Backgrounds go on the separate background scene, using one shared icon 48 object at draw
    /// order 100 for every new cell.
    /// </summary>
    private void StickBackgrounds(List<IconIndex> bacgroundsToStick)
    {
      var backgroundToStick = GetExceptedArray(bacgroundsToStick, _stickedBackgrounds);
      if (backgroundToStick == null || !backgroundToStick.Any())
      {
        return;
      }

      var animEngine = MultiEnviroment.MultiReelEngines.ReelEngines[4];
      var bgRose = animEngine.IconModel.Icon(48, false);
      bgRose.DrawOrder = StickyBackDrawOrder;
      _stickyBackgroundsIconsScene.GameComponent.Active = true;
      _stickyBackgroundsIconsScene.GameComponent.Visible = true;
      foreach (var iconIndex in backgroundToStick)
      {
        animEngine.CreateStickyWildIconEntity(iconIndex.Reel, iconIndex.Line, 48);
        _stickyBackgroundsIconsScene.DrawableIcons.Add(new IconsInfo { Icon = bgRose, Id = 48, Position = PositionInReels(iconIndex.Reel, iconIndex.Line) });
      }

      _stickedBackgrounds.AddRange(backgroundToStick);
    }

    /// <summary>
    /// Draws icon 44 at cells not already stuck red. The object is shared by every cell, so one
    /// draw order covers them all.
    /// </summary>
    private void StickRedIcons(List<IconIndex> iconsToStick)
    {
      var iconsToStickLocal = GetExceptedArray(iconsToStick, _redStickedIcons);
      if (iconsToStickLocal == null || !iconsToStickLocal.Any())
      {
        return;
      }

      var animEngine = MultiEnviroment.MultiReelEngines.ReelEngines[4];
      _stickyIconsScene.GameComponent.Active = true;
      _stickyIconsScene.GameComponent.Visible = true;
      var bgRose = animEngine.IconModel.Icon(48, false);
      var redIcon = animEngine.IconModel.Icon(44, false);
      foreach (var iconIndex in iconsToStickLocal)
      {
        animEngine.CreateStickyWildIconEntity(iconIndex.Reel, iconIndex.Line, 44);
        redIcon.DrawOrder = RedRoseDrawOrder;
        _stickyIconsScene.DrawableIcons.Add(new IconsInfo { Icon = redIcon, Id = 44, Position = PositionInReels(iconIndex.Reel, iconIndex.Line) });
      }

      _redStickedIcons.AddRange(iconsToStickLocal);
    }

    /// <summary>
    /// Sets the flag that Run checks before doing anything.
    /// </summary>
    public void SetRunMode(bool run)
    {
      _isNeedRun = run;
    }

    /// <summary>
    /// Per-stop driver; its order matters. Prizes are stuck first so that GetPrizesToAnim can
    /// compare against the stored DrawableIndex. Landing runs before StickRedIcons because the
    /// landing action skips cells already in _redStickedIcons. Gold and backgrounds follow, then
    /// the prize steps, then cleanup if respins just ended.
    /// </summary>
    public async void Run(Awaiter<bool> awaiter)
    {
      if (!_isNeedRun)
      {
        return;
      }

      var current = GameStateMachine.Stop.CurrentResponse;
      var previous = GameStateMachine.Stop.PreviousResponse;
      // Neither stop is part of a respin sequence, so there is nothing to update.
      if (current.ReSpinCount == 0 && previous.ReSpinCount == 0)
      {
        return;
      }

      // True on the stop that starts respins (previous 0, current above 0). Gold icons then appear
      // without the transform animation.
      var skipTransform = current.ReSpinCount > 0 && previous.ReSpinCount == 0;
      var icons = SpinResult.FindRestoredIcons();
      // A retrigger is when the count did not drop during respins (previous 2 and current 3, or 2
      // and 2), or when every cell is restored. On a 5-reel, 3-line grid that means 15 icons.
      _isRetrigger = (current.ReSpinCount >= previous.ReSpinCount && previous.ReSpinCount > 0) || (icons.Count == MachineEnvironment.ReelConfig.ReelCount * MachineEnvironment.ReelConfig.LineCount);
      StickPrizes(icons);
      var borderLocked = _lineBorderComponent.FindLockedIcons(SpinResult);
      // No locked lines means everything is cleared and Run stays off until it is enabled again.
      if (borderLocked == null)
      {
        UnStickIcons();
        _isNeedRun = false;
        return;
      }

      var goldIcons = borderLocked.SelectMany(item => item).ToList();
      // Holds the caller's awaiter until the prize steps end. It is released below when no prize
      // needs stepping, or otherwise by the last action of GetAnimPrizesActions, so each AddRef
      // gets exactly one Release.
      awaiter?.AddRef();
      // Red cells are the restored cells not inside locked lines, compared by position.
      var redIcons = GetExceptedArray(icons, goldIcons);
      if (redIcons.Any())
      {
        GetExceptedArray(redIcons, _redStickedIcons);
        var goldToStick = GetExceptedArray(goldIcons, _goldStickedIcons);
        // Landing plays over new red cells and gold cells not yet stuck, and finishes before those
        // red cells are added to the tracking list.
        await _stickIconsActionLauncher.StartActionAsync(GetLandingAction(redIcons, goldToStick));
        StickRedIcons(redIcons);
      }

      await StickGoldIconsAsync(goldIcons, skipTransform);
      StickBackgrounds(goldIcons);
      if (!GetPrizesToAnim(goldIcons).Any())
      {
        awaiter?.Release();
      }

      await _stickIconsActionLauncher.StartActionsAsync(GetAnimPrizesActions(goldIcons, awaiter));
      // Respins have just ended (current 0, previous above 0), so the overlays are cleared after
      // the prize steps complete.
      if (current.ReSpinCount == 0 && previous.ReSpinCount > 0)
      {
        UnStickIcons();
        _isNeedRun = false;
      }
    }

    private int GetIconId(IconIndex icon)
    {
      var index = icon.Line * MachineEnvironment.ReelConfig.ReelCount + icon.Reel;
      var iconId = Slot155Helper.DigitStickyIcons[index];
      var drawableIndex = icon.DrawableIndex;
      if (Slot155Helper.JackpotStickyIconsIds.Contains(drawableIndex))
      {
        drawableIndex = Slot155Helper.RoseStickyIconsIds.First();
      }
      _iconCashComponent.UpdateIconTexts(iconId, drawableIndex);
      return iconId;
    }

    /// <summary>
    /// Compares each given cell's DrawableIndex with the stored prize at the same cell and returns
    /// the stored entries that differ. Because the stored objects are returned, the later increment
    /// changes _stickedPrizes itself.
    /// </summary>
    private List<IconIndex> GetPrizesToAnim(List<IconIndex> prizes)
    {
      var result = new List<IconIndex>();
      foreach (var prize in prizes)
      {
        var nextStickedPrize = _stickedPrizes.Find(p => p.Line == prize.Line && p.Reel == prize.Reel);
        if (prize.DrawableIndex != nextStickedPrize.DrawableIndex)
        {
          result.Add(nextStickedPrize);
        }
      }

      return result;
    }

    /// <summary>
    /// Builds one sound action, then for each changed prize: the update event, a wait as long as
    /// the update state, the next-step text at DrawableIndex plus one, an increment of the stored
    /// index, and back to idle. A prize moves one step per run, so a stored 2 becomes 3 even if the
    /// result shows 4. With nothing to step, a zero-length action is returned and the awaiter is
    /// not released here.
    /// </summary>
    private List<AbstractIntervalAction> GetAnimPrizesActions(List<IconIndex> prizes, Awaiter<bool> awaiter)
    {
      var prizesToAnim = GetPrizesToAnim(prizes);
      var result = new List<AbstractIntervalAction>();
      if (!prizesToAnim.Any())
      {
        result.Add(new EmptyIntervalAction(0));
        return result;
      }

      result.Add(new FuncIntervalAction(() =>
      {
        _prizeUpdateSound.PostStateMachineEvent("default");
        _prizeUpdateSound.PostStateMachineEvent("play");
      }));
      var animEngine = MultiEnviroment.MultiReelEngines.ReelEngines[4];
      var firstIconId = Slot155Helper.DigitStickyIcons[0];
      // The update duration is read once from the first digit icon and used as the wait for every
      // prize.
      var animDuration = animEngine.IconModel.Icon(firstIconId, true).GetChildren()[0].GetStateMachine().FindStateById("update").EnterAction.DurationInMilliseconds;
      for (var i = 0; i < prizesToAnim.Count; i++)
      {
        // Copies the loop variable so that each closure keeps its own prize.
        var index = i;
        result.Add(new FuncIntervalAction(() =>
        {
          var iconId = GetIconId(new IconIndex(prizesToAnim[index].Reel, prizesToAnim[index].Line, prizesToAnim[index].DrawableIndex, true));
          animEngine.IconModel.Icon(iconId, true).GetChildren()[0].PostStateMachineEvent("update");
        }));
        result.Add(new EmptyIntervalAction((float)animDuration));
        result.Add(new FuncIntervalAction(() =>
        {
          var iconId = GetIconId(new IconIndex(prizesToAnim[index].Reel, prizesToAnim[index].Line, prizesToAnim[index].DrawableIndex, true));
          _iconCashComponent.SetIconNextStepDefaultText(iconId, prizesToAnim[index].DrawableIndex + 1);
          _stickedPrizes.Find(p => p.Line == prizesToAnim[index].Line && p.Reel == prizesToAnim[index].Reel).DrawableIndex++;
          animEngine.IconModel.Icon(iconId, true).GetChildren()[0].PostStateMachineEvent("idle");
        }));
      }

      result.Add(new FuncIntervalAction(() => awaiter?.Release()));
      return result;
    }

    /// <summary>
    /// Sequence: add temporary icon 45 at new red cells and every given gold cell; in parallel,
    /// wait the anticipation length plus 100 ms while anticipation and the restarted landing sound
    /// begin; reset to default; then remove the temporary icons. Because cells are chosen when
    /// addIcons runs, the _redStickedIcons check reflects the state at that moment.
    /// </summary>
    private AbstractIntervalAction GetLandingAction(List<IconIndex> iconsToAnim, List<IconIndex> goldIconsToAnim)
    {
      var result = new List<AbstractIntervalAction>();
      var iconsToUnstick = new List<IconIndex>();
      var animEngine = MultiEnviroment.MultiReelEngines.ReelEngines[4];
      var stickyIcon = animEngine.IconModel.Icon(45, true);
      var waitDuration = (float)stickyIcon.GetChildren()[0].GetStateMachine().FindStateById("anticipation").EnterAction.DurationInMilliseconds + 100f;
      _stickyIconsScene.GameComponent.Active = true;
      _stickyIconsScene.GameComponent.Visible = true;
      var addIcons = new FuncIntervalAction(() =>
      {
        foreach (var icon in iconsToAnim)
        {
          if (!_redStickedIcons.Exists(item => item.Line == icon.Line && item.Reel == icon.Reel))
          {
            animEngine.CreateStickyWildIconEntity(icon.Reel, icon.Line, 45);
            _stickyIconsScene.DrawableIcons.Add(new IconsInfo { Icon = stickyIcon, Id = 45, Position = PositionInReels(icon.Reel, icon.Line) });
            iconsToUnstick.Add(new IconIndex(icon.Reel, icon.Line, 45, true));
          }
        }

        foreach (var icon in goldIconsToAnim)
        {
          animEngine.CreateStickyWildIconEntity(icon.Reel, icon.Line, 45);
          _stickyIconsScene.DrawableIcons.Add(new IconsInfo { Icon = stickyIcon, Id = 45, Position = PositionInReels(icon.Reel, icon.Line) });
          iconsToUnstick.Add(new IconIndex(icon.Reel, icon.Line, 45, true));
        }
      });
      // A null collection is passed because the temporary 45 icons are not kept in any tracking
      // list.
      var removeIcons = new FuncIntervalAction(() => UnstickIconsCollection(null, iconsToUnstick, 45));
      result.Add(new EmptyIntervalAction(waitDuration));
      result.Add(new FuncIntervalAction(() =>
      {
        stickyIcon.GetChildren()[0].PostStateMachineEvent("anticipation");
      }));
      result.Add(new FuncIntervalAction(() => 
      {
        _rosesLandingSound.Stop();
        _rosesLandingSound.Play(); 
      }));
      var idleState = new FuncIntervalAction(() => 
      {
        stickyIcon.GetChildren()[0].PostStateMachineEvent("default");
      });
      return new SequenceInterval(addIcons, 
        new ParallelInterval(result), 
        idleState, 
        removeIcons);
    }

    /// <summary>
    /// Sequence: place temporary icon 46 over the red cells being replaced and over each new gold
    /// cell, remove those red icons from both the scene and _redStickedIcons, then in parallel wait
    /// the red2gold length plus 100 ms while the sound and red2gold event start, then reset and
    /// remove the 46 icons.
    /// </summary>
    private AbstractIntervalAction GetRoseTransformAction(List<IconIndex> goldIconsToStick, List<IconIndex> redIconsToUnstick, int iconId)
    {
      var result = new List<AbstractIntervalAction>();
      var transformRosesToUnstick = new List<IconIndex>();
      var animEngine = MultiEnviroment.MultiReelEngines.ReelEngines[4];
      var stickyTransformIcon = animEngine.IconModel.Icon(46, true);
      var stickyRedIcon = animEngine.IconModel.Icon(44, false);
      var waitDuration = (float)stickyTransformIcon.GetChildren()[0].GetStateMachine().FindStateById("red2gold").EnterAction.DurationInMilliseconds + 100f;
      _stickyIconsScene.GameComponent.Active = true;
      _stickyIconsScene.GameComponent.Visible = true;
      var addIcons = new FuncIntervalAction(() =>
      {
        if (redIconsToUnstick != null && redIconsToUnstick.Any())
        {
          foreach (var icon in redIconsToUnstick)
          {
            animEngine.CreateStickyWildIconEntity(icon.Reel, icon.Line, 46);
            _stickyIconsScene.DrawableIcons.Add(new IconsInfo { Icon = stickyTransformIcon, Id = 46, Position = PositionInReels(icon.Reel, icon.Line) });
            transformRosesToUnstick.Add(new IconIndex(icon.Reel, icon.Line, 46, true));
          }
        }
  
        foreach (var icon in goldIconsToStick)
        {
          animEngine.CreateStickyWildIconEntity(icon.Reel, icon.Line, 46);
          _stickyIconsScene.DrawableIcons.Add(new IconsInfo { Icon = stickyTransformIcon, Id = 46, Position = PositionInReels(icon.Reel, icon.Line) });
          transformRosesToUnstick.Add(new IconIndex(icon.Reel, icon.Line, 46, true));
        }
      });
      
      var removeRedIcons = new FuncIntervalAction(() =>
      {
        if (redIconsToUnstick != null && redIconsToUnstick.Any())
        {
          UnstickIconsCollection(_redStickedIcons, redIconsToUnstick, 44);
        }
      });
      var removeIcons = new FuncIntervalAction(() => UnstickIconsCollection(null, transformRosesToUnstick, 46));
      result.Add(new EmptyIntervalAction(waitDuration));
      result.Add(new FuncIntervalAction(() =>
      {
        _rosesTransformSound.PostStateMachineEvent("default");
        _rosesTransformSound.PostStateMachineEvent("play");
        stickyTransformIcon.GetChildren()[0].PostStateMachineEvent("red2gold");
      }));
      var idleState = new FuncIntervalAction(() => 
      {
        stickyTransformIcon.GetChildren()[0].PostStateMachineEvent("default");
      });
      return new SequenceInterval(addIcons,
        removeRedIcons,
        new ParallelInterval(result), 
        idleState, 
        removeIcons);
    }

    protected Monosyne.Vector2D PositionInReels(int reelIndex, int lineIndex)
    {
      return new Monosyne.Vector2D(
          MachineEnvironment.ReelConfig.SymbolSize.X * reelIndex,
          MachineEnvironment.ReelConfig.SymbolSize.Y * lineIndex);
    }

    /// <summary>
    /// Returns early when no layer holds anything. Otherwise it resets the first initialized icon
    /// 47 entry to default and stops looking. It then empties, hides and deactivates both scenes,
    /// stops the engine animations, removes all sticky entities and clears the four tracking lists,
    /// so the next Stick calls start from nothing.
    /// </summary>
    public void UnStickIcons()
    {
      if (!_goldStickedIcons.Any() && !_redStickedIcons.Any() && !_stickedBackgrounds.Any() && !_stickedPrizes.Any())
      {
        return;
      }
      foreach (var icon in _stickyIconsScene.DrawableIcons)
      {
        if (icon.Id == 47 && icon.Icon.GetChildren()[0].IsInitialized)
        {
          icon.Icon.GetChildren()[0].PostStateMachineEvent("default");
          break;
        }
      }

      _stickyIconsScene.DrawableIcons.Clear();
      _stickyIconsScene.GameComponent.Visible = false;
      _stickyIconsScene.GameComponent.Active = false;
      _stickyBackgroundsIconsScene.DrawableIcons.Clear();
      _stickyBackgroundsIconsScene.GameComponent.Visible = false;
      _stickyBackgroundsIconsScene.GameComponent.Active = false;
      var animEngine = MultiEnviroment.MultiReelEngines.ReelEngines[4];
      animEngine.StopAllAnimations();
      animEngine.EntitiesEngine.RemoveAllStickyIconEntities();
      _goldStickedIcons.Clear();
      _redStickedIcons.Clear();
      _stickedBackgrounds.Clear();
      _stickedPrizes.Clear();
    }

    public override void Unload(LoadContext context)
    {
      // Overlays and sticky entities are cleared before the base class unloads.
      UnStickIcons();
      base.Unload(context);
    }
  }
}
