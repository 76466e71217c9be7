/*
 * Shows one big video scene at a time over the reels. Start and AnimationDuration both load the
 * scene lazily from a path built from the icon index and packed size, add it to the holder and
 * place it at the given reel and row. Start then sends the play event. Stop sends the default
 * event and disposes the scene, and Deinitialize disposes it as well. _videoScene is shared and is
 * not reloaded while set, so a later Start with other arguments reuses the first scene until Stop
 * runs.
 */
using System;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.Renders;
using TelmeRia.Core;
using Monosyne;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Monosyne.Ext;
using Monosyne.Components;
using Monosyne.Events;

namespace TelmeRia.Slot.SlotCommon
{
    internal class BigVideoActivator : IReelAnimationActivator
    {
        private const string PLAY_STATE = "play";
        /// <summary>
        /// Overridable play state name; it is the event sent by Start and also the id of the state
        /// whose enter action gives AnimationDuration.
        /// </summary>
        protected virtual string PlayState => PLAY_STATE;
        private const string DEFAULT_STATE = "default";

        private const string BIG_VIDEO_PATH_PATTERN = "slot/icons/icon_{0}/{2}_{1}.object";

        private readonly LoadContext _context;
        private readonly GameComponent _bigVideoHolder;
        private GameComponent _videoScene;
        private readonly Vector2D _symbolSize;

        public ReelEngine Engine { get; set; }

        public BigVideoActivator(ReelEngine engine, LoadContext context, GameComponent bigVideoHolder)
        {
            _context = context;
            _bigVideoHolder = bigVideoHolder;
            _symbolSize = engine.InternalConfig.SymbolSize;
            Engine = engine;
        }

        private void LoadVideoScene(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            // Only one scene is held at a time; later calls return here even if their arguments
            // differ.
            if (_videoScene != null)
            {
                return;
            }

            _videoScene = LoadScene(_context.ResourceFactory, GetScenePath(iconIndex, animationNum));
            // A failed load leaves _videoScene null, which Start and AnimationDuration treat as
            // having no video.
            if (_videoScene != null)
            {
                _bigVideoHolder.AddChild(_videoScene);
                CorrectVideoPosition(_videoScene, reelNum, iconPosition);
            }
        }

        public static GameComponent LoadScene(Slots.Common.Machines.IResourceFactory resourceFactory, string sceneFile)
        {
            return TelmeRia.Shared.Utils.Load(resourceFactory, sceneFile);
        }

        private void UnLoadVideoScene()
        {
            if (_bigVideoHolder != null)
            {
                _bigVideoHolder.RemoveChild(_videoScene, ComponentRemoveMode.Dispose);
            }

            // Cleared even when there is no holder, so the next Start or AnimationDuration loads a
            // fresh scene.
            _videoScene = null;
        }

        private void CorrectVideoPosition(GameComponent videoScene, int reelNum, int iconPosition)
        {
            // Offset in whole symbols from the holder origin; for example, reel 2, row 1 with 150
            // by 120 symbols gives (300, 120).
            Vector2D position = new Vector2D(_symbolSize.X * reelNum, _symbolSize.Y * iconPosition);
            videoScene.GetTransformModel().Position = position;
        }

        public void Start(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            LoadVideoScene(reelNum, iconPosition, iconIndex, animationNum);
            _videoScene?.GetStateMachine().SendEvent(new ParamEvent<string>(PlayState));
        }

        public void Stop(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            _videoScene?.GetStateMachine().SendEvent(new ParamEvent<string>(DEFAULT_STATE));
            UnLoadVideoScene();
        }

        public float AnimationDuration(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            LoadVideoScene(reelNum, iconPosition, iconIndex, animationNum);

            if (_videoScene == null)
            {
                return 0;
            }

            var playState = _videoScene.GetStateMachine().FindStateById<Monosyne.Fsm.AbstractState>(PlayState);
            if (playState == null || playState.EnterAction == null)
            {
                return 0;
            }

            // Length of the play state's enter action; the action plan waits this long between
            // starting and stopping the video.
            return playState.EnterAction.DurationInMilliseconds;
        }
        
        protected virtual string GetScenePath(int iconIndex, int animationNum)
        {
            // For example, animationNum 23 gives index 3 and power 2; index fills {2} in the
            // pattern and power fills {1}.
            int index = animationNum % 10;
            int power = (animationNum - index) / 10;
            return String.Format(BIG_VIDEO_PATH_PATTERN, GetCorrectedIconIndex(iconIndex), power, index);
        }

        /// <summary>
        /// Overridable mapping from icon id to the folder number in the scene path; by default the
        /// id is used as is.
        /// </summary>
        protected virtual int GetCorrectedIconIndex(int iconIndex)
        {
            return iconIndex;
        }

        public void Deinitialize()
        {
            UnLoadVideoScene();
        }
    }
}
