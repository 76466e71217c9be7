/*
 * On each reel stop, finds runs of tall icons on that reel in the current response and switches
 * their animated icon to "idle". If any of a run's three cells is in a win line, a drawable copy
 * is added to an overlay node, and a controller is created to track it by list index. Win
 * presentation calls HideIdleAnimationForWinLine to push covered overlays off screen and
 * ResetIcons to restore them. Entering the request state drops the controllers, returns the
 * overlay icons to "default" and empties the overlay. Initialize must run before the handlers
 * fire, since they use _iconsScene.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Components;
using Monosyne.Ext;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot210.IdleIconsAnimation
{
    internal class Slot210IdleIconsHolderComponent : SlotComponent, IIdleIconsAnimator
    {
        private readonly string _iconsHolderName;
        private readonly ISlot210Helper _helper;
        private readonly List<IdleIconViewStateController> _descriptors;

        private IconsNode _iconsScene;

        public Slot210IdleIconsHolderComponent(ISlot210Helper helper, string iconsHolderName)
        {
            _helper = helper;
            _iconsHolderName = iconsHolderName;
            _descriptors = new List<IdleIconViewStateController>();
        }

        public override void Initialize()
        {
            base.Initialize();

            _iconsScene = new IconsNode(MachineEnvironment.Game)
            {
                DrawOrder = Slot210Constants.ReelIconAnimationOrder
            };

            // The overlay node is attached under the scene node named by the constructor argument.
            MachineEnvironment.SlotScene.FindById(_iconsHolderName).AddChild(_iconsScene);
        }

        public override void Subscribe()
        {
            base.Subscribe();

            MachineEnvironment.ReelEngine.ReelStoped += OnReelStoped;
            // Clearing on request entry keeps one spin's overlays from carrying into the next.
            GameStateMachine.MakeRequest.Entering += ClearIdleIcons;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.Entering -= ClearIdleIcons;
            }

            MachineEnvironment.ReelEngine.ReelStoped -= OnReelStoped;

            base.Unsubscribe();
        }

        public void HideIdleAnimationForWinLine(IReadOnlyList<int> winIndexes)
        {
            foreach (IdleIconViewStateController descriptor in _descriptors)
            {
                descriptor.UpdateIcon(winIndexes);
            }
        }

        public void ResetIcons()
        {
            foreach (IdleIconViewStateController descriptor in _descriptors)
            {
                descriptor.ResetIcon();
            }
        }

        private void OnReelStoped(int reelIndex)
        {
            var tallIconsInfo = GetTallIconsOnReel(reelIndex);

            if (tallIconsInfo.Any())
            {
                foreach (IconPlacementDescription port in tallIconsInfo)
                {
                    // A partial run starting at row 0 is assumed to extend above the view. Count 2
                    // gives line -1 and Count 1 gives -2, while Count 3 keeps 0. A partial run
                    // lower down keeps its FirstLine.
                    int line = port.Count < 3 && port.FirstLine == 0 ? (port.Count - 3) : port.FirstLine;

                    // The overlay and idle icon is a fixed 26 ids past the id shown on the reel.
                    int iconId = port.IconId + 26;
                    var iconToPosition = MachineEnvironment.ReelEngine.IconModel.Icon(iconId).GetChildren()[0];

                    iconToPosition.PostStateMachineEvent("idle");

                    // Reels listed in ShortReels pass a row one less to GetIconInfo. Cell indexes
                    // below still use the unshifted line.
                    int columnOffset = Slot210Constants.ShortReels.Contains(reelIndex) ? line - 1 : line;

                    IconsInfo iconInfo = _helper.GetIconInfo(reelIndex, columnOffset, iconId);

                    IReadOnlyList<int> indexes = GetIconIndexes(reelIndex, line);

                    if (IsParticipateInWinLines(indexes))
                    {
                        _iconsScene.DrawableIcons.Add(iconInfo);
                        // The index is the just-appended entry's position. Entries are only added
                        // until ClearIdleIcons, so it stays correct.
                        _descriptors.Add(new IdleIconViewStateController(_iconsScene.DrawableIcons, _iconsScene.DrawableIcons.Count - 1, indexes));
                    }
                }
            }
        }

        private bool IsParticipateInWinLines(IReadOnlyList<int> iconIndexes)
        {
            // The cell indexes of all win lines are flattened and de-duplicated.
            IEnumerable<int> uniqIndexes = CurrentResponse.WinLines.SelectMany(l => l.IconsIndexes).Distinct();

            return iconIndexes.Any(x => uniqIndexes.Contains(x));
        }

        private IReadOnlyList<int> GetIconIndexes(int reelIndex, int line)
        {
            var result = new List<int>();

            for (int i = 0; i < 3; i++)
            {
                // Cells are numbered row-major. With ReelCount 5, reel 2 and line -1, the indexes
                // are -3, 2 and 7. A negative index, for a row above the view, never matches a win
                // cell.
                result.Add(reelIndex + (line + i) * MachineEnvironment.ReelConfig.ReelCount);
            }

            return result;
        }

        /// <summary>
        /// Scans the reel top to bottom. Equal consecutive tall ids extend the current run, a
        /// different tall id starts a new run, and a non-tall id ends it. For example, [A, A, x, B]
        /// gives {0,A,2} and {3,B,1}.
        /// </summary>
        private List<IconPlacementDescription> GetTallIconsOnReel(int index)
        {
            List<int> reel = CurrentResponse.ViewReels[index];
            IconPlacementDescription current = null;
            var result = new List<IconPlacementDescription>();

            for (int i = 0; i < reel.Count; i++)
            {
                if (Slot210Constants.TallIconsIds.Contains(reel[i]))
                {
                    if (current == null)
                    {
                        current = new IconPlacementDescription
                        {
                            FirstLine = i,
                            Count = 1,
                            IconId = reel[i]
                        };

                        result.Add(current);
                    }
                    else if (current.IconId == reel[i])
                    {
                        current.Count++;
                    }
                    else
                    {
                        current = new IconPlacementDescription
                        {
                            FirstLine = i,
                            Count = 1,
                            IconId = reel[i]
                        };


                        result.Add(current);
                    }
                }
                else
                {
                    current = null;
                }
            }

            return result;
        }

        private void ClearIdleIcons()
        {
            // The controllers are dropped first, because their indexes become meaningless once the
            // list is cleared.
            _descriptors.Clear();
            if (_iconsScene.DrawableIcons.Any())
            {
                foreach (IconsInfo icon in _iconsScene.DrawableIcons)
                {
                    // Each overlay icon's first child goes back to "default", undoing the "idle"
                    // posted at reel stop.
                    icon.Icon.GetChildren()[0].PostStateMachineEvent("default");
                }

                _iconsScene.DrawableIcons.Clear();
            }
        }

    }
}
