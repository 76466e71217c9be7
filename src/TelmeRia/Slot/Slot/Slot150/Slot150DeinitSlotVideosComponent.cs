/*
 * Turns video nodes off when a bonus starts and back on when the bonus finishes or is cancelled.
 * Initialize collects every VideoSpriteNode in the slot scene and those inside the first twenty
 * icons of the icon model. OnBonus deinitializes them, and BonusFinished or BonusCanceled
 * initializes them again. Icon videos are touched in either direction only while VideoFrame is
 * null and Frame is 0.
 */
using System.Collections.Generic;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.Components;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot150
{
    internal class Slot150DeinitSlotVideosComponent : ListenerSlotComponent, IListener<BonusCanceled>, IListener<BonusFinished>, IListener<OnBonus>
    {
        /// <summary>
        /// Icon ids 0 through 19 are searched; icons the model returns as null are skipped.
        /// </summary>
        private const int SlotAnimIconsCount = 20;

        private List<VideoSpriteNode> _videos;
        private List<VideoSpriteNode> _iconsVideos;

        public override void Initialize()
        {
            base.Initialize();
            _videos = MachineEnvironment.SlotScene.FindByType<VideoSpriteNode>();
            _iconsVideos = GetIconsVideos();
        }

        private List<VideoSpriteNode> GetIconsVideos()
        {
            var result = new List<VideoSpriteNode>();
            var iconModel = MachineEnvironment.IconModel;
            for (var i = 0; i < SlotAnimIconsCount; i++)
            {
                var icon = iconModel.Icon(i);
                if(icon == null)
                    continue;
                var findByType = icon.FindByType<VideoSpriteNode>();
                result.AddRange(findByType);
            }

            return result;
        }

        public void Handle(BonusCanceled message)
        {
            InitializeVideos();
            InitializeIconsVideos();
        }

        public void Handle(BonusFinished message)
        {
            InitializeVideos();
            InitializeIconsVideos();
        }

        public void Handle(OnBonus message)
        {
            DeinitializeVideos();
            DeinitializeIconsVideos();
        }

        private void DeinitializeVideos()
        {
            if (_videos == null)
            {
                return;
            }

            foreach (var video in _videos)
            {
                video.Visible = false;
                video.Active = false;
                video.Deinitialize();
            }
        }

        /// <summary>
        /// Icon videos that have a VideoFrame set or are past frame 0 are left active and visible.
        /// </summary>
        private void DeinitializeIconsVideos()
        {
            // There is no null check here, so this relies on Initialize having filled _iconsVideos
            // before the first bonus message.
            foreach (var video in _iconsVideos)
            {
                if (video.VideoFrame == null && video.Frame == 0)
                {
                    video.Visible = false;
                    video.Active = false;
                    video.Deinitialize();
                }
            }
        }

        private void InitializeVideos()
        {
            if (_videos == null)
            {
                return;
            }

            foreach (var video in _videos)
            {
                // Only videos not already initialized are restarted, so a second finish or cancel
                // message does not initialize a video twice.
                if (!video.IsInitialized)
                {
                    video.Initialize();
                    video.Active = true;
                    video.Visible = true;
                }
            }
        }

        private void InitializeIconsVideos()
        {
            foreach (var video in _iconsVideos)
            {
                if (video.VideoFrame == null && video.Frame == 0 && !video.IsInitialized)
                {
                    video.Initialize();
                    video.Active = true;
                    video.Visible = true;
                }
            }
        }
    }
}
