using System.Collections.Generic;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using TelmeRia.Slot.Components;
using static TelmeRia.Shared.Slot.Events.SlotEvents;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// Stops the videos of the icons while a bonus runs and brings them back when it finishes or is cancelled.
    /// Icons 0 up to the given count are searched (missing icons are skipped); only videos that are not playing
    /// (no current frame, at frame 0) are touched.
    /// </summary>
    public class DeinitializeIconsVideoComponent : ListenerSlotComponent, IListener<BonusCanceled>, IListener<BonusFinished>, IListener<OnBonus>
    {
        private readonly int _iconsCount;
        private List<VideoSpriteNode> _iconsVideos = new List<VideoSpriteNode>();

        public DeinitializeIconsVideoComponent(int iconsCount)
        {
            _iconsCount = iconsCount;
        }

        public override void Initialize()
        {
            base.Initialize();
            _iconsVideos = new List<VideoSpriteNode>();
            for (var i = 0; i < _iconsCount; i++)
            {
                var icon = MachineEnvironment.IconModel.Icon(i);
                if (icon != null)
                    _iconsVideos.AddRange(icon.FindByType<VideoSpriteNode>());
            }
        }

        public void Handle(OnBonus message)
        {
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

        public void Handle(BonusFinished message)
        {
            InitializeIconsVideos();
        }

        public void Handle(BonusCanceled message)
        {
            InitializeIconsVideos();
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
