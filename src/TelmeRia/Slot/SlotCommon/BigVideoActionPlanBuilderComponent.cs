/*
 * Stores the load context and slot scene in Load, then, when the environment is processed, finds
 * the component with id big_video_holder in that scene and keeps it in _bigVideoHolder.
 */
using Monosyne.Components;
using Monosyne.Scene.V2;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Components;
using TelmeRia.Core.BaseGame.GameStateMachine.Component;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.SlotCommon
{
    internal class BigVideoActionPlanBuilderComponent : BaseActionPlanBuilderComponent
    {
        private const string BIG_VIDEO_HOLDER = "big_video_holder";

        protected GameComponent _slotScene;
        protected LoadContext _context;
        protected GameComponent _bigVideoHolder;

        public override void Load(LoadContext context)
        {
            base.Load(context);

            _context = context;
            _slotScene = context.Scene;

        }

        /// <summary>
        /// Relies on Load having set _slotScene first; the lookup waits until the environment is
        /// processed instead of running in Load.
        /// </summary>
        public override void ProcessEnvironment()
        {
            _bigVideoHolder = _slotScene.FindById<GameComponent>(BIG_VIDEO_HOLDER);
        }
    }
}
