/*
 * Maps a free spins mode number to a feature processor. Mode 1 gives the multiplier, mode 2 wild
 * reels and mode 3 random wilds. Modes 4 to 7 give composites that run several of these in a fixed
 * order. Every call builds new processor instances that share the provider's icons node and the
 * response provider, so the icons node provider must already be initialized.
 */
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot231.DataProvider;
using Core;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot231.Features
{
    public class Slot231RandomFeatureFactory : SlotComponent, ISlot231RandomFeatureFactory
    {
        private readonly IIconsNodeProvider _iconsNodeProvider;
        private readonly ISlot231ResponseProvider _responseProvider;
        private readonly IIconModel _iconModel;

        public Slot231RandomFeatureFactory(IIconsNodeProvider iconsNodeProvider, ISlot231ResponseProvider responseProvider, IIconModel iconModel)
        {
            _iconsNodeProvider = iconsNodeProvider;
            _responseProvider = responseProvider;
            _iconModel = iconModel;
        }

        public ISlot231RandomFeatureProcessor Create(int freeSpinsMode)
        {
            // The icons node is read now, so every processor built by this call draws into the
            // same node.
            var iconsNode = _iconsNodeProvider.IconsNode;
            switch (freeSpinsMode)
            {
                case 1: 
                    return CreateMultiplier(_responseProvider);
                case 2: 
                    return CreateRandomWildReels(iconsNode, _responseProvider);
                case 3: 
                    return CreateRandomWilds(iconsNode, _responseProvider);
                case 4:
                    // Mode 4 shows the wild reels and then the multiplier, with the composite's
                    // delay after each.
                    return new Slot231RandomComposite(new[]
                    {
                        CreateRandomWildReels(iconsNode, _responseProvider),
                        CreateMultiplier(_responseProvider)
                    });
                case 5:
                    // Mode 5 shows the random wilds first and the multiplier last.
                    return new Slot231RandomComposite(new[]
                    {
                        CreateRandomWilds(iconsNode, _responseProvider),
                        CreateMultiplier(_responseProvider)
                    });
                case 6:
                    // Mode 6 shows the wild reels before the random wilds.
                    return new Slot231RandomComposite(new[]
                    {
                        CreateRandomWildReels(iconsNode, _responseProvider),
                        CreateRandomWilds(iconsNode, _responseProvider)
                    });
                case 7:
                    // Mode 7 runs all three features: wild reels, then random wilds, then the
                    // multiplier.
                    return new Slot231RandomComposite(new[]
                    {
                        CreateRandomWildReels(iconsNode, _responseProvider),
                        CreateRandomWilds(iconsNode, _responseProvider),
                        CreateMultiplier(_responseProvider)
                    });

                // Every other value, including 0, throws, so callers must pass a mode from 1 to 7;
                // the free spin component checks for a mode above 0 first.
                default:
                    throw new AppException("Wrong free spins mode");
            }
        }

        private ISlot231RandomFeatureProcessor CreateMultiplier(ISlot231ResponseProvider provider)
        {
            // The multiplier looks up its popup nodes in the slot scene, while the wild processors
            // get the sounds scene for their landing sounds.
            return new Slot231RandomMultiplier(MachineEnvironment.SlotScene, provider);
        }

        private ISlot231RandomFeatureProcessor CreateRandomWildReels(IconsNode iconsNode, ISlot231ResponseProvider provider)
        {
            return new Slot231RandomWildReels(MachineEnvironment.SoundsScene, _iconModel, MachineEnvironment.ReelConfig,
                iconsNode, provider);
        }

        private ISlot231RandomFeatureProcessor CreateRandomWilds(IconsNode iconsNode, ISlot231ResponseProvider provider)
        {
            return new Slot231RandomWilds(MachineEnvironment.SoundsScene, _iconModel, MachineEnvironment.ReelConfig,
                iconsNode, provider);
        }
    }
}
