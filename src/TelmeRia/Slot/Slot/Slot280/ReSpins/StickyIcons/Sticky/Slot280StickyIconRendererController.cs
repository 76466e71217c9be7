/*
 * Creates and drives the sticky icon renderers used in re-spins and in the slot 2 base game.
 * CreateStickyRenderers builds one renderer per engine for each configured slot type and stores it
 * in a Slot280StickyIconRendererInfo with its game mode, its position among that mode's engines
 * and its reel mapping. Later calls select renderers from that list by mode, and optionally by
 * slot index. They then activate them and hand each its part of the current spin response's view
 * reels, deactivate and unstick them, or play a win animation. CreateStickyRenderers has to run
 * first, or the other calls find nothing to act on and PlayWinAnimationAsync throws.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot1;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot2;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot3;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.Slot.Slot280.Slots.AllMine.StickyIcons;
using TelmeRia.Slot.Slot.Slot280.Slots.WildHowl.StickyIcons.Sticky;
using Slots.Common.Utils;

#endregion

namespace TelmeRia.Slot.Slot.Slot280.ReSpins.StickyIcons.Sticky;

internal class Slot280StickyIconRendererController : IDisposable
{
    private readonly IMultiEngineReelMapping                 _reelMapping;
    private readonly IResponseProvider<SpinResponse>         _responseProvider;
    private readonly Slot280SlotConfigurator                 _slotConfigurator;
    private readonly Slot280ViewReelsExtractor               _viewReelsExtractor;
    private readonly ISlot280Slot1IconsConfig                _slot1IconsConfig;
    private readonly ISlot280Slot2IconsConfig                _slot2IconsConfig;
    private readonly ISlot280Slot3IconsConfig                _slot3IconsConfig;
    private readonly Func<Slot280WHStickyIconRendererDto, Slot280WHStickyIconRenderer>
                                                             _whFactory;
    private readonly Func<Slot280AMStickyIconRendererDto, Slot280AMStickyIconRenderer>
                                                             _amFactory;
    /// <summary>
    /// Sound names passed into renderer DTOs: the moon pair for slot 1 and the pearls pair for
    /// every slot 2 renderer.
    /// </summary>
    private const    string WildHowlLandingSoundName         = "icon_special_moon";
    private const    string WildHowlWinSoundName             = "icon_special_moon_win";
    private const    string PearlsFromTheDeepLandingSoundName= "icon_special_pearls";
    private const    string PearlsFromTheDeepWinSoundName    = "icon_special_pearls_win";
    /// <summary>
    /// Filled by ProcessSlotIcons; every other public method filters or walks this list.
    /// </summary>
    private readonly IList<Slot280StickyIconRendererInfo>    _stickyRenderers
        = new List<Slot280StickyIconRendererInfo>();

    public Slot280StickyIconRendererController(
        IMultiEngineReelMapping                reelMapping,
        IResponseProvider<SpinResponse>        responseProvider,
        Slot280SlotConfigurator                slotConfigurator,
        Slot280ViewReelsExtractor              viewReelsExtractor,
        ISlot280Slot1IconsConfig               slot1IconsConfig,
        ISlot280Slot2IconsConfig               slot2IconsConfig,
        ISlot280Slot3IconsConfig               slot3IconsConfig,
        Func<Slot280WHStickyIconRendererDto, Slot280WHStickyIconRenderer>
                                               whFactory,
        Func<Slot280AMStickyIconRendererDto, Slot280AMStickyIconRenderer>
                                               amFactory)
    {
        _reelMapping        = reelMapping;
        _responseProvider   = responseProvider;
        _slotConfigurator   = slotConfigurator;
        _viewReelsExtractor = viewReelsExtractor;
        _slot1IconsConfig   = slot1IconsConfig;
        _slot2IconsConfig   = slot2IconsConfig;
        _slot3IconsConfig   = slot3IconsConfig;
        _whFactory          = whFactory;
        _amFactory          = amFactory;
    }

    public void CreateStickyRenderers()
    {
        ProcessWildHowlIcons(
            Slot280SlotType.ReSpinsSlot1,
            _slot1IconsConfig.StickyMoonIconId,
            _slot1IconsConfig.StickyIconsIds);

        ProcessPearlsFromTheDeepIcons(
            Slot280SlotType.ReSpinsSlot2,
            _slot2IconsConfig.SmallStickyMoonIconId,
            _slot2IconsConfig.SmallStickyIconsIds);

        ProcessPearlsFromTheDeepIcons(
            Slot280SlotType.ReSpinsSlot2GiantReel,
            _slot2IconsConfig.BigStickyMoonIconId,
            _slot2IconsConfig.BigStickyIconsIds);

        // Slot 2 base game engines also get pearls renderers, with the same small icon ids as the
        // slot 2 re-spin reels.
        ProcessPearlsFromTheDeepIcons(
            Slot280SlotType.BaseGameSlot2,
            _slot2IconsConfig.SmallStickyMoonIconId,
            _slot2IconsConfig.SmallStickyIconsIds);

        ProcessAllMineIcons(
            Slot280SlotType.ReSpinsSlot3,
            _slot3IconsConfig.StickyIconsIds);
    }

    /// <summary>
    /// Uses the view reels the extractor produces from the current response, unlike
    /// PreStickBaseGameIcons, which reads the response's ViewReels directly.
    /// </summary>
    public void PreStickIcons(Slot280GameMode mode)
    {
        var viewReels =
            _viewReelsExtractor.ExtractViewReels(_responseProvider.Current);

        // Where is lazy, so this filter runs again for each of the two passes below.
        var currentRenderers =
            _stickyRenderers.Where(x => x.Mode == mode);

        // Every matching renderer is activated before any of them receives icons, so all are
        // active by the time the first PreStickIcons call runs.
        currentRenderers.ForEach(x => x.Renderer.IsActive = true);

        // Each renderer gets only the reels of its own engine, cut out of the combined view reels
        // by its mapping.
        currentRenderers.ForEach(
            x =>
                x.Renderer.PreStickIcons(
                    x.Mapping.ExtractSubViewReels(viewReels)));
    }

    public void PreStickBaseGameIcons(Slot280GameMode mode, int slotIndex)
    {
        var viewReels = _responseProvider.Current.ViewReels;

        // Narrows the selection to one position within the mode. slotIndex is the value stored at
        // creation, which is the engine's place in the mode's engine list and not an engine index.
        var currentRenderers =
            _stickyRenderers.Where(x => x.Mode == mode
                                     && x.SlotIndex == slotIndex);

        currentRenderers.ForEach(x => x.Renderer.IsActive = true);

        currentRenderers.ForEach(
            x =>
                x.Renderer.PreStickIcons(
                    x.Mapping.ExtractSubViewReels(viewReels)));
    }

    private void ProcessWildHowlIcons(
        Slot280SlotType slotType,
        int             bgIconId,
        IList<int>      stickyIconsIds)
    {
        Func<int, Slot280WHStickyIconRendererDto> dtoFunc =
            engineIndex =>
                new Slot280WHStickyIconRendererDto(
                    engineIndex,
                    bgIconId,
                    stickyIconsIds,
                    WildHowlLandingSoundName,
                    WildHowlWinSoundName);

        ProcessSlotIcons(slotType, dtoFunc, _whFactory);
    }

    /// <summary>
    /// Uses the same DTO and factory as the wild howl path; only the landing and win sound names
    /// differ.
    /// </summary>
    private void ProcessPearlsFromTheDeepIcons(
        Slot280SlotType slotType,
        int             bgIconId,
        IList<int>      stickyIconsIds)
    {
        Func<int, Slot280WHStickyIconRendererDto> dtoFunc =
            engineIndex =>
                new Slot280WHStickyIconRendererDto(
                    engineIndex,
                    bgIconId,
                    stickyIconsIds,
                    PearlsFromTheDeepLandingSoundName,
                    PearlsFromTheDeepWinSoundName);

        ProcessSlotIcons(slotType, dtoFunc, _whFactory);
    }

    private void ProcessAllMineIcons(
        Slot280SlotType slotType,
        IList<int>      stickyIconsIds)
    {
        Func<int, Slot280AMStickyIconRendererDto> dtoFunc =
            engineIndex =>
                new Slot280AMStickyIconRendererDto(
                    engineIndex,
                    stickyIconsIds);

        ProcessSlotIcons(slotType, dtoFunc, _amFactory);
    }

    private void ProcessSlotIcons<TRenderer, TDto>(
        Slot280SlotType       slotType,
        Func<int, TDto>       dtoFunc,
        Func<TDto, TRenderer> factory)
        where TRenderer : ISlot280StickyIconRenderer
    {
        foreach (var engineIndex in
                 _slotConfigurator.GetEngineIndexesByType(slotType))
        {
            var dto = dtoFunc(engineIndex);
            var renderer = factory(dto);
            // First throws if no slot configuration lists this engine, so every engine returned
            // for slotType must belong to some configuration; the first match decides the mode.
            var mode = _slotConfigurator.SlotConfigurations
                                        .First(x
                                                   => x.EngineIndexes
                                                      .Contains(engineIndex))
                                        .Mode;
            // Gives the engine's position among all engines of its mode. For example, if the
            // mode's engines are 4 and 7, engine 7 gets slot index 1.
            var slotIndex =
                _slotConfigurator
                   .GetEngineIndexesByMode(mode)
                   .IndexOf(engineIndex);
            // This mapping is stored with the renderer and is later used to cut this engine's
            // reels out of the full view reels.
            var reelMapping = _reelMapping.ReelMappings[engineIndex];
            var rendererInfo = new Slot280StickyIconRendererInfo(
                mode,
                slotIndex,
                reelMapping,
                renderer);

            _stickyRenderers.Add(rendererInfo);
        }
    }

    public void UnStickIcons()
    {
        // Deactivates every renderer, whatever its mode, before any of them is told to unstick its
        // icons.
        _stickyRenderers.ForEach(x => x.Renderer.IsActive = false);

        _stickyRenderers.ForEach(x => x.Renderer.UnStickIcons());
    }

    /// <summary>
    /// Same two steps as UnStickIcons, limited to the renderers of one mode.
    /// </summary>
    public void UnStickIconsForMode(Slot280GameMode mode)
    {
        var renderers = _stickyRenderers.Where(x => x.Mode == mode);

        renderers.ForEach(x => x.Renderer.IsActive = false);

        renderers.ForEach(x => x.Renderer.UnStickIcons());
    }

    public Task PlayWinAnimationAsync(
        Slot280GameMode    mode,
        CancellationToken  token)
    {
        // Only the first renderer registered for the mode plays, even if the mode has several
        // engines; First throws when the mode has none.
        var rendererInfo =
            _stickyRenderers.First(x => x.Mode == mode);

        return rendererInfo.Renderer.PlayWinAnimationAsync(token);
    }

    public void Dispose()
    {
        _stickyRenderers.ForEach(x => x.Renderer.Dispose());
    }
}

/// <summary>
/// Pairs a renderer with the mode, slot index and reel mapping worked out when it was created, so
/// the controller can filter renderers without asking the configurator again.
/// </summary>
internal class Slot280StickyIconRendererInfo
{
    public Slot280GameMode                   Mode        { get; }
    public int                               SlotIndex   { get; }
    public MultiEngineReelMapping            Mapping     { get; }
    public ISlot280StickyIconRenderer        Renderer    { get; }

    public Slot280StickyIconRendererInfo(
        Slot280GameMode              mode,
        int                          slotIndex,
        MultiEngineReelMapping       mapping,
        ISlot280StickyIconRenderer   renderer)
    {
        Mode      = mode;
        SlotIndex = slotIndex;
        Mapping   = mapping;
        Renderer  = renderer;
    }
}
