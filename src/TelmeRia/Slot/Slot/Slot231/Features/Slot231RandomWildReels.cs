/*
 * Places a stacked wild overlay (icon 21) at the top of each reel whose top symbol is 11 in the
 * current view reels. The icon's animation is set to "default" before the overlays are added and
 * to "show" after. All of this, plus the landing sound, runs in one instant action that reads the
 * current response when it executes.
 */
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot231.DataProvider;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core.ReelsSceneObjects;

namespace TelmeRia.Slot.Slot.Slot231.Features
{
    public class Slot231RandomWildReels : Slot231RandomFeatureBase, ISlot231RandomFeatureProcessor
    {
        private const int WildStackSerpentIcon = 21;
        private readonly IconsNode _iconsNode;
        private readonly ISlot231ResponseProvider _responseProvider;

        public Slot231RandomWildReels(GameComponent soundsScene, IIconModel iconModel, IReelsConfig reelsConfig, IconsNode iconsNode, ISlot231ResponseProvider responseProvider) : base(soundsScene, iconModel, reelsConfig)
        {
            _iconsNode = iconsNode;
            _responseProvider = responseProvider;
        }

        public AbstractIntervalAction ShowFeature()
        {
            return new FuncIntervalAction(() =>
            {
                SetAnimState(WildStackSerpentIcon, "default");

                SetIconsOnPositions();

                SetAnimState(WildStackSerpentIcon, "show");

                // The landing sound plays once per action, even when no reel qualifies.
                PlayLandingForIcon(WildStackSerpentIcon);
            });
        }

        private void SetIconsOnPositions()
        {
            var response = _responseProvider.Current;
            var iconMatrix = response.ViewReels;
            for (var i = 0; i < iconMatrix.Count; i++)
            {
                if (iconMatrix[i][0] == 11)
                {
                    _iconsNode.DrawableIcons.Add(CreateIconInfo(WildStackSerpentIcon, i, 0, true));
                }
            }
        }
    }
}
