/*
 * Creates one sticky icon control per icon index, choosing the scene resource through the pots
 * provider, and pairs each control with its icon.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.SlotCommon.Slot262.Config;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.Pots;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.RandomReels;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.StagesBase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.MultiEngine;

namespace TelmeRia.Slot.Slot.Slot262.StickyIcons.StickyLoader
{
    internal class Slot262StickyLoader : ISlot262StickyLoader
    {
        private readonly IStageHolder _stageHolder;
        private readonly SlotUiControlFactory _uiControlFactory;
        private readonly ISlot262PotsProvider _potsProvider;

        public Slot262StickyLoader(IStageHolder stageHolder, SlotUiControlFactory uiControlFactory, ISlot262PotsProvider potsProvider)
        {
            _stageHolder = stageHolder;
            _potsProvider = potsProvider;
            _uiControlFactory = uiControlFactory;
        }

        public async Task<List<Slot262StickedIcon>> LoadStickyObjectsAsync<T>(IList<IconIndex> icons) where T : Slot262StickyIconUiControl
        {
            try
            {
                // All loads run together, and WhenAll keeps input order, so the results line up
                // with the icons. If the stage token cancels any load, the whole batch returns an
                // empty list and controls already created are not returned; other exceptions pass
                // through.
                return (await Task.WhenAll(icons.Select(LoadStickyObjectAsync<T>))).ToList();
            }
            catch (OperationCanceledException)
            {
                return new List<Slot262StickedIcon>();
            }
        }

        private async Task<Slot262StickedIcon> LoadStickyObjectAsync<T>(IconIndex icon) where T : Slot262StickyIconUiControl
        {
            // An icon that is neither pot nor jackpot makes the name lookup throw
            // InvalidOperationException, which the batch method does not catch.
            var uiController = await _uiControlFactory.CreateAndInitializeAsync<T>(_stageHolder.CurrentStage.StageCancellationToken, _potsProvider.GetPotOrJackpotFileName(icon.DrawableIndex));

            return new Slot262StickedIcon {Icon = icon, IconScene = uiController};
        }
    }
}
