/*
 * Builds an icons container whose children are named after the icon and animation patterns, plus
 * names that match neither. It checks which children the model counts and returns, and for which
 * it collects animation actions.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine;
using TelmeRia.Slot.SlotCommon;
using Xunit;

namespace BrivaRix.Tests.Slot
{
    public class RightIconModelTests
    {
        private class RecordingIconModel : RightIconModel
        {
            /// <summary>
            /// The list is static, so it is cleared before the model is built because it outlives
            /// any earlier instance.
            /// </summary>
            public static readonly List<int> Collected = new List<int>();

            public RecordingIconModel(GameComponent icons, GameComponent sounds, IIconNameConvention convention)
                : base(icons, sounds, convention, "win")
            {
            }

            protected override void CollectActions(GameComponent icon, string animName, int index)
            {
                Collected.Add(index);
            }
        }

        [Fact]
        public void IconsAreTheChildrenNamedByPatternAndNumber()
        {
            var game = new Game();
            var icons = new ContainerNode(game);
            var original = new ContainerNode(game) { Id = "icon_0" };
            icons.AddChild(original);
            foreach (var id in new[] { "anim_0", "icon_2", "bg", "icon_x" })
            {
                icons.AddChild(new ContainerNode(game) { Id = id });
            }

            RecordingIconModel.Collected.Clear();
            var model = new RecordingIconModel(icons, new ContainerNode(game), new DefaultIconNameConvention("icon_", "anim_"));

            // icon_0 and icon_2 count; bg and icon_x match no pattern with a number, and anim_0 is
            // an animation.
            Assert.Equal(2, model.IconCount(0));
            Assert.Same(model.Icon(0, false), original.GetParent());
            Assert.NotNull(model.Icon(0, true));
            // No anim_2 exists, and no icon_1 either, so both of these lookups give null.
            Assert.Null(model.Icon(2, true));
            Assert.Null(model.Icon(1, false));
            // Actions are collected once, for index 0, the only icon with an animation.
            Assert.Equal(new[] { 0 }, RecordingIconModel.Collected);
            Assert.Null(model.GetIconSound(0));
        }
    }
}
