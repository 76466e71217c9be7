/*
 * Base popup that hosts video in-app content. InitializeWithContent adds the content to the
 * subclass's ContentHolder, stores it, and closes the popup when the content raises OnClose. The
 * popup registers with the event aggregator in its constructor and removes itself on dispose. When
 * a GameResumedEvent arrives while a video is playing, it replays the video. In portrait it
 * reports a clockwise rotation.
 */
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups.InApp;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Events;
using Slots.Common.StagesBase;
using static XLog.LogManager;

namespace ZALVETIA.Common.UI.UserInterface.Popups {
    public abstract class VideoPopupBase<TC, TR> : PopupV3Layout<TR>, IListener<GameResumedEvent> where TC : VideoInAppContent {
        private readonly IEventAggregator _eventAggregator;

        protected static XLog.Logger Log = Default.GetLogger(typeof(VideoPopupBase<TC, TR>).Name, null);

        protected TC VideoInAppContent {
            get;
            private set;
        }

        protected abstract ContainerNode ContentHolder {
            get;
        }

        public override OrientationInPortrait OrientationInPortrait {
            get {
                return OrientationInPortrait.RotateClockwise;
            }
        }

        protected VideoPopupBase(ContainerNode node, IEventAggregator eventAggregator) : base(node) {
            _eventAggregator = eventAggregator;
            // Registration starts at construction, so Handle can run before InitializeWithContent;
            // the null check in Handle covers that case.
            _eventAggregator.AddListener(this, null);
        }

        public void InitializeWithContent(TC videoContent) {
            ContentHolder.AddChild(videoContent);
            VideoInAppContent = videoContent;
            (VideoInAppContent).OnClose += OnContentClose;
        }

        protected virtual void OnContentClose() {
            Close();
        }

        /// <summary>
        /// Content is null until InitializeWithContent runs, so calling this earlier throws
        /// NullReferenceException.
        /// </summary>
        public Task<bool> LoadAsync(CancellationToken cancellation = default) {
            return (VideoInAppContent).LoadAsync(cancellation);
        }

        public async void Handle(GameResumedEvent message) {
            // Replays only when content exists and reports a playing video; otherwise the resume
            // event is ignored.
            if (VideoInAppContent != null && VideoInAppContent.IsVideoPlaying) {
                await VideoInAppContent.ReplayVideoAsync();
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                // Unhooks from the aggregator and disposes the content, which may still be null if
                // none was set.
                _eventAggregator.RemoveListener(this);
                (VideoInAppContent)?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
