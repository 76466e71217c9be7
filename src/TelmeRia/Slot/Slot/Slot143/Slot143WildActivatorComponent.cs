/*
 * Creates one wild activator per reel engine and publishes them as a read-only list on the
 * multi-engine environment. For each engine it looks up that engine's animation holder by index.
 * For each configured wild reel, it loads `_maxWildsPerReel` wild nodes chosen by that reel's
 * column height. Each node's on-screen position is moved into its transform origin before it is
 * added to the holder. Reels outside `_wildReels` stay null in the array, and the activator skips
 * them.
 */
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot143
{
    internal class Slot143WildActivatorComponent : MultiEngineCommonWildActivatorComponent
    {
        public Slot143WildActivatorComponent(
            int slotColumns, IEnumerable<IconDescr> wildIndexes, int maxWildsPerReel = 2, List<int> wildReelsIndexes = null)
            : base(slotColumns, wildIndexes, maxWildsPerReel, wildReelsIndexes, new MultiEngineResourceNameConvention())
        {
        }

        public override void ProcessEnvironment()
        {
            // Environment for game
            var env = (MultiEngineMachineEnvironment)MachineEnvironment;
            // Wild activaters for reels
            var actvators = new List<IReelAnimationActivator>();

            // The loop index doubles as the engine index that fills in the holder name, so
            // activators follow the engine list order.
            for (int i = 0; i < env.MultiReelEngines.ReelEngines.Count; i++)
            {
                // Current slot engine
                var reelEngine = env.MultiReelEngines.ReelEngines[i];
                // Wild activator for current engine
                var actvator = CreateWildActivator(_scene, reelEngine, i);
                // `Engine` is assigned after construction because the activator's constructor does
                // not take it.
                actvator.Engine = reelEngine;
                actvators.Add(actvator);
            }
            env.MultiEngineWildActivators = new ReadOnlyCollection<IReelAnimationActivator>(actvators);
        }

        private IReelAnimationActivator CreateWildActivator(GameComponent scene, TelmeRia.Core.ReelEngine engine, int engineIndex)
        {
            var wilds = new ControlNode[_slotColumns][];
            // Every engine passed here must be a `Slot143ReelEngine` for this cast to succeed.
            var reelsHeights = ((Slot143ReelEngine)engine).ReelsColumnsHeight;
            var animIconHolder = scene.BfSearch<ContainerNode>(string.Format(_resourceConvention.AnimIconHolderName, engineIndex));
            for (int i = 0; i < _wildReels.Count; i++)
            {
                var reelIndex = _wildReels[i];
                // Heights and wilds are both indexed by the reel number.
                var reelHeight = reelsHeights[reelIndex];
                var iconList = new List<ControlNode>();
                for (int j = 0; j < _maxWildsPerReel; j++)
                {
                    // The resource path depends on the reel height, so reels of different heights
                    // load different wild objects. The loaded node must be a `ControlNode`.
                    var icon = _resourceFactory.Load<AbstractNode>(string.Format("slot/wild_{0}.object", reelHeight)) as ControlNode;
                    // The absolute position is the render object's position plus one symbol width
                    // per reel. For example, (100, 50) with width 120 on reel 2 gives (340, 50).
                    icon.TransformModel.Position = engine.IconRenderObject.GameComponent
                        .GetTransformModel().Position + new Monosyne.Vector2D(engine.ReelConfig.SymbolSize.X * reelIndex, 0);
                    // The position is moved into a negated origin and then reset to zero. In the
                    // example above, the origin becomes (-340, -50) and the position becomes (0,
                    // 0).
                    icon.TransformModel.Origin = new Monosyne.Vector2D(-icon.TransformModel.Position.X, -icon.TransformModel.Position.Y);
                    icon.TransformModel.Position = Monosyne.Vector2D.Zero;

                    iconList.Add(icon);
                    animIconHolder.AddChild(icon);
                }
                // Heights and wilds share the reel index, so unconfigured reels keep a null entry.
                wilds[reelIndex] = iconList.ToArray();
            }

            return CreateWildActivator(wilds, animIconHolder, engine, new WildNameConvention());
        }

        private IReelAnimationActivator CreateWildActivator(ControlNode[][] wilds, ContainerNode animIconHolder, TelmeRia.Core.ReelEngine engine, IReelAnimationNameConvention nameConvention = null)
        {
            return new Slot143WildActivator(wilds, engine.ReelConfig.SymbolSize, animIconHolder, _wildIndexes, nameConvention, MachineEnvironment.SlotState);
        }
    }
}
