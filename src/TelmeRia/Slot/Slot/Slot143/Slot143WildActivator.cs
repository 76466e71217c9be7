/*
 * Drives the wild overlay animations for one reel engine. It keeps a per-reel array of prebuilt
 * wild nodes: a null entry means that reel has no wilds. `Start` attaches a node on demand, moves
 * it to the icon's row and posts state-machine events to a child icon. `Stop` posts either
 * `default` or `cycle`, and `AnimationDuration` reads the length of a state's enter action. The
 * child icon id comes from the reel number and from whether regular free spins are active. The id
 * is not taken from the reel icon index.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Slot.Common.Infra;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using ReelsEngine;
using Vector2D = Monosyne.Vector2D;

namespace TelmeRia.Slot.Slot.Slot143
{
    internal class Slot143WildActivator : IReelAnimationActivator
    {
        private const string CycleState = "cycle";
        /// <summary>
        /// This value marks a request for the looping `cycle` state. For that request, `Start`
        /// keeps the node's current vertical position.
        /// </summary>
        private const int CycleAnimation = int.MaxValue;

        private readonly IReelAnimationNameConvention _nameConvention;
        private readonly SlotStateProvider _slotState;
        private readonly IEnumerable<IconDescr> _wildIndexes;
        private readonly Vector2D _symbolSize;
        private readonly ControlNode[][] _wilds;
        private readonly ContainerNode _animIconHolder;

        /// <summary>
        /// Set by the owning component right after construction.
        /// </summary>
        public TelmeRia.Core.ReelEngine Engine { get; set; }

        public Slot143WildActivator(ControlNode[][] wilds, Vector2D symbolSize, ContainerNode animIconHolder
            , IEnumerable<IconDescr> wildIndexes, IReelAnimationNameConvention nameConvention, SlotStateProvider slotState)
        {
            _wilds = wilds;
            _symbolSize = symbolSize;
            _animIconHolder = animIconHolder;
            _wildIndexes = wildIndexes;
            _nameConvention = nameConvention;
            _slotState = slotState;
        }

        public void Deinitialize()
        {
            // Skips reels with no wild array and null nodes. Each remaining node is detached from
            // its container by reparenting.
            for (int i = 0; i < _wilds.Length; i++)
            {
                if (_wilds[i] != null)
                {
                    for (int j = 0; j < _wilds[i].Length; j++)
                    {
                        var wild = _wilds[i][j];
                        (wild?.Parent as ContainerNode)?.RemoveChild(wild, Monosyne.Components.ComponentRemoveMode.ByReparent);
                    }
                }
            }
        }

        protected void StartWildAnim(ControlNode wildObject, string animName, int iconIndex)
        {
            // Posts both the plain event and the suffixed event, so state machines named in either
            // style react.
            wildObject.PostStateMachineEvent(animName);
            wildObject.PostStateMachineEvent(animName + "_" + iconIndex);
        }

        /// <summary>
        /// Stop icon animation
        /// </summary>
        public void Stop(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            // `Stop` only acts for wild ids listed in `_wildIndexes`, for reels within the array,
            // and for positive icon indices. Because the index must be positive, `GetWildIndex`
            // returns 0 here.
            if (_wildIndexes.Any(p => p.IconIndex == iconIndex) && reelNum < _wilds.Length && iconIndex > 0)
            {
                if (_wilds[reelNum] == null)
                {
                    return;
                }
                int wildIndex = GetWildIndex(_wilds[reelNum], iconIndex);
                var wild = _wilds[reelNum][wildIndex];
                if (wild != null)
                {
                    var icon = wild.FindById<ControlNode>(_nameConvention.GetIconName(GetIconId(reelNum)));
                    if (icon == null)
                    {
                        return;
                    }
                    // An `animationNum` of -1 returns the icon to `default`. Any other value
                    // leaves it in the looping `cycle` state.
                    icon.PostStateMachineEvent(animationNum == -1 ? "default" : CycleState);
                }
            }
        }

        public float AnimationDuration(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            // Unlike `Start` and `Stop`, this method does not require a positive icon index.
            if (_wildIndexes.Any(p => p.IconIndex == iconIndex))
            {
                var iconId = GetIconId(reelNumber);
                var animationName = animationNumber == CycleAnimation ? CycleState : _nameConvention.GetStartStateName(animationNumber);
                if (reelNumber >= _wilds.Length)
                {
                    return 0;
                }
                // When the reel has no wilds of its own, the first non-null reel's nodes are used
                // to look up state timings. At least one reel must then have wilds.
                var wilds = _wilds[reelNumber] ?? _wilds.First(w => w != null);
                if (wilds != null)
                {
                    // Falls back to the wild node itself when it has no child with the expected
                    // icon name.
                    var icon = wilds[0].FindById<ControlNode>(_nameConvention.GetIconName(iconId)) ?? wilds[0];
                    var state =
                         //old-style spineStateMachine
                         icon?.StateMachine.FindStateById<BaseState>(animationName) ??
                            //new-style spineStateMachine
                            icon?.StateMachine.FindStateById<BaseState>(animationName + "_" + iconId);
                    if (state != null)
                    {
                        // Returns 0 whenever no matching state is found under either name.
                        return state.EnterAction.DurationInMilliseconds;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Start icon animation
        /// </summary>
        public void Start(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            if (_wildIndexes.Any(p => p.IconIndex == iconIndex) && reelNum < _wilds.Length && iconIndex > 0)
            {
                var animationName = animationNum == CycleAnimation ? CycleState : _nameConvention.GetStartStateName(animationNum);
                var iconId = GetIconId(reelNum);
                if (_wilds[reelNum] == null)
                {
                    return;
                }
                int wildIndex = GetWildIndex(_wilds[reelNum], iconIndex);
                var wild = _wilds[reelNum][wildIndex];
                if (wild != null)
                {
                    // Nodes that are not yet initialized are attached to the holder on demand
                    // before they are animated.
                    if (!wild.IsInitialized)
                    {
                        _animIconHolder.AddChild(wild);
                    }

                    if (animationNum != CycleAnimation)
                    {
                        // For example, with a symbol height of 120, `iconPosition` 2 places the
                        // node at Y = 240, while X stays unchanged.
                        var newPosition = _symbolSize.Y * iconPosition;
                        wild.TransformModel.Position = new Vector2D(wild.TransformModel.Position.X, newPosition);
                    }

                    var icon = wild.FindById<ControlNode>(_nameConvention.GetIconName(iconId));
                    if (icon != null)
                    {
                        // The suffix passed here is the reel-derived icon id, matching the lookup
                        // in `AnimationDuration`.
                        StartWildAnim(icon, animationName, iconId);
                    }
                }
            }
        }

        /// <summary>
        /// Outside regular free spins, reels 0 to 5 map to ids 15 to 20. During regular free spins
        /// the order is reversed: reel 0 maps to 20 and reel 5 maps to 15.
        /// </summary>
        private int GetIconId(int reelNum)
        {
            if (!_slotState.IsRegularFreespins)
            {
                return 15 + reelNum;
            }

            return 20 - reelNum;
        }

        private int GetWildIndex(ControlNode[] wilds, int iconIndex)
        {
            // A positive icon index selects slot 0 and anything else selects slot 1. The result
            // drops back to 0 when the reel holds only one node.
            int iconType = iconIndex > 0 ? 0 : 1;
            if (iconType >= wilds.Length)
            {
                return 0;
            }
            return iconType;
        }
    }
}
