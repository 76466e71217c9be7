/*
 * Shakes a named scene container, or the whole slot scene when no name is given, as a reel effect.
 * The home position is recorded once in Initialize. Each step moves the container by random
 * amounts and puts it back home after one frequency interval, and a final step restores it again.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Models;
using Monosyne.Scene;
using Monosyne.Components;

namespace TelmeRia.Slot.Components.ReelsEffects
{
    internal class ShakeEffectBackgroundComponent : SlotComponent, IReelsEffect
    {
        private GameComponent _scene;
        private Monosyne.Vector2D _scenePosition;
        private readonly int _frequency;
        private readonly int _animationCount;
        private readonly int _maxOffset;
        private readonly string _shakeContainerName;
        private readonly Random _rnd = new Random();

        public ShakeEffectBackgroundComponent(int frequency, int animationTime, int maxOffset, string shakeContainerName = null)
        {
            _frequency = frequency;
            // The step count is the integer quotient of animation time over frequency; for
            // example, 500 and 60 give 8 steps, about 480 ms. A frequency of zero throws a divide
            // by zero.
            _animationCount = animationTime / _frequency;
            _maxOffset = maxOffset;
            _shakeContainerName = shakeContainerName;
        }

        public override void Initialize()
        {
            base.Initialize();

            _scene = !string.IsNullOrEmpty(_shakeContainerName)
                ? MachineEnvironment.SlotScene.FindById(_shakeContainerName)
                : MachineEnvironment.SlotScene;

            _scenePosition = _scene.GetTransformModel().Position;
        }

        public AbstractIntervalAction GetEffectAction()
        {
            List<AbstractIntervalAction> tactics = new List<AbstractIntervalAction>();

            TransformModel transformModel = _scene.GetTransformModel();

            for (int i = 0; i < _animationCount; i++)
            {
                tactics.Add(new FuncIntervalAction(() =>
                {
                    // Offsets come from Next(0, max), so they range from 0 to maxOffset minus one
                    // and move only in the positive direction of each axis; a maxOffset of 0 or 1
                    // gives no movement.
                    transformModel.Position = new Monosyne.Vector2D(transformModel.Position.X + _rnd.Next(0, _maxOffset),
                        transformModel.Position.Y + _rnd.Next(0, _maxOffset));
                }));
                tactics.Add(new EmptyIntervalAction(_frequency));
                tactics.Add(new FuncIntervalAction(() =>
                {
                    // Returns to the position recorded in Initialize, not the one at build time,
                    // so any move of the container after Initialize is undone.
                    transformModel.Position = _scenePosition;
                }));
            }

            tactics.Add(new FuncIntervalAction(() =>
            {
                transformModel.Position = _scenePosition;
            }));

            return new SequenceInterval(tactics);
        }
    }
}
