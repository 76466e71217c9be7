using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Machines;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.EnvironmentComponents
{
    /// <summary>
    /// Makes the machine's wild activator: on each wild reel, maxWildsPerReel copies of the wild
    /// object, placed over the reel's column in the animated icons holder, which the activator
    /// plays when a wild icon lands. With no list of wild reels every one of the slotColumns reels
    /// has its wilds; with no name convention the wild objects are named as WildNameConvention says.
    /// </summary>
    public class CommonWildActivatorComponent : EnvironmentComponent
    {
        protected readonly IEnumerable<IconDescr> _wildIndexes;
        protected readonly int _slotColumns;
        protected readonly int _maxWildsPerReel;
        protected readonly List<int> _wildReels;
        protected readonly IReelAnimationNameConvention _nameConvention;

        protected GameComponent _scene;
        protected IResourceFactory _resourceFactory;

        public CommonWildActivatorComponent(int slotColumns, IEnumerable<IconDescr> wildIndexes, int maxWildsPerReel = 2,
            List<int> wildReelsIndexes = null, IReelAnimationNameConvention nameConvention = null)
        {
            _slotColumns = slotColumns;
            _wildIndexes = wildIndexes;
            _maxWildsPerReel = maxWildsPerReel;
            _wildReels = wildReelsIndexes ?? Enumerable.Range(0, slotColumns).ToList();
            _nameConvention = nameConvention ?? new WildNameConvention();
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _scene = context.Scene;
            _resourceFactory = context.ResourceFactory;
        }

        public override void Unload(LoadContext context)
        {
            _scene = null;
            base.Unload(context);
        }

        /// <summary>
        /// The reel engine is made before this runs; the wild objects start from their stopped
        /// state on the game thread.
        /// </summary>
        public override void ProcessEnvironment()
        {
            base.ProcessEnvironment();
            MachineEnvironment.WildActivator = CreateWildActivator(_scene, _resourceFactory, MachineEnvironment);
            MachineEnvironment.WildActivator.Engine = MachineEnvironment.ReelEngine;
            MachineEnvironment.Dispatcher.ToGameThreadAsync(MachineEnvironment.WildActivator.Deinitialize);
        }

        /// <summary>
        /// Loads the wild objects of each wild reel and adds them to the animated icons holder,
        /// one symbol width to the right for each reel from the icons' own position.
        /// </summary>
        protected IReelAnimationActivator CreateWildActivator(GameComponent scene, IResourceFactory resourceFactory,
            GameEnvironment gameEnvironment)
        {
            var animIconHolder = scene.BfSearch<GameComponent>(MachineEnvironment.SlotParams.ResourceConvention.AnimIconHolderName);
            var iconsPosition = gameEnvironment.IconRenderObject.GameComponent.GetTransformModel().Position;
            var symbolSize = gameEnvironment.ReelConfig.SymbolSize;

            var wilds = new GameComponent[_wildReels.Count][];
            for (var i = 0; i < _wildReels.Count; i++)
            {
                wilds[i] = new GameComponent[_maxWildsPerReel];
                for (var k = 0; k < _maxWildsPerReel; k++)
                {
                    var wild = Shared.Utils.Load(resourceFactory, "slot/wild.object");
                    wild.GetTransformModel().Position = iconsPosition + new Vector2D(symbolSize.X * _wildReels[i], 0);
                    animIconHolder.AddChild(wild);
                    wilds[i][k] = wild;
                }
            }

            return CreateWildActivator(gameEnvironment, wilds, animIconHolder, _nameConvention);
        }

        protected virtual IReelAnimationActivator CreateWildActivator(GameEnvironment gameEnvironment, GameComponent[][] wilds,
            GameComponent animIconHolder, IReelAnimationNameConvention nameConvention = null)
        {
            return new AdvancedWildActivator(wilds, nameConvention, _wildIndexes, gameEnvironment.ReelConfig.SymbolSize, animIconHolder);
        }
    }
}
