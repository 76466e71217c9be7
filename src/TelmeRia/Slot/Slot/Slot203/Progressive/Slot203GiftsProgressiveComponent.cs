/*
 * Tracks gift progress bars during free spins and, after each spin, plays win animations for newly
 * completed gifts and then turns configured symbols on the stopped reels into wilds. Initialize
 * builds the gift list from the start-game response, pairing each progressive state with a reel id
 * by position. Start and Recovery show the free-spin panels and refresh progress, and End hides
 * them. Run awaits the gift win animations and then the icon replacement sequence, both on one
 * ActionLauncher that pauses while the game scene is inactive. Substituted entities are cleared
 * and every entity is shown again both at the end of the replacement sequence and when the
 * MakeRequest state exits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot119.FreeSpins;
using TelmeRia.Slot.Slot.Slot142.RandomWild;
using TelmeRia.Slot.SlotCommon.Slot203;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;
using ReelsEngine.Common;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;
using Slots.Common.Utils.Machines;
using Slot203Events = TelmeRia.Slot.SlotCommon.Slot203.Slot203Events;

#nullable disable
namespace TelmeRia.Slot.Slot.Slot203.Progressive;

public class Slot203GiftsProgressiveComponent : ListenerSlotComponent, IRunnerComponent,
    IListener<Start>, IListener<End>, IListener<Recovery>, IListener<Slot203Events.GiftFlyEnded>
{
    private readonly IIconReplaceRule _iconReplaceRule;
    private readonly Slot203Config _slotConfig;
    /// <summary>
    /// A gift's position in this list equals its index and its position in
    /// GiftsProgressiveReelsIds, because ParseGifts adds them in order; GiftFlyEnded looks gifts up
    /// by that index.
    /// </summary>
    private readonly List<Slot203GiftInfo> _gifts = new();

    private const string GiftObjectName = "slot/gifts.object";
    private AbstractNode _background;
    private AbstractNode _giftWildTooltip;
    private AbstractNode _giftsPanel;

    private AbstractNode _infoProgress;
    private AbstractNode _infoTooltipReels;
    private SoundPlayerNode _giftFlyEndSound;
    private SoundPlayerNode _giftSubstituteSound;
    private SoundPlayerNode _giftCollectedSound;
    private ActionLauncher _actionLauncher;
    private AbstractNode _wildHolder;
    private ReelEngine _reelEngine;
    private Vector2D _symbolSize;
    private Index _drawableIndex;
    /// <summary>
    /// Pool of gift wild overlay nodes, grown on demand and reused across spins; entry i animates
    /// the i-th wild icon of a spin.
    /// </summary>
    private readonly List<AbstractNode> _wildObjects = new();
    private readonly Slot203Helper _slotHelper;

    public Slot203GiftsProgressiveComponent(IIconReplaceRule iconReplaceRule,Slot203Config config,Slot203Helper slotHelper)
    {
        _iconReplaceRule = iconReplaceRule;
        _slotConfig = config;
        _slotHelper = slotHelper;
    }

    public override void Initialize()
    {
        base.Initialize();

        // Driven by the game frame pulse; OnActiveChanged sets Pause so queued animations stop
        // while the scene is inactive.
        _actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse);

        var multiEnvironment = (MultiEngineMachineEnvironment)MachineEnvironment;

        _background = MachineEnvironment.SlotScene.FindById<AbstractNode>("reel_bg_0");
        _giftWildTooltip = MachineEnvironment.SlotScene.FindById<AbstractNode>("gift_wild_tooltip");
        _giftsPanel = MachineEnvironment.SlotScene.FindById<AbstractNode>("fs_gifts");

        _infoProgress = MachineEnvironment.SlotScene.FindById<AbstractNode>("info_progress");
        _infoTooltipReels = MachineEnvironment.SlotScene.FindById<AbstractNode>("info_tooltip_reels");

        _giftFlyEndSound = MachineEnvironment.SoundsScene.FindById<AbstractNode>("sound_gift_collected").GetSound();
        _giftSubstituteSound = MachineEnvironment.SoundsScene.FindById<AbstractNode>("sound_transform_to_wild").GetSound();
        _giftCollectedSound = MachineEnvironment.SoundsScene.FindById<AbstractNode>("sound_gift_collected_completed").GetSound();

        _wildHolder = MachineEnvironment.SlotScene.FindById<AbstractNode>("random_wild_holder");
        // Only the first reel engine is used for reading, hiding and substituting entities.
        _reelEngine = multiEnvironment.MultiReelEngines.ReelEngines.First();

        _symbolSize = multiEnvironment.MultiReelEngines.ReelEngines.First().ReelConfig.SymbolSize;  
        _drawableIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

        var response = MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse;
        // Gifts are created only here, so later updates can only match state ids present in the
        // start-game response.
        ParseGifts(response.ProgressiveStates);
    }

    public override void Subscribe()
    {
        base.Subscribe();

        MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
        if (GameStateMachine != null)
        {
            GameStateMachine.MakeRequest.Exited += OnMakeRequest;
        }
    }


    private readonly Slot119ProgressiveStateHelper _progressiveStateHelper = new Slot119ProgressiveStateHelper();

    #region Events

    public void Handle(Start message)
    {
        // A Start that already reports free spins keeps the current gift progress and panels
        // untouched.
        if (message.CurrentFreeSpins > 0)
        {
            return;
        }

        ResetGifts();

        UpdateOnFreeSpinsStart();
    }

    public void Handle(End message)
    {
        _giftsPanel.PostStateMachineEvent("hide");
        _infoProgress.PostStateMachineEvent("default");
        _infoTooltipReels.PostStateMachineEvent("default");
        _background.PostStateMachineEvent("default");
    }

    public void Handle(Recovery message)
    {
        UpdateOnFreeSpinsStart();
    }

    private void UpdateOnFreeSpinsStart()
    {
        _giftsPanel.PostStateMachineEvent("show");  
        _infoProgress.PostStateMachineEvent("hide");
        _infoTooltipReels.PostStateMachineEvent("hide");
        // Posting default before fs puts the background in its base state before switching it to
        // the free-spin look.
        _background.PostStateMachineEvent("default");
        _background.PostStateMachineEvent("fs");

        UpdateGifts(CurrentResponse.ProgressiveStates);
    }

    /// <summary>
    /// The awaiter in the message is released only after the gift's fly-end handling completes, so
    /// whoever waits on it waits for that too.
    /// </summary>
    public async void Handle(Slot203Events.GiftFlyEnded message)
    {
        // Stopping before playing restarts the sound when gifts land close together instead of
        // leaving it running.
        _giftFlyEndSound.Stop();
        _giftFlyEndSound.Play();

        await _gifts[message.GiftIndex].OnFlyEnded();

        message.Awaiter.Release();
    }

    private void OnActiveChanged(GameComponent pulser)
    {
        _actionLauncher.Pause = !pulser.Active;
    }

    #endregion

    /// <summary>
    /// GetProgressStates picks the states whose ids are in GiftsProgressiveIds; the n-th returned
    /// state takes the n-th reel id, so the reel id list needs at least as many entries as the
    /// states returned.
    /// </summary>
    private void ParseGifts(IList states)
    {
        var index = 0;
        foreach (var state in _slotHelper.GetProgressStates(states, _slotConfig.FreeSpins.GiftsProgressiveIds))
        {
            var reelId = _slotConfig.FreeSpins.GiftsProgressiveReelsIds[index];
            _gifts.Add(new Slot203GiftInfo(index++, reelId, state, MachineEnvironment.SlotScene));
        }
    }

    private void UpdateGifts(IList states)
    {
        foreach (var state in _slotHelper.GetProgressStates(states, _slotConfig.FreeSpins.GiftsProgressiveIds))
        {
            // First throws if a state id has no gift created in ParseGifts.
            var gift = _gifts.First(x => x.StateId == state.id);
            gift.UpdateProgress(state.currentProgress, state.progressiveSize);
        }
    }

    #region Animation

    private void LoadWildObject()
    {
        var wild = MachineEnvironment.ResourceFactory.Load<AbstractNode>(GiftObjectName);
        _wildHolder.AddChild(wild);
        _wildObjects.Add(wild);
    }

    /// <summary>
    /// Reads the stopped icon id when the action is built, and swaps in the wild id only when the
    /// action runs; after SubstituteRemoveDelay, every entity marked by SubstituteSystem is
    /// removed.
    /// </summary>
    private AbstractIntervalAction GetSubstituteAction(IconIndex icon)
    {
        var drawId = _reelEngine.GetStopedIconIndex(icon.Reel, icon.Line);
        AbstractIntervalAction substitudeAction = new FuncIntervalAction(() =>
        {
            var id = _iconReplaceRule.GetReplacedWildIcon(drawId);
            _reelEngine.SubstituteEntity(icon.Reel, icon.Line, drawId, id, false);
            // Also writes the wild id into the stopped entity's drawable component so it is drawn
            // as the wild.
            _reelEngine.GetStopedEntity(icon.Reel, icon.Line).Set(_drawableIndex, id);
        });

        return new SequenceInterval(substitudeAction, new DelayAction(_slotConfig.FreeSpins.SubstituteRemoveDelay),
            new FuncIntervalAction(() =>
            {
                _reelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
            }));
    }

    /// <summary>
    /// Outer index is the reel and inner index the row, so a wild candidate at ViewReels[2][1]
    /// becomes IconIndex(2, 1, icon, true).
    /// </summary>
    private List<IconIndex> GetWildIcons(SpinResponse response)
    {
        var icons = new List<IconIndex>();
        var reels = response.ViewReels;

        for (var i = 0; i < reels.Count; i++)
        {
            for (var j = 0; j < reels[i].Count; j++)
            {
                var icon = reels[i][j];

                if (_iconReplaceRule.IsRandomWildIcon(icon))
                {
                    icons.Add(new IconIndex(i, j, icon, true));
                }
            }
        }

        return icons;
    }

    private void HideEntities(List<IconIndex> icons)
    {
        foreach (var icon in icons)
        {
            // A position may have no force-stopped entity; those are skipped.
            var entity = _reelEngine.GetForceStopedEntity(icon.Reel, icon.Line);
            if (entity != null)
            {
                _reelEngine.SetVisible(entity, false);
            }
        }
    }

    #endregion

    #region Icons hiding

    private void OnMakeRequest()
    {
        ShowAllEntities();
    }

    /// <summary>
    /// Undoes HideEntities and any substitution overlays by clearing marked entities and making
    /// every remaining entity visible.
    /// </summary>
    private void ShowAllEntities()
    {
       _reelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
       foreach (var entity in _reelEngine.EntitiesEngine.GetAllEntities().Array)
       {
           _reelEngine.SetVisible(entity, true);
       }
    }

    #endregion

    private AbstractIntervalAction CreateWildAnimationActions(List<IconIndex> icons)
    {
        // A zero-length action lets Run await this even when no wild icons landed.
        if (icons.Count == 0)
        {
            return new EmptyIntervalAction(0);
        }

        // With 3 icons and 1 pooled object, two more are loaded so each icon gets its own overlay.
        while (icons.Count > _wildObjects.Count)
        {
            LoadWildObject();
        }

        var actions = new List<AbstractIntervalAction>();

        for (var i = 0; i < icons.Count; i++)
        {
            var icon = icons[i];
            var obj = _wildObjects[i];

            // The animation is chosen per reel, e.g. an icon on reel 2 plays "anim2".
            var spin = obj.GetAnimation("anim" + icon.Reel);
            AbstractIntervalAction show = new FuncIntervalAction(() => { obj.Hidden = false; });
            AbstractIntervalAction hide = new FuncIntervalAction(() => { obj.Hidden = true; });
            // Places the overlay on the symbol's cell, e.g. with a 200x150 symbol size, reel 2 row
            // 1 gives (400, 150).
            obj.TransformModel.Position = new Vector2D(icon.Reel * _symbolSize.X, icon.Line * _symbolSize.Y);

            // Substitution and overlay animations of all icons are collected and run together in
            // one ParallelInterval.
            actions.Add(GetSubstituteAction(icon));
            actions.Add(new SequenceInterval(show, spin, hide));
        }

        // Order: wait, hide the original entities, play the substitute sound, run substitutions
        // and overlays in parallel, then show all entities again.
        return new SequenceInterval(new DelayAction(_slotConfig.FreeSpins.DelayBeforeReplaceIcons),
            new FuncIntervalAction(() => { HideEntities(icons); }), GetSoundPlayAction(_giftSubstituteSound),
            new ParallelInterval(actions), new FuncIntervalAction(() => { ShowAllEntities(); }));
    }

    private void ResetGifts()
    {
        _gifts.ForEach(x => x.Reset());
    }

    #region Animation

    private AbstractIntervalAction GetGiftWinAmimation()
    {
        // Only gifts that are completed and have not yet played their win animation take part.
        var gifts = _gifts.Where(x => x.IsCompleted && !x.IsWinAnimationPlayed).ToList();

        if (gifts.Count == 0)
        {
            return new EmptyIntervalAction(0);
        }

        var parallelActions = new ParallelInterval(gifts.Select(y => y.GetWinAnimation()).ToArray());
        var actions = new List<AbstractIntervalAction>();

        for (var i = 0; i < gifts.Count; i++)
        {
            // Tooltip slots are numbered by position among the gifts selected here, while the
            // animation uses the gift's reel id, e.g. the second gift with ReelId 3 uses node
            // "gift_1_wild" and animation "gift3".
            var gift = _giftWildTooltip.FindById<AbstractNode>("gift_" + i + "_wild");
            actions.Add(gift.GetAnimation("gift" + gifts[i].ReelId));
        }

        // The summary animation depends on how many gifts completed, e.g. 2 gives "gift_count_2".
        var allgifts = _giftWildTooltip.GetAnimation("gift_count_" + gifts.Count);

        return new SequenceInterval(GetSoundPlayAction(_giftCollectedSound), parallelActions,
            new ParallelInterval(actions), allgifts);
    }

    #endregion

    private AbstractIntervalAction GetSoundPlayAction(SoundPlayerNode sound)
    {
        // Stop then play so a repeated call restarts the sound from the beginning.
        return new SequenceInterval(new StopSoundAction(new SoundPlayerNodeWrapper(sound)), new PlaySoundAction(new SoundPlayerNodeWrapper(sound)));
    }

    private AbstractIntervalAction GetIconReplaceAmimation()
    {
        var icons = GetWildIcons(CurrentResponse);
        return CreateWildAnimationActions(icons);
    }

    #region IRunnerComponent

    public async void Run(Awaiter<bool> awaiter)
    {
        // The extra reference keeps the awaiter pending until both animation phases finish and
        // Release is called.
        awaiter.AddRef();

        #region Win Animation
        
        // Progress is refreshed from the current spin first so newly completed gifts are selected
        // for the win animation.
        UpdateGifts(CurrentResponse.ProgressiveStates);
        {
            var giftAction = GetGiftWinAmimation();
            await _actionLauncher.StartActionAsync(giftAction);
        }

        #endregion

        // Wild replacement starts only after the gift win animations have finished.
        var iconWildAmimation = GetIconReplaceAmimation();
        await _actionLauncher.StartActionAsync(iconWildAmimation);

        awaiter.Release();
    }

    #endregion

    public override void Unsubscribe()
    {
        MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;
        if (GameStateMachine != null)
        {
            GameStateMachine.MakeRequest.Exited -= OnMakeRequest;
        }
        base.Unsubscribe();
    }

    public override void Dispose()
    {
        // Null-conditional because the launcher exists only after Initialize.
        _actionLauncher?.Dispose();

        base.Dispose();
    }
}
