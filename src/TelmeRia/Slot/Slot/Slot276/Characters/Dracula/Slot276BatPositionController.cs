/*
 * Pairs random start points for bat items with their landing points on the reels. Target reel
 * positions come from Slot276DraculaDataProvider. The reel engine turns them into slot-space
 * points, which are then offset by the anim icons holder. Start points come from
 * Slot276BatSourcePositionGenerator, inside a box bounded by two scene nodes. The scene nodes are
 * looked up lazily on first use, so the slot scene must already be loaded when
 * GenerateSourceTargetPositions runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;
using TelmeRia.Core;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Dracula
{
    public class Slot276BatPositionController
    {
        private readonly Slot276DraculaDataProvider _draculaDataProvider;
        private readonly ISlot276RegularConfig _regularConfig;
        private readonly IReelEngine _reelEngine;
        private readonly Slot276BatSourcePositionGenerator _batSourcePositionGenerator;
        private readonly Lazy<AbstractNode> _batItemHolderMin;
        private readonly Lazy<AbstractNode> _batItemHolderMax;
        private readonly Lazy<AbstractNode> _animIconsHolder;

        public Slot276BatPositionController(
            Slot276DraculaDataProvider draculaDataProvider,
            Slot276BatSourcePositionGenerator batSourcePositionGenerator,
            ISlot276RegularConfig regularConfig,
            IReelEngine reelEngine,
            ISlotSceneProvider sceneProvider
        )
        {
            _draculaDataProvider = draculaDataProvider;
            _regularConfig = regularConfig;
            _reelEngine = reelEngine;
            _batSourcePositionGenerator = batSourcePositionGenerator;
            // Lookups by id are deferred with Lazy, so the constructor does not touch the scene
            // and each node is searched for on first access.
            _animIconsHolder = new Lazy<AbstractNode>(
                () => sceneProvider.SlotScene.FindById<AbstractNode>("anim_icons_holder_0")
            );
            _batItemHolderMin = new Lazy<AbstractNode>(
                () => sceneProvider.SlotScene.FindById<AbstractNode>("character_0_item_min")
            );
            _batItemHolderMax = new Lazy<AbstractNode>(
                () => sceneProvider.SlotScene.FindById<AbstractNode>("character_0_item_max")
            );
        }

        public Dictionary<Vector2D, Vector2D> GenerateSourceTargetPositions()
        {
            List<Vector2D> targetIconPositionsOnSlot = GetTargetBatPositionsOnSlot(_draculaDataProvider.GetTargetIconPositions());

            // With no target icons, a single bat still flies, from one random start point to
            // Vector2D.Zero.
            if (targetIconPositionsOnSlot.IsNullOrEmpty())
            {
                return new Dictionary<Vector2D, Vector2D>
                {
                    { _batSourcePositionGenerator.Generate(1, GetMinMaxBound()).First(), GetDefaultTargetBatPosition() },
                };
            }

            var targetBySource = new Dictionary<Vector2D, Vector2D>();

            IList<Vector2D> batSourcePositions =
                _batSourcePositionGenerator.Generate(targetIconPositionsOnSlot.Count, GetMinMaxBound());

            // The generator returns exactly as many distinct points as requested, so index i pairs
            // the i-th start point with the i-th target. Because the sources are distinct, no
            // dictionary key is overwritten.
            for (int i = 0; i < batSourcePositions.Count; i++)
            {
                targetBySource[batSourcePositions[i]] = targetIconPositionsOnSlot[i];
            }

            return targetBySource;
        }

        private List<Vector2D> GetTargetBatPositionsOnSlot(IEnumerable<int> targetPositionsOnReel)
        {
            // Each reel position is converted with GetIndex using the configured reel count,
            // placed by the reel engine, then shifted by the holder's position.
            return targetPositionsOnReel.Select(position =>
                _reelEngine.GetIconPositionOnReels(position.GetIndex(_regularConfig.ReelCount)) +
                _animIconsHolder.Value.TransformModel.Position).ToList();
        }

        /// <summary>
        /// Holder positions are cast to int (for example, X 10.7 becomes 10), because the generator
        /// takes integer Points.
        /// </summary>
        private (Point, Point) GetMinMaxBound() => (
            new Point((int)_batItemHolderMin.Value.TransformModel.PositionX, (int)_batItemHolderMin.Value.TransformModel.PositionY),
            new Point((int)_batItemHolderMax.Value.TransformModel.PositionX, (int)_batItemHolderMax.Value.TransformModel.PositionY)
        );

        private static Vector2D GetDefaultTargetBatPosition() => Vector2D.Zero;
    }
}
