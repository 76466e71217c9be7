/*
 * Draws frame icons over the pot and jackpot icons that landed on one reel of the regular engine
 * in the current spin response. AddFramesForReel adds frames reel by reel, and RemoveFrames
 * removes them all at once. Both draw into one IconsNode, which is created on first use beside the
 * first regular reel-engine holder. Frame positions come from the first regular reel engine.
 */
using TelmeRia.Shared.Slot.SlotCommon.Slot262.Config;
using System.Linq;
using Monosyne.Scene.V3;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;
using System;
using TelmeRia.Core.ReelsSceneObjects;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.Engine;

namespace TelmeRia.Slot.Slot.Slot262.StickyIcons.Frame
{
    internal class Slot262FrameController : ISlot262FrameController
    {
        private readonly ISlot262RegularConfig _regularConfig;
        private readonly ISlot262PotsConfig _postConfig;
        private readonly ISlot262EngineProvider _engineProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IMultiEngineReelMapping _reelMapping;

        /// <summary>
        /// The node is created lazily, on first use, so the holder is already in the scene when it
        /// is attached. Calling RemoveFrames first also creates it.
        /// </summary>
        private Lazy<IconsNode> _frameIconsNode;

        public Slot262FrameController(
            ISlot262RegularConfig regularConfig,
            ISlot262PotsConfig postConfig,
            ISlot262EngineProvider engineProvider,
            IResponseProvider<SpinResponse> responseProvider,
            IMultiEngineReelMapping reelMapping)
        {
            _regularConfig = regularConfig;
            _postConfig = postConfig;
            _engineProvider = engineProvider;
            _responseProvider = responseProvider;
            _reelMapping = reelMapping;
            _frameIconsNode = new Lazy<IconsNode>(GetIconsNode);
        }

        /// <summary>
        /// Needs at least one regular holder, since First() throws on an empty list. The node
        /// becomes a sibling of the holder at the same local position, so frame positions computed
        /// by the reel engine match the holder's placement.
        /// </summary>
        private IconsNode GetIconsNode()
        {
            var slotHolder = _engineProvider.RegularReelEngineHolders.First();

            var node = new IconsNode(slotHolder.Game);
            slotHolder.Parent.AddChild(node);
            node.DrawOrder = slotHolder.DrawOrder - 1; // 1 меньше, чтобы подсвечивать эможные призовики при избыточных выпадениях
            node.TransformModel.Position = slotHolder.TransformModel.Position;
            return node;
        }

        /// <summary>
        /// Takes every pot and jackpot icon in the current response and keeps only those on the
        /// given reel. For example, with pot icons on reels 1 and 3, AddFramesForReel(3) adds one
        /// frame. Calling it twice for the same reel adds those frames twice.
        /// </summary>
        public void AddFramesForReel(int reel)
        {
            var iconsToStick = GetIconsToStick();
            iconsToStick.RemoveAll(x => x.Reel != reel);
            var engine = _engineProvider.RegularReelEngines.First();
            // Every frame shares this one icon scene, so the state events posted below reach all
            // frames drawn with it, not only the new ones.
            var iconScene = engine.IconModel.Icon(_regularConfig.FrameIconId);
            iconsToStick.ForEach(x => _frameIconsNode.Value.DrawableIcons.Add(GetFrameIconInfo(engine, x, iconScene, _regularConfig.FrameIconId)));

            foreach (var child in iconScene.GetChildren())
            {
                child.PostStateMachineEvent("default");
                child.PostStateMachineEvent("show");
            }
        }

        private IconsInfo GetFrameIconInfo(ReelEngine engine, IconIndex icon, GameComponent iconScene, int frameId)
        {
            return new IconsInfo
            {
                Icon = iconScene,
                Id = frameId,
                Position = engine.GetIconPositionOnReels(new Point(icon.Reel, icon.Line))
            };
        }

        public void RemoveFrames()
        {
            _frameIconsNode.Value.DrawableIcons.Clear();
        }

        /// <summary>
        /// Reads the current spin response, so it must be called after that response is set. The
        /// view is first cut down to the regular engine's sub-reels, then matched against
        /// AllPotAndJackpotsIcons.
        /// </summary>
        private List<IconIndex> GetIconsToStick()
        {
            var viewReels = _reelMapping.ReelMappings[_regularConfig.RegularEngineIndex].ExtractSubViewReels(_responseProvider.Current.ViewReels);
            return viewReels.Find(_postConfig.AllPotAndJackpotsIcons).ToList();
        }
    }
}
