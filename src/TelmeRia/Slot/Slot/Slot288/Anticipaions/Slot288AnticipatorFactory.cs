/*
 * Builds the anticipation effect for one reel from an anticipation result. When any anticipated
 * icon is in the configured respin icon list, it creates one scatter anticipator control per
 * anticipated line. Each control is placed under a shared scene container at a position set by
 * reel and line, and is paired with a respin sound anticipator. Otherwise only the free-spin sound
 * is accelerated. Scene nodes and sounds are looked up lazily, and everything is wrapped in one
 * composite anticipator.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Anticipation.ReelAnticipator;
using TelmeRia.Slot.Scene;
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot256.Anticipation;
using JetBrains.Annotations;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot288.Anticipaions
{
    public class Slot288AnticipatorFactory : IReelAnticipatorFactory
    {
        private readonly SlotUiControlFactory _controlFactory;
        private readonly IReelEngine _reelEngine;
        private readonly IList<int> _rsAnticipationIconIds;
        /// <summary>
        /// Resolved from the slot scene on the first call that needs it, then reused by every later
        /// call.
        /// </summary>
        private readonly Lazy<ContainerNode> _anticipationContainer;
        /// <summary>
        /// Free-spin and respin anticipation sounds are looked up separately in the sound scene,
        /// each on first use only.
        /// </summary>
        private readonly Lazy<ISoundPlayerWrapper> _specialSoundFsContainer;
        private readonly Lazy<ISoundPlayerWrapper> _specialSoundRsContainer;

        public Slot288AnticipatorFactory(
            SlotUiControlFactory controlFactory,
            IReelEngine reelEngine,
            ISlotSceneProvider sceneProvider,
            IList<int> rsAnticipationIconIds
        )
        {
            _controlFactory = controlFactory;
            _reelEngine = reelEngine;
            _rsAnticipationIconIds = rsAnticipationIconIds;
            _anticipationContainer = new Lazy<ContainerNode>(() =>
                sceneProvider.SlotScene.FindById<ContainerNode>("anim_icons_holder_0"));
            _specialSoundFsContainer = new Lazy<ISoundPlayerWrapper>(() =>
                sceneProvider.SoundScene.FindById<ControlNode>("anticipationStart")
                    .ToSoundWrapper());
            _specialSoundRsContainer = new Lazy<ISoundPlayerWrapper>(() =>
                sceneProvider.SoundScene.FindById<ControlNode>("anticipationRespins")
                    .ToSoundWrapper());
        }

        public async Task<IReelAnticipator> CreateAsync(IReelAnticipationResult result, CancellationToken token)
        {
            // Stops before any control is created, so a cancelled request adds nothing to the
            // scene.
            token.ThrowIfCancellationRequested();
            var anticipators = new List<IReelAnticipator>();
            // The respin branch is taken when the result shares at least one icon id with the
            // respin list; otherwise, including when no icons are anticipated, the else branch
            // runs.
            if (_rsAnticipationIconIds.HasIntersection(result.AnticipatedIcons))
            {
                foreach (var line in result.AnticipatedLineIndexes)
                {
                    // A separate control is created and awaited for each anticipated line, so N
                    // lines give N overlays on this reel.
                    var rsAnticipator = await _controlFactory.CreateAndInitializeAsync<Slot256ScatterAnticipator>(token);
                    var containerNode = _anticipationContainer.Value;
                    containerNode.AddChild(rsAnticipator);
                    rsAnticipator.TransformModel.Position =
                        new Monosyne.Vector2D(_reelEngine.ReelConfig.SymbolSize.X * result.ReelIndex,
                            _reelEngine.ReelConfig.SymbolSize.Y * line);
                    anticipators.Add(new DisposeReelAnticipator<Slot256ScatterAnticipator>(containerNode, rsAnticipator));
                    // Added once per line, so several lines add several sound anticipators that
                    // all share the same lazily resolved sound wrapper.
                    anticipators.Add(new AccelerateSoundReelAnticipator(_specialSoundRsContainer.Value));
                }
            }
            else
            {
                anticipators.Add(new AccelerateSoundReelAnticipator(_specialSoundFsContainer.Value));
            }

            // With no anticipated lines in the respin branch, the composite is empty.
            return new CompositeReelAnticipator(anticipators);
        }
    }
}
