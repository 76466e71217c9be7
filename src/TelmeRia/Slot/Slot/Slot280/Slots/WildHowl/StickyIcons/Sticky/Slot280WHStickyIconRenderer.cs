/*
 * Keeps chosen icons stuck on one reel engine during re-spins by drawing them on an extra icons
 * layer. Icons arrive two ways: PreStickIcons takes a full grid of view reels, and OnReelStopped,
 * while IsActive, reads the response's sub-view reel for the stopped reel. Both go through
 * StickIcon. It skips ids not in StickyIconsIds and positions already stuck, then draws a
 * background icon with the icon one draw order above it. UnStickIcons resets the background's
 * state machine and clears everything; PlayWinAnimationAsync plays the win sound and the
 * background's "win" animation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using static TelmeRia.Shared.Utils;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot280.ReSpins.StickyIcons.Sticky;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot280.Slots.WildHowl.StickyIcons.Sticky
{
    internal class Slot280WHStickyIconRenderer : ISlot280StickyIconRenderer, IDisposable
    {
        private readonly IFramePulse _framePulse;
        private readonly IMultiEngineResponseHolder _responseHolder;
        private readonly Slot280WHStickyIconRendererDto _stickyDto;

        private readonly IIconModel _iconModel;

        private readonly IReelEngine _reelEngine;
        /// <summary>
        /// Records stuck positions so a reel stopping again does not draw the same icon twice;
        /// lookup uses List.Contains and so IconIndex equality.
        /// </summary>
        private readonly List<IconIndex> _stickedIcons = new List<IconIndex>();
        private readonly SoundPlayerNode _landingSound;
        private readonly SoundPlayerNode _winSound;
        private readonly IReelsIconsObject _stickyIconNode;

        /// <summary>
        /// Gates only OnReelStopped; PreStickIcons sticks icons whatever its value.
        /// </summary>
        public bool IsActive { get; set; }

        public Slot280WHStickyIconRenderer(
            IFramePulse framePulse,
            IMultiReelEngine multiReelEngine,
            IMultiIconModel multiIconModel,
            ISlotSceneProvider sceneProvider,
            IMultiEngineSlotParams slotParams,
            IMultiEngineResponseHolder responseHolder,
            Slot280WHStickyIconRendererDto stickyDto
            )
        {
            _framePulse = framePulse;
            _responseHolder = responseHolder;
            _stickyDto = stickyDto;

            _reelEngine = multiReelEngine.ReelEngines[_stickyDto.EngineIndex];
            _iconModel = multiIconModel.IconModels[_stickyDto.EngineIndex];

            // Both sounds are looked up once by node id in the sound scene.
            _landingSound = sceneProvider.SoundScene.FindById<AbstractNode>(_stickyDto.LandingSoundName).GetSound();
            _winSound = sceneProvider.SoundScene.FindById<AbstractNode>(_stickyDto.WinSoundName).GetSound();

            var iconsHolder = slotParams.Params[_stickyDto.EngineIndex].ResourceConvention.IconsHolderName;
            //Создание информации для физического рендера

            var iconsHolderNode = sceneProvider.SlotScene.FindById<AbstractNode>(string.Format(iconsHolder, _stickyDto.EngineIndex));

            var iconsNode = new IconsNode(sceneProvider.SlotScene.Game);

            iconsNode.Initialize();

            iconsHolderNode.AddChild(iconsNode);

            _stickyIconNode = iconsNode;

            _reelEngine.ReelStoped += OnReelStopped;
        }

        /// <summary>
        /// The grid is indexed [reel][line]; the outer index becomes the reel index passed to
        /// StickIcon.
        /// </summary>
        public void PreStickIcons(List<List<int>> viewReels)
        {
            for (var i = 0; i < viewReels.Count; i++)
            {
                for (var j = 0; j < viewReels[i].Count; j++)
                {
                    var iconId = viewReels[i][j];
                    StickIcon(i, j, iconId);
                }
            }
        }

        private void OnReelStopped(int reelIndex)
        {
            if (!IsActive)
            {
                return;
            }

            // Counting before and after plays the landing sound once per stopped reel if anything
            // new stuck; two new icons on one reel still give a single sound.
            var count = _stickedIcons.Count;

            var reel = _responseHolder.SubViewReels[_stickyDto.EngineIndex][reelIndex];

            for (int i = 0; i < reel.Count; i++)
            {
                var iconId = reel[i];
                StickIcon(reelIndex, i, iconId);
            }
            
            if (_stickedIcons.Count > count)
            {
                _landingSound.PlaySound();
            }
        }
        
        private void StickIcon(int reelIndex, int lineIndex, int iconId)
        {
            if (!_stickyDto.StickyIconsIds.Contains(iconId))
            {
                return;
            }

            var iconIndex = new IconIndex(reelIndex, lineIndex, iconId, true);

            if (_stickedIcons.Contains(iconIndex))
            {
                return;
            }

            // The background entry is added first and the sticky icon's DrawOrder is set one above
            // it, so the icon draws over its background at the same position.
            var bgIcon = GetBgIcon();
            var fgIcon = GetStickyIcon(iconId);
            fgIcon.DrawOrder = bgIcon.DrawOrder + 1;
            var position = _reelEngine.GetIconPositionOnReels(reelIndex, lineIndex);

            _stickyIconNode.DrawableIcons.Add(new IconsInfo
            { Icon = bgIcon, Id = _stickyDto.BgIconId, Position = position });
            _stickyIconNode.DrawableIcons.Add(new IconsInfo
            { Icon = fgIcon, Id = iconId, Position = position });

            _stickedIcons.Add(iconIndex);
        }

        private GameComponent GetBgIcon()
        {
            return _iconModel.Icon(_stickyDto.BgIconId, false, 0);
        }

        /// <summary>
        /// Virtual, so derived renderers can supply a different icon for a sticky id.
        /// </summary>
        protected virtual GameComponent GetStickyIcon(int iconId)
        {
            return _iconModel.Icon(iconId, true, 0);
        }

        public void UnStickIcons()
        {
            var bgIcon = GetBgIcon();
            // The background icon's first child has its state machine restarted and sent "default"
            // before the stuck icons and drawables are cleared.
            bgIcon.GetChildren().First().RestartStateMachineExt();
            bgIcon.GetChildren().First().PostStateMachineEvent("default");

            _stickedIcons.Clear();
            _stickyIconNode.DrawableIcons.Clear();
        }

        public Task PlayWinAnimationAsync(CancellationToken token)
        {
            _winSound.PlaySound();

            // The win animation belongs to the background icon's first child, started with
            // StartActionSafeAsync under the given token.
            var action = GetBgIcon().GetChildren().First().GetAnimation("win");
            return _framePulse.StartActionSafeAsync(action, token);
        }

        public void Dispose()
        {
            _reelEngine.ReelStoped -= OnReelStopped;
        }
    }
}
