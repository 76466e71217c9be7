/*
 * Plays a full-size video animation over one reel cell. The activator turns an icon index and
 * animation number into a scene path, and the view loads that scene into a holder, places it over
 * the cell and switches its state machine between the play and default states. The view holds at
 * most one scene, and both AnimationDuration and Start load it, so a duration query leaves the
 * scene loaded for the next Start. Stop or Deinitialize must clear it before another path can
 * load.
 */
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Shared;
using Monosyne;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Ext;
using Monosyne.Fsm;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Slot.SlotCommon.BigVideo
{
    public class BigVideoActivator : IReelAnimationActivator
    {
        private const string BIG_VIDEO_PATH_PATTERN = "slot/icons/icon_{0}/{2}_{1}.object";
        private readonly IBigVideoActivatorView _view;
        public ReelEngine Engine { get; set; }

        public BigVideoActivator(ReelEngine engine, IBigVideoActivatorView view)
        {
            Engine = engine;
            _view = view;
        }

        public void Start(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            _view.Start(reelNum, iconPosition, GetScenePath(iconIndex, animationNum));
        }

        public float AnimationDuration(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            return _view.AnimationDuration(reelNum, iconPosition, GetScenePath(iconIndex, animationNum));
        }

        /// <summary>
        /// The arguments are unused; the view stops and unloads whichever scene it currently holds.
        /// </summary>
        public void Stop(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            _view.Stop();
        }

        /// <summary>
        /// The last decimal digit of animationNum fills the second-to-last path part and the
        /// remaining tens fill the last one: icon 5 with animation 23 gives
        /// slot/icons/icon_5/3_2.object.
        /// </summary>
        protected virtual string GetScenePath(int iconIndex, int animationNum)
        {
            var primalVideo = animationNum % 10;
            var repeats = (animationNum - primalVideo) / 10;
            return string.Format(BIG_VIDEO_PATH_PATTERN, GetCorrectedIconIndex(iconIndex), repeats, primalVideo);
        }

        /// <summary>
        /// Returns the index unchanged here; subclasses override it to change the icon index used
        /// in the path.
        /// </summary>
        protected virtual int GetCorrectedIconIndex(int iconIndex)
        {
            return iconIndex;
        }

        public void Deinitialize()
        {
            _view.UnLoadVideoScene();
        }
    }

    class BigVideoActivatorView : IBigVideoActivatorView
    {
        private const string PLAY_STATE = "play";
        private const string DEFAULT_STATE = "default";

        private readonly Vector2D _symbolSize;
        private readonly LoadContext _context;
        private readonly GameComponent _bigVideoHolder;
        private GameComponent _videoScene;

        public BigVideoActivatorView(Vector2D symbolSize, LoadContext context, GameComponent bigVideoHolder)
        {
            _symbolSize = symbolSize;
            _context = context;
            _bigVideoHolder = bigVideoHolder;
        }

        public void Start(int reelNum, int iconPosition, string scenePath)
        {
            LoadVideoScene(reelNum, iconPosition, scenePath);
            _videoScene?.GetStateMachine().SendEvent(new ParamEvent<string>(PLAY_STATE));
        }

        public float AnimationDuration(int reelNum, int iconPosition, string scenePath)
        {
            LoadVideoScene(reelNum, iconPosition, scenePath);
            // Returns the duration in milliseconds of the play state's enter action, or 0 when the
            // scene failed to load or lacks that state or action.
            return _videoScene?.GetStateMachine().FindStateById<AbstractState>(PLAY_STATE)?.EnterAction?.DurationInMilliseconds ?? 0;
        }

        public void Stop()
        {
            _videoScene?.GetStateMachine().SendEvent(new ParamEvent<string>(DEFAULT_STATE));
            UnLoadVideoScene();
        }

        public void UnLoadVideoScene()
        {
            _bigVideoHolder?.RemoveChild(_videoScene);
            _videoScene = null;
        }

        /// <summary>
        /// An already loaded scene is kept even when scenePath differs, so only the first path
        /// after an unload takes effect.
        /// </summary>
        private void LoadVideoScene(int reelNum, int iconPosition, string scenePath)
        {
            if (_videoScene != null)
            {
                return;
            }

            _videoScene = LoadScene(_context.ResourceFactory, scenePath);
            if (_videoScene != null)
            {
                _bigVideoHolder.AddChild(_videoScene);
                CorrectVideoPosition(_videoScene, reelNum, iconPosition);
            }
        }

        private GameComponent LoadScene(IResourceFactory resourceFactory, string sceneFile)
        {
            return Shared.Utils.Load(resourceFactory, sceneFile);
        }

        private void CorrectVideoPosition(GameComponent videoScene, int reelNum, int iconPosition)
        {
            // Cells sit on a grid of symbol size: with a 200x150 symbol, reel 2 and position 1,
            // the scene is placed at (400, 150) in the holder.
            var position = new Vector2D(_symbolSize.X * reelNum, _symbolSize.Y * iconPosition);
            videoScene.GetTransformModel().Position = position;
        }
    }
}
