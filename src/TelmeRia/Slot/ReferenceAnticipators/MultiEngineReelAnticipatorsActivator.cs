/*
 * Drives per-reel anticipation animations where each icon has its own component for every reel.
 * The constructor wraps each component and keeps the icon lists. Start picks the component at
 * index reelNum, queues it on the shared render at a reel-based position and records it in
 * _anticipatorsByReels. Stop removes matching records and render entries, and AnimationDuration
 * reads the start state's length from a recorded component. Engine must be set before Start,
 * because the position needs the symbol width.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Shared;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Fsm;
using ReelsEngine.V2ToV3Migration;
using Vector2D = Monosyne.Vector2D;

namespace TelmeRia.Slot.ReferenceAnticipators
{
    internal class MultiEngineReelAnticipatorsActivator : IReelAnimationActivator
    {
        public ReelEngine Engine { get; set; }
        /// <summary>
        /// Maps an icon id to its components; Start treats a component's list position as its reel
        /// number.
        /// </summary>
        private readonly Dictionary<int, List<GameComponent>> _referencedObjects;
        private readonly List<ReelAnticipatorInfo?> _anticipatorsByReels;
        private readonly AnimationNameConvention _animationConvention;
        private readonly IReferenceAnticipatorsRender _render;
        private readonly Monosyne.Vector2D _offset;

        public MultiEngineReelAnticipatorsActivator(
            Dictionary<int, List<GameComponent>> referencedObjects,
            AnimationNameConvention animationConvention,
            IReferenceAnticipatorsRender render,
            Monosyne.Vector2D offset)
        {
            _animationConvention = animationConvention;
            _render = render;
            _offset = offset;
            _referencedObjects = new Dictionary<int, List<GameComponent>>();
            _anticipatorsByReels = new List<ReelAnticipatorInfo?>();
            foreach (var kvp in referencedObjects)
            {
                foreach (var anticipator in kvp.Value)
                {
                    // Wrap's return value is dropped, so the stored lists hold the components as
                    // passed in.
                    anticipator.Wrap();
                }

                _referencedObjects.Add(kvp.Key, kvp.Value);
            }
        }

        public void Deinitialize()
        {
        }

        public void Start(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            if (!_referencedObjects.TryGetValue(iconIndex, out var anticipators))
                return;

            // An icon with fewer than reelNum + 1 components has nothing for this reel, so no
            // animation starts.
            if (anticipators.Count <= reelNum)
                return;

            var anticipator = anticipators.ElementAt(reelNum);
            // Example: with an offset of (100, 50) and a symbol width of 200, reel 2 is drawn at
            // (500, 50).
            var reelAnticipator = new ReferenceAnticipator()
            {
                Anticipator = anticipator,
                Position = _offset + new Monosyne.Vector2D(reelNum * Engine.InternalConfig.SymbolSize.X, 0),
                Reel = reelNum
            };
            _render.Anticipators.Add(reelAnticipator);

            var startState = _animationConvention.GetStartStateName();
            // The start event is posted only when no record shares this icon; with no records All
            // is true and the event is posted.
            if (_anticipatorsByReels.All(a => a.HasValue && a.Value.IconId != iconIndex))
                anticipator.PostStateMachineEvent(startState);
            _anticipatorsByReels.Add(new ReelAnticipatorInfo(iconIndex, reelNum, anticipator));
        }

        public void Stop(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            // An iconIndex of -1 matches every icon on the reel; the matches are copied so records
            // can be removed while looping.
            var toStop = _anticipatorsByReels.Where(a => a.HasValue && a.Value.ReelIndex == reelNum &&
                                                         (iconIndex == -1 || a.Value.IconId == iconIndex))
                .ToList();
            for (var index = 0; index < toStop.Count; index++)
            {
                var anticipator = toStop[index];
                if (!anticipator.HasValue)
                    continue;
                _anticipatorsByReels.Remove(anticipator);
                var ticket = _render.Anticipators
                    .FirstOrDefault(i => i.Anticipator == anticipator.Value.Anticipator &&
                                         i.Reel == reelNum);
                if (ticket != null)
                    _render.Anticipators.Remove(ticket);
                var stopState = _animationConvention.GetStopStateName();
                // Stop is posted only when no remaining record uses the same component, so a
                // component still recorded for another reel keeps its state.
                if (_anticipatorsByReels.All(a => a.HasValue && a.Value.Anticipator != anticipator.Value.Anticipator))
                    anticipator.Value.Anticipator.PostStateMachineEvent(stopState);
            }
        }

        public float AnimationDuration(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            var animation = _anticipatorsByReels
                .FirstOrDefault(a => a.HasValue && a.Value.ReelIndex == reelNumber &&
                                     (iconIndex == -1 || a.Value.IconId == iconIndex));
            // Comparing the nullable to null tests HasValue; no match, or a component without the
            // start state, gives 0.
            if (animation != null)
            {
                var anticipator = animation.Value.Anticipator;
                var startState = _animationConvention.GetStartStateName();
                if (anticipator.GetStateMachine().FindStateById(startState) != null)
                    return anticipator.FindStateDuration(startState);
            }

            return 0;
        }
    }
}
