/*
 * Builds the anticipation for one reel as a composite of three parts. The first is a scatter
 * anticipator visual, created asynchronously, added under the "anticipators_bg" container and
 * placed at the top icon position of that reel. The second accelerates the reel's spin, and the
 * third plays the reel acceleration sound. Cancellation is checked at the start and passed on to
 * the visual's creation.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Anticipation.ReelAnticipator;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot256.Anticipation;
using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot261.Anticipation
{
    public class Slot261AnticipatorFactory : IReelAnticipatorFactory
    {
        private readonly Shared.SlotUiControlFactory _controlFactory;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IReelSoundModel _soundModel;
        private readonly IReelEngine _reelEngine;

        /// <summary>
        /// The container lookup is deferred until the first anticipator is built. Every later
        /// anticipator is added to the same node.
        /// </summary>
        private readonly Lazy<ContainerNode> _anticipatorHolder;
        
        public Slot261AnticipatorFactory(Shared.SlotUiControlFactory controlFactory, 
            ISlotSceneProvider slotSceneProvider, IReelSoundModel soundModel, 
            IReelEngine reelEngine)
        {
            _controlFactory = controlFactory;
            _slotSceneProvider = slotSceneProvider;
            _soundModel = soundModel;
            _reelEngine = reelEngine;

            _anticipatorHolder = new Lazy<ContainerNode>(() =>
                _slotSceneProvider.SlotScene.FindById<ContainerNode>("anticipators_bg"));  
        }


        public async Task<IReelAnticipator> CreateAsync(IReelAnticipationResult result, CancellationToken token)
        {
            // Throws before any scene work if the stage was already cancelled, so no orphan visual
            // is created.
            token.ThrowIfCancellationRequested();
            
            List<IReelAnticipator> anticipators = new List<IReelAnticipator>();

            var scatterAnticipator = await _controlFactory.CreateAndInitializeAsync<Slot256ScatterAnticipator>(token);
            // The node is added to the holder before its position is set. The position is then in
            // the holder's space once attached.
            _anticipatorHolder.Value.AddChild(scatterAnticipator);
            
            // Row 0 of the anticipated reel. For example, a ReelIndex of 2 places the visual at
            // the top icon of the third reel.
            scatterAnticipator.TransformModel.Position =
                _reelEngine.GetIconPositionOnReels(new Point(result.ReelIndex, 0));
            
            // The wrapper is given both the holder and the node, and it handles that node as part
            // of the composite.
            anticipators.Add(new DisposeReelAnticipator<Slot256ScatterAnticipator>(_anticipatorHolder.Value,
                scatterAnticipator));
            
            anticipators.Add(new ReelAccelerateAnticipator(_reelEngine, result.ReelIndex, 100, 100));
            anticipators.Add(new AccelerateSoundReelAnticipator(_soundModel.GetReelAccelerationSound()));
            
            // The composite holds the visual, acceleration and sound parts in that order.
            return new CompositeReelAnticipator(anticipators);
        }
    }
}
