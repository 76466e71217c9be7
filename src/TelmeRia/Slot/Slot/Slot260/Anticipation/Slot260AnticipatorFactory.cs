/*
 * Builds the anticipation for one reel as a composite of two parts. The first is a scatter
 * anticipation visual, added to a shared background container and offset to that reel's horizontal
 * position. The second is a sound anticipator bound to an anticipation-start sound node. Both
 * scene lookups are lazy: they run on the first CreateAsync call and are reused by every later
 * call.
 */
using TelmeRia.Core;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Anticipation.ReelAnticipator;
using TelmeRia.Slot.Scene;
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot256.Anticipation;
using Slots.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Monosyne;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot260.Anticipation
{
    public class Slot260AnticipatorFactory : IReelAnticipatorFactory
    {
        private readonly IReelEngine _reelEngine;
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly SlotUiControlFactory _controlFactory;
        private readonly Lazy<ContainerNode> _anticipationContainer;
        private readonly Lazy<ISoundPlayerWrapper> _specialSoundContainer;

        public Slot260AnticipatorFactory(IReelEngine reelEngine, ISlotSceneProvider sceneProvider, SlotUiControlFactory controlFactory)
        {
            _reelEngine = reelEngine;
            _sceneProvider = sceneProvider;
            _controlFactory = controlFactory;

            // The lookup is deferred until the value is first used, so the slot scene only has to
            // be available by the first CreateAsync call rather than at construction.
            _anticipationContainer = new Lazy<ContainerNode>(() =>
            {
                return _sceneProvider.SlotScene.FindById<ContainerNode>("anticipators_bg");
            });

            _specialSoundContainer = new Lazy<ISoundPlayerWrapper>(() =>
            {
                var node = _sceneProvider.SoundScene.FindById<ControlNode>("anticipationStart");
                return node.ToSoundWrapper();
            });
        }

        public async Task<IReelAnticipator> CreateAsync(IReelAnticipationResult result, CancellationToken token)
        {
            // This check comes before anything is created, so a token that is already cancelled
            // leaves the container untouched.
            token.ThrowIfCancellationRequested();

            var anticipators = new List<IReelAnticipator>();

            var scatterAnticipator = await _controlFactory
                .CreateAndInitializeAsync<Slot256ScatterAnticipator>(token)
                .WithCancellation(token);

            var container = _anticipationContainer.Value;
            // The visual is added to the container before being positioned, so its position is
            // relative to that container.
            container.AddChild(scatterAnticipator);

            // For example, a symbol width of 200 and a ReelIndex of 3 give x = 600, with y staying
            // at 0.
            scatterAnticipator.TransformModel.Position = new Vector2D(_reelEngine.ReelConfig.SymbolSize.X * result.ReelIndex, 0);

            // The visual is wrapped together with its container, and the sound part is added after
            // it.
            anticipators.Add(new DisposeReelAnticipator<Slot256ScatterAnticipator>(container, scatterAnticipator));
            anticipators.Add(new AccelerateSoundReelAnticipator(_specialSoundContainer.Value));

            return new CompositeReelAnticipator(anticipators);
        }
    }
}
