/*
 * Prepares the bat flight graphics and offers start and stop calls for them. The constructor takes
 * the first child of the win_fly_L and win_fly_R scene objects, switches both to non-premultiplied
 * alpha blending and records their local positions as offsets. It also adds a render object to the
 * scene and to a ticker. These parts go into a MiniGame122ReferenceObjectActivator, which does the
 * per-flight work; object index 0 is the left bat and 1 the right.
 */
using TelmeRia.Slot.MoveToMonosyneOrHelpers;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Minigame.MiniGame122
{
    /// <summary> Компонент машины, исполняющий функции анимации полета летучих мышей </summary>
    class MiniGame122FliyngAnimationComponent
    {
        private const string FlyingAnimationLeftObjectId = "win_fly_L";
        private const string FlyingAnimationRightObjectId = "win_fly_R";
        
        private readonly TickableObject _tickable;
        private readonly Game _game;
        private readonly GameComponent _miniGameScene;
        private readonly MiniGame122ReferenceObjectActivator _activator;

        public MiniGame122FliyngAnimationComponent(GameComponent miniGameScene)
        {
            _game = miniGameScene.Game;
            _miniGameScene = miniGameScene;
            _tickable = new TickableObject(_game);
            _activator = CreateFeatureActivator();
        }

        private MiniGame122ReferenceObjectActivator CreateFeatureActivator()
        {
            var animationConvention = new MiniGameReferenceAnimationNameConvention();

            // The "as" cast yields null unless Children[0] is a RenderStatesNode.
            var sequence = _miniGameScene.BfSearch<ControlNode>(FlyingAnimationLeftObjectId).Children[0] as RenderStatesNode;
            sequence.RenderStates.BlendState = sequence.Game.RenderSupport.BlendStatesManager.NonPremultAlphaBlend;
            // This local position becomes the offset the activator subtracts, so a flight starts
            // at the item rather than shifted by this placement.
            Vector2D sequenceOffset = sequence.TransformModel.Position;

            var sequenceR = _miniGameScene.BfSearch<ControlNode>(FlyingAnimationRightObjectId).Children[0] as RenderStatesNode;
            sequenceR.RenderStates.BlendState = sequenceR.Game.RenderSupport.BlendStatesManager.NonPremultAlphaBlend;
            Vector2D sequenceROffset = sequenceR.TransformModel.Position;

            var render = new MiniGame122ReferenceRenderObject(_game);
            
            _miniGameScene.AddChild(render);
            // Registered with the scene for drawing and with _tickable, at draw order 1000.
            _tickable.AddChild(render);
            render.DrawOrder = 1000;

            // Array order defines objectIndex, 0 left and 1 right, matching the order of the
            // offsets array.
            AbstractNode[] objs = new[] { sequence, sequenceR };

            return new MiniGame122ReferenceObjectActivator(objs, animationConvention, render,
                new[] { sequenceOffset, sequenceROffset });
        }

        /// <summary>Запуск анимации полета летучей мыши</summary>
        public void StartAnimation(Vector2D startPosition, Vector2D endPosition, int objectIndex)
        {
            // Every flight gets the same fixed duration of 1000.
            const int duration = 1000;
            _activator.Start(startPosition, endPosition, duration, objectIndex);
        }

        /// <summary>Остановка анимации полета летучей мыши</summary>
        public void StopAnimation(Vector2D startPosition, Vector2D endPosition, int objectIndex)
        {
            _activator.Stop(startPosition, endPosition, objectIndex);
        }
    }
}
