/*
 * Shows the expanded icons found for a spin. For each positioned item it creates an icon through
 * the factory, adds it to the holder, plays its appear animation and then hides the reel symbols
 * underneath. All icons run concurrently, alongside one shared sound event.
 * Slot288IconsAppearingController keeps track of the hidden cells, so those symbols stay hidden
 * until its ShowIconsUnderExpanded is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot280.Frame;
using TelmeRia.Slot.Slot.Slot288.ExpandedIcons.Icon;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot288.ExpandedIcons
{
    public class Slot288ExpandedIconProcessor : ISlot280PositionedItemProcessor
    {
        private readonly Slot288IconsAppearingController _iconsAppearingController;
        private readonly Slot288ExpandedIconFactory _expandedIconFactory;
        private readonly Slot288ExpandedIconHolder _expandedIconHolder;
        private Lazy<ControlNode> _soundIcon;

        public Slot288ExpandedIconProcessor(Slot288IconsAppearingController iconsAppearingController,
            Slot288ExpandedIconFactory expandedIconFactory,
            Slot288ExpandedIconHolder expandedIconHolder,
            ISlotSceneProvider sceneProvider)
        {
            _iconsAppearingController = iconsAppearingController;
            _expandedIconFactory = expandedIconFactory;
            _expandedIconHolder = expandedIconHolder;
            // The sound node is looked up by id only the first time ProcessItemsAsync runs, so the
            // sound scene must be loaded by then.
            _soundIcon = new Lazy<ControlNode>(() => sceneProvider.SoundScene.FindById<ControlNode>("icon_13_nudge"));
        }
        public Task ProcessItemsAsync(IEnumerable<Slot280PositionedItemInfo> icons, CancellationToken token)
        {
            // Select is lazy. The per-icon tasks start only when Task.WhenAll enumerates them, and
            // enumerating icons twice would start them twice.
            var allIcons = icons.Select(i => ProcessIconAsync(i, token));
            // The sound event is posted even when icons is empty. The returned task completes only
            // when every icon and the sound event have finished.
            return Task.WhenAll(Task.WhenAll(allIcons),
                _soundIcon.Value.PostStateMachineEventAsync("play"));
        }

        private async Task ProcessIconAsync(Slot280PositionedItemInfo iconInfo, CancellationToken token)
        {
            ISlot288ExpandedIcon stackedIcon = await _expandedIconFactory.CreateIconAsync(iconInfo, token);
            _expandedIconHolder.HoldIcon(stackedIcon);
            // The reel symbols stay visible while the expanded icon plays its appear animation,
            // and they are hidden only after it completes. If appearing fails or is cancelled, the
            // symbols are never hidden.
            await stackedIcon.AppearAsync(token);
            _iconsAppearingController.HideIconsUnderExpanded(stackedIcon);
        }
    }
}
