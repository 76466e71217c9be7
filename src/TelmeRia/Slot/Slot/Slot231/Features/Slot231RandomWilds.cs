/*
 * Places animated random wild overlays (icon 12) on every view-reel cell that holds 12 in the
 * current response. The icon's animation is set to "default" before the overlays are added and to
 * "anticipation" after, and then the landing sound for 12 plays. Cells come from scanning the
 * grid, not from RandomWildViewReelPointers, and the work runs in one instant action when it
 * executes.
 */
using System.Collections.Generic;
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
    public class Slot231RandomWilds : Slot231RandomFeatureBase, ISlot231RandomFeatureProcessor
    {
        private const int RandomWildBoardIconId = 12;
        
        private readonly IconsNode _iconsNode;
        private readonly ISlot231ResponseProvider _responseProvider;

        public Slot231RandomWilds(GameComponent SoundsScene, IIconModel iconModel, IReelsConfig reelsConfig, IconsNode iconsNode, ISlot231ResponseProvider responseProvider) : base(SoundsScene, iconModel, reelsConfig)
        {
            _iconsNode = iconsNode;
            _responseProvider = responseProvider;
        }

        public AbstractIntervalAction ShowFeature()
        {
            return new FuncIntervalAction(() =>
            {
                SetAnimState(RandomWildBoardIconId, "default");

                SetIconsOnPositions();

                SetAnimState(RandomWildBoardIconId, "anticipation");

                // The sound plays once per action, even when no cell holds 12.
                PlayLandingForIcon(RandomWildBoardIconId);
            });
        }

        private void SetIconsOnPositions()
        {
            var response = _responseProvider.Current;
            var iconMatrix = response.ViewReels;
            // The grid is indexed [reel][row]. For example, ViewReels[2][1] == 12 adds an overlay
            // at PositionOnReel(2, 1), and each matching cell adds its own overlay.
            for (var i = 0; i < iconMatrix.Count; i++)
            {
                List<int> column = iconMatrix[i];
                for (var j = 0; j < column.Count; j++)
                {
                    if (column[j] == RandomWildBoardIconId)
                    {
                        _iconsNode.DrawableIcons.Add(CreateIconInfo(RandomWildBoardIconId, i, j, true));
                    }
                }
            }
        }
    }
}
