/*
 * Creates sticky icon records by asking the UI control factory for a new, initialized
 * Slot272StickyIconUiControl for each descriptor. Each new scene is paired with the descriptor's
 * icon id and holder. The batch form runs all creations at once and turns cancellation into an
 * empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons.EngineInteractor;
using TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons.Ui;

namespace TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons.StickyLoader
{
    internal class Slot272StickyLoader
    {
        private readonly SlotUiControlFactory _uiControlFactory;

        public Slot272StickyLoader
        (
            SlotUiControlFactory uiControlFactory
        )
        {
            _uiControlFactory = uiControlFactory;
        }

        public async Task<List<Slot272StickedIcon>> LoadStickyObjectsAsync(IList<Slot272IconDescriptor> icons, CancellationToken token)
        {
            try
            {
                // Loads run in parallel, and Task.WhenAll keeps the results in input order.
                // Cancellation of any load makes the whole batch return an empty list instead of
                // throwing.
                return (await Task.WhenAll(icons.Select(x => LoadStickyObjectAsync(x, token)))).ToList();
            }
            catch (OperationCanceledException)
            {
                return new List<Slot272StickedIcon>();
            }
        }

        /// <summary>
        /// The scene is not attached to the holder here; callers call Holder.AddChild themselves.
        /// Each call creates a separate scene, even when two descriptors share an icon id.
        /// </summary>
        public async Task<Slot272StickedIcon> LoadStickyObjectAsync(Slot272IconDescriptor icon, CancellationToken token)
        {
            var iconScene = await _uiControlFactory.CreateAndInitializeAsync<Slot272StickyIconUiControl>(token);

            Shared.Utils.ThrowCanceledIfNull(iconScene);

            return new Slot272StickedIcon
            {
                IconId = icon.IconId,
                Holder = icon.Holder,
                IconScene = iconScene
            };
        }
    }
}
