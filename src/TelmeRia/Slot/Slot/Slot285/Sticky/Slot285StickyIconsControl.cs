/*
 * Creates and caches one scatter overlay control per reel cell position, placed under the
 * "holder_{index}" node inside the sticky icons holder. It forwards static, animated and hide
 * requests to those controls. A control is created on the first request for its index and kept for
 * the life of this object, so later requests reuse it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot;
using TelmeRia.Slot.Scene;
using JetBrains.Annotations;
using Monosyne.Scene.V3;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot285.Sticky
{
    public class Slot285StickyIconsControl
    {
        private const string HolderPattern = "holder_";
        private const string StickyHolder = "stickyicons_holder";
        private readonly SlotUiControlFactory _factory;
        private readonly Lazy<ContainerNode> _scatterHolder;

        /// <summary>
        /// Keyed by cell position; an entry is added only after its control has been created and
        /// checked.
        /// </summary>
        private readonly IDictionary<int, Slot285ScatterUiControl> _scatterList =
            new Dictionary<int, Slot285ScatterUiControl>();

        public Slot285StickyIconsControl([NotNull] ISlotSceneProvider slotSceneProvider,
                                         [NotNull] SlotUiControlFactory factory)
        {
            _factory = factory;
            _scatterHolder =
                new Lazy<ContainerNode>(() =>
                                            slotSceneProvider.SlotScene.FindById<ContainerNode>(StickyHolder));
        }

        public async Task StickyIconAsync(int index, int idScatter, CancellationToken token)
        {
            if (!_scatterList.ContainsKey(index))
            {
                await CreateStickyScatterAsync(index, token);
            }

            await _scatterList[index].AnimAsync(idScatter, token);
        }


        public async Task StaticStickyIconAsync(int index, int idScatter, CancellationToken token)
        {
            if (!_scatterList.ContainsKey(index))
            {
                await CreateStickyScatterAsync(index, token);
            }

            await _scatterList[index].StaticAsync(idScatter, token);
        }

        /// <summary>
        /// Starts hide on each cached control without awaiting. The controls stay cached and
        /// reappear on a later static or animated request.
        /// </summary>
        public void HideScatters(CancellationToken token)
        {
            _scatterList.ForEach(i => i.Value.HideAsync(token));
        }

        private async Task CreateStickyScatterAsync(int idHolder, CancellationToken token)
        {
            // For example, index 7 looks up "holder_7". The sticky holder itself is resolved
            // lazily, when the first control is created.
            var holder = _scatterHolder.Value.FindById<ContainerNode>(HolderPattern + idHolder);
            var stickyIcon =
                await _factory.CreateAndInitializeAsync<Slot285ScatterUiControl>(holder);
            stickyIcon.ThrowCanceledIfNull();
            _scatterList.Add(idHolder, stickyIcon);
        }
    }
}
