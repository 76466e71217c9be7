/*
 * Builds the icon model for this slot on top of the default one. It wraps the gold icon in a
 * reference node stored as static icon 99. It gives each icon that can turn wild up to two wrapped
 * animated copies, one per reel parity. It rebuilds the animation actions of the surprise icons.
 * All of this runs once in the constructor, after the base model has filled `animIcons` and
 * `staticIcons`. `Icon` then sends animated requests for transformable icons to the wrapped copies
 * and passes every other request to the base model.
 */
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot80
{
    class Slot80IconModel : DefaultIconModel
    {
        /// <summary>
        /// Kept so that `CollectActionsForHiIcons` can name the rebuilt action after the first
        /// animation name.
        /// </summary>
        private readonly string[] _animationNames;

        /// <summary>
        /// Number of animated copies per transformable icon; `Icon` picks a copy with `reelIndex %
        /// COPY_COUNT`.
        /// </summary>
        private const int COPY_COUNT = 2;

        /// <summary>
        /// Maps a transformable icon index to its copies, keyed by copy number 0 or 1.
        /// </summary>
        private Dictionary<int, Dictionary<int, ControlNode>> _lowToWildIcons;

        public Slot80IconModel(AbstractNode icons, GameComponent soundsScene, IIconNameConvention nameConvention,
            List<IconDescr> longIcons, params string[] animationNames) : base(icons, soundsScene, nameConvention, longIcons,
            animationNames)
        {
            _animationNames = animationNames;
            // Registers the gold icon under static index 99, the same index that
            // `Slot80SillyMonkeySpinsAnimation` substitutes onto transformed cells.
            CreateGoldIcon(99, icons, "icon_gold");
            CreateLowWildsIocns(icons, animationNames);
            CollectActionsForHiIcons();
        }

        private void CollectActionsForHiIcons()
        {
            foreach (var iconIndex in Slot80Constants.SURPRISE_ICONS_INDEXES)
            {
                var index = iconIndex - 8;
                // `animIcons` is offset by 8 from the icon index, so for example icon 10 reads
                // `animIcons[2]`.
                CollectActions(animIcons[index] as ControlNode, "anim", _animationNames[0]);
                CollectFeatureActions(animIcons[index] as ControlNode);
            }
        }

        /// <summary>
        /// Collects the icon's "feature" children into one parallel action and replaces any
        /// existing "feature" entry with it. The other actions are left in place.
        /// </summary>
        private void CollectFeatureActions(ControlNode icon)
        {
            var action = icon.CollectParallelAction("feature");
            icon.Actions.Remove("feature");
            icon.Actions.Add("feature", action);
        }

        /// <summary>
        /// Builds one parallel action from the children named `animName` before clearing the action
        /// table, because clearing first would lose them. It then stores that action under
        /// `newAnimName`, with a looping "repeated" version beside it.
        /// </summary>
        protected void CollectActions(ControlNode icon, string animName, string newAnimName)
        {
            var action = icon.CollectParallelAction(animName);
            icon.Actions.Clear();
            icon.Actions.Add(newAnimName, action);
            icon.Actions["repeated"] = new Monosyne.Actions.Interval.RepeatInterval(action);
        }

        private void CreateLowWildsIocns(AbstractNode icons, string[] animationNames)
        {
            var iconIndexes = Slot80Constants.TRANSFORM_TO_WILD_ICONS_INDEXES;
            _lowToWildIcons = new Dictionary<int, Dictionary<int, ControlNode>>(iconIndexes.Count);
            foreach (var iconIndex in iconIndexes)
            {
                _lowToWildIcons[iconIndex] = new Dictionary<int, ControlNode>();
                for (int cindex = 0; cindex < COPY_COUNT; cindex++)
                {
                    // Scene node ids use the icon index plus one, so icon 3 copy 1 is looked up as
                    // "anim_4_1".
                    var wildAnim = icons.FindById<AbstractNode>($"anim_{iconIndex + 1}_{cindex}");
                    // An absent copy is skipped and left out of the map.
                    if (wildAnim == null)
                    {
                        continue;
                    }

                    // Wraps the found animation in a new `ControlNode` that takes its place under
                    // the same `RenderStatesNode` parent. It copies the draw order so the wrapper
                    // draws where the original did.
                    var wildStaticIcon = new ControlNode(wildAnim.Game, 0);
                    var adapterStates = wildAnim.Parent as RenderStatesNode;
                    adapterStates.RemoveChild(wildAnim, ComponentRemoveMode.ByReparent);
                    wildStaticIcon.AddChild(wildAnim);
                    adapterStates.AddChild(wildStaticIcon);
                    wildStaticIcon.DrawOrder = wildAnim.DrawOrder;
                    foreach (var animationName in animationNames)
                    {
                        CollectActions(wildStaticIcon, animationName, -1);
                    }

                    _lowToWildIcons[iconIndex].Add(cindex, wildStaticIcon);
                }
            }
        }

        private void CreateGoldIcon(int index, AbstractNode icons, string iconName)
        {
            var goldIcon = icons.FindById<ControlNode>(iconName);
            if (goldIcon != null)
            {
                var wrapperStates = new ReferenceModelNode(goldIcon.Game, 0);
                var adapterStates = goldIcon.Parent as RenderStatesNode;
                adapterStates.RemoveChild(goldIcon, ComponentRemoveMode.ByReparent);
                wrapperStates.AddChild(goldIcon);
                adapterStates.AddChild(wrapperStates);
                wrapperStates.DrawOrder = goldIcon.DrawOrder;
                staticIcons.Add(index, wrapperStates);
            }
        }

        /// <summary>
        /// For example, an animated transformable icon on reel 3 returns copy 1, and on reel 4 it
        /// returns copy 0. Static requests always use the base model.
        /// </summary>
        public override GameComponent Icon(int iconIndex, bool animated, int reelIndex = 0)
        {
            if (animated && Slot80Constants.TRANSFORM_TO_WILD_ICONS_INDEXES.Contains(iconIndex))
            {
                return _lowToWildIcons[iconIndex][reelIndex % COPY_COUNT];
            }

            return base.Icon(iconIndex, animated, reelIndex);
        }
    }
}
