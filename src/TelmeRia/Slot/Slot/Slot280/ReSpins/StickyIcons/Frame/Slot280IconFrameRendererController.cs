/*
 * Builds and owns one frame renderer per reel engine that shows sticky icons in the base game and
 * free spins. CreateFrameRenderers walks three groups of slot types, each paired with its own
 * frame icon id and sticky icon ids from the icon configs. The slot configurator turns each group
 * into engine indexes, and the injected factory creates a renderer from a DTO for each one. All
 * renderers are kept in one list, which RemoveAllFrames and Dispose then walk.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot1;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot2;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.Slot.Slot280.Slots.WildHowl.StickyIcons.Frame;
using Slots.Common.Utils;

#endregion

namespace TelmeRia.Slot.Slot.Slot280.ReSpins.StickyIcons.Frame;

internal class Slot280IconFrameRendererController : IDisposable
{
    private readonly Slot280SlotConfigurator              _slotConfigurator;
    private readonly ISlot280Slot1IconsConfig             _slot1IconsConfig;
    private readonly ISlot280Slot2IconsConfig             _slot2IconsConfig;
    private readonly Func<Slot280WHIconFrameRendererDto, Slot280WHIconFrameRenderer> _whFactory;
    /// <summary>
    /// Filled by ProcessSlotIcons and never cleared in this class, so RemoveAllFrames and Dispose
    /// reach every renderer created so far.
    /// </summary>
    private readonly IList<ISlot280IconFrameRenderer>     _frameRenderers = new List<ISlot280IconFrameRenderer>();

    public Slot280IconFrameRendererController(
        Slot280SlotConfigurator                          slotConfigurator,
        ISlot280Slot1IconsConfig                        slot1IconsConfig,
        ISlot280Slot2IconsConfig                        slot2IconsConfig,
        Func<Slot280WHIconFrameRendererDto, Slot280WHIconFrameRenderer> whFactory)
    {
        _slotConfigurator  = slotConfigurator;
        _slot1IconsConfig  = slot1IconsConfig;
        _slot2IconsConfig  = slot2IconsConfig;
        _whFactory         = whFactory;
    }

    private IEnumerable<Slot280SlotType> GetSlot1Types()
    {
        yield return Slot280SlotType.BaseGameSlot1;
        yield return Slot280SlotType.FreeSpinsSlot1;
    }

    private IEnumerable<Slot280SlotType> GetSlot2Types()
    {
        yield return Slot280SlotType.BaseGameSlot2;
        yield return Slot280SlotType.FreeSpinsSlot2;
    }

    /// <summary>
    /// The giant reel forms a group of its own because it uses the big frame icon and big sticky
    /// ids, while the other slot 2 types use the small ones.
    /// </summary>
    private IEnumerable<Slot280SlotType> GetSlot2GiantReelTypes()
    {
        yield return Slot280SlotType.FreeSpinsSlot2GiantReel;
    }

    public void CreateFrameRenderers()
    {
        ProcessWildHowlIcons(
            GetSlot1Types().ToList(),
            _slot1IconsConfig.StickyFrameIconId,
            _slot1IconsConfig.StickyIconsIds);

        ProcessWildHowlIcons(
            GetSlot2Types().ToList(),
            _slot2IconsConfig.SmallStickyFrameIconId,
            _slot2IconsConfig.SmallStickyIconsIds);

        ProcessWildHowlIcons(
            GetSlot2GiantReelTypes().ToList(),
            _slot2IconsConfig.BigStickyFrameIconId,
            _slot2IconsConfig.BigStickyIconsIds);
    }

    /// <summary>
    /// Captures the frame icon id and sticky ids in a closure, so ProcessSlotIcons only has to
    /// supply the engine index; every engine in the group gets the same ids.
    /// </summary>
    private void ProcessWildHowlIcons(
        IList<Slot280SlotType> slotTypes,
        int                    frameIconId,
        IList<int>            iconsIds)
    {
        Func<int, Slot280WHIconFrameRendererDto> dtoFunc =
            engineIndex =>
                new Slot280WHIconFrameRendererDto(
                    engineIndex,
                    frameIconId,
                    iconsIds);

        ProcessSlotIcons(slotTypes, dtoFunc, _whFactory);
    }

    private void ProcessSlotIcons<TRenderer, TDto>(
        IList<Slot280SlotType> slotTypes,
        Func<int, TDto> dtoFunc,
        Func<TDto, TRenderer> factory)
        where TRenderer : ISlot280IconFrameRenderer
    {
        // For example, if the configurator maps the two slot 1 types to engines 0 and 3, two
        // renderers are created, one from a DTO for engine 0 and one for engine 3.
        foreach (var engineIndex in _slotConfigurator.GetEngineIndexesByTypes(slotTypes))
        {
            var dto = dtoFunc(engineIndex);
            var renderer = factory(dto);

            _frameRenderers.Add(renderer);
        }
    }

    public void RemoveAllFrames()
    {
        _frameRenderers.ForEach(x => x.RemoveFrames());
    }

    public void Dispose()
    {
        _frameRenderers.ForEach(x => x.Dispose());
    }
}
