/*
 * Drives anticipation animations that use one shared component per icon across all reels. Start
 * places that component on the render at the reel's x-position and records the reel. Stop removes
 * records and render entries for a reel, and AnimationDuration reads the start state's length.
 * State events go to the first child of each wrapped component, and the three methods share the
 * records in _anticipatorsByReels. Engine must be set before Start.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Shared;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Vector2D = Monosyne.Vector2D;

namespace TelmeRia.Slot.ReferenceAnticipators
{
    public class ReferenceAnticipatorsActivator : IReelAnimationActivator
    {
        public ReelEngine Engine { get; set; }
        /// <summary>
        /// Maps an icon id to its wrapped component; the methods reach the animated object through
        /// its first child.
        /// </summary>
        protected readonly Dictionary<int, GameComponent> _referencedObjects;
        protected readonly List<ReelAnticipatorInfo?> _anticipatorsByReels;
        protected readonly AnimationNameConvention _animationConvention;
        protected readonly IReferenceAnticipatorsRender _render;
        protected readonly Monosyne.Vector2D _offset;

        public ReferenceAnticipatorsActivator(
            Dictionary<int, GameComponent> referencedObjects,
            AnimationNameConvention animationConvention,
            IReferenceAnticipatorsRender render,
            Monosyne.Vector2D offset)
        {
            _animationConvention = animationConvention;
            _render = render;
            _offset = offset;
            _referencedObjects = new Dictionary<int, GameComponent>();
            _anticipatorsByReels = new List<ReelAnticipatorInfo?>();
            foreach (var kvp in referencedObjects)
            {
                // The value returned by Wrap is what gets stored, cast back to GameComponent.
                var gameComponent = kvp.Value.Wrap();
                _referencedObjects.Add(kvp.Key, (GameComponent)gameComponent);
            }
        }

        public void Deinitialize()
        {
        }

        public virtual void Start(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            // Icons without a component are ignored, so they produce no animation.
            if (!_referencedObjects.ContainsKey(iconIndex))
                return;

            var anticipator = _referencedObjects[iconIndex];

            // Example: offset (100, 50) and symbol width 200 put reel 3 at (700, 50).
            var reelAnticipator = new ReferenceAnticipator()
            {
                Anticipator = anticipator,
                Position = _offset + new Monosyne.Vector2D(reelNum * Engine.InternalConfig.SymbolSize.X, 0),
                Reel = reelNum
            };
            _render.Anticipators.Add(reelAnticipator);

            var startState = _animationConvention.GetStartStateName();
            // Only the first Start for an icon posts the start event; later reels with the same
            // icon add a render entry and a record but reuse the running animation.
            if (_anticipatorsByReels.All(a => a.HasValue && a.Value.IconId != iconIndex))
                anticipator.GetChildren()[0].PostStateMachineEvent(startState);
            _anticipatorsByReels.Add(new ReelAnticipatorInfo (iconIndex, reelNum, anticipator));
        }

        public virtual void Stop(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            // iconIndex -1 stops every icon on this reel; ToList copies the matches so
            // _anticipatorsByReels can change inside the loop.
            var toStop = _anticipatorsByReels.Where(a =>
                    a.HasValue && a.Value.ReelIndex == reelNum &&
                    (iconIndex == -1 || a.Value.IconId == iconIndex))
                .ToList();
            for (var index = 0; index < toStop.Count; index++)
            {
                var anticipator = toStop[index];
                if (!anticipator.HasValue)
                    continue;
                // Remove deletes the first record with equal fields, so duplicate records for the
                // same reel and icon are removed one per match.
                _anticipatorsByReels.Remove(anticipator);
                var ticket = _render.Anticipators
                    .FirstOrDefault(i => i.Anticipator == anticipator.Value.Anticipator && i.Reel == reelNum);
                if (ticket != null)
                    _render.Anticipators.Remove(ticket);
                var stopState = _animationConvention.GetStopStateName();
                // The stop event is posted only once no record for this icon remains on any reel;
                // for example, icon 5 on reels 1 and 3 stays until both reels stop.
                if (_anticipatorsByReels.All(a => a.HasValue && a.Value.IconId != anticipator.Value.IconId))
                    anticipator.Value.Anticipator.GetChildren()[0].PostStateMachineEvent(stopState);
            }
        }

        public float AnimationDuration(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            var animation = _anticipatorsByReels
                .FirstOrDefault(a => a.HasValue && a.Value.ReelIndex == reelNumber &&
                                     (iconIndex == -1 || a.Value.IconId == iconIndex));
            if (animation != null)
            {
                var anticipator = animation.Value.Anticipator.GetChildren()[0];
                var startState = _animationConvention.GetStartStateName();
                if (anticipator.GetStateMachine().FindStateById(startState) != null)
                    return anticipator.FindStateDuration(startState);
            }

            return 0;
        }
    }

    /// <summary>
    /// Record of one Start call: which icon, on which reel, using which component.
    /// </summary>
    public struct ReelAnticipatorInfo
    {
        public readonly int IconId;
        public readonly int ReelIndex;
        public readonly GameComponent Anticipator;
        public ReelAnticipatorInfo(int iconId, int reelIndex, GameComponent anticipator)
        {
           IconId = iconId;
           ReelIndex = reelIndex;
           Anticipator = anticipator;
        }
    }
}
