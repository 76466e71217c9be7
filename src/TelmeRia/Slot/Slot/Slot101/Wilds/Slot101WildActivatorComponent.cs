/*
 * Wires the wild activator into the machine environment and keeps its static-icon positions
 * current. Load keeps the scene, params and slot state. ProcessEnvironment adds an IconsNode under
 * the animated-icon holder and creates the activator for wild id 16 with static id 23. Each time
 * the make-request state is entered during regular free spins, winning positions that hold 16
 * become pixel offsets for the activator.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Components;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot101.Wilds
{
    internal class Slot101WildActivatorComponent : EnvironmentComponent
    {
        protected Monosyne.Components.GameComponent SlotScene;
        protected IGraphicsSlotParams SlotParams;
        protected SlotStateProvider SlotState;
        protected IReelsConfig ReelConfig;

        protected Slot101WildActivator WildActivator;

        public override void Load(LoadContext context)
        {
            SlotScene = context.Scene;
            SlotParams = context.SlotParams;
            SlotState = context.SlotState;
        }

        public override void Subscribe()
        {
            base.Subscribe();

            GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequestParamEntered;
        }

        public override void Unsubscribe()
        {
            // Lets Unsubscribe run even when the state machine was never set.
            if (GameStateMachine != null)
                GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequestParamEntered;
        }

        public override void ProcessEnvironment()
        {
            // The handler reads this, so ProcessEnvironment must run before a response arrives.
            ReelConfig = MachineEnvironment.ReelConfig;

            var holderNode = SlotScene.FindById<ContainerNode>(SlotParams.ResourceConvention.AnimIconHolderName);
            var wildNode = new IconsNode(SlotScene.Game);
            holderNode.AddChild(wildNode);
            WildActivator = new Slot101WildActivator(MachineEnvironment.ReelEngine, wildNode, 16, 23);
            MachineEnvironment.WildActivator = WildActivator;
        }

        private void OnMakeRequestParamEntered(SpinResponse current, SpinResponse previous)
        {
            // Outside regular free spins, or without win lines, the activator keeps its previous
            // positions.
            if (current?.WinLines != null && SlotState.IsRegularFreespins)
            {
                var indices = new List<int>();
                var positions = new List<Monosyne.Vector2D>();
                 var reels = current.ViewReels;

                foreach (var line in current.WinLines)
                {
                    foreach (var position in line.IconsIndexes)
                    {
                        // Positions are flat row-major indices: with a ReelCount of 5, position 12
                        // is reel 2, row 2, placed 2 symbol widths across and 2 symbol heights
                        // down.
                        var reel = position % SlotParams.ReelCount;
                        var linePosition = position / SlotParams.ReelCount;

                        // Only id 16, the activator's wild, is kept, and the indices list drops a
                        // position repeated across several win lines.
                        if (reels[reel][linePosition] == 16 && !indices.Contains(position))
                        {
                            indices.Add(position);
                            positions.Add(new Monosyne.Vector2D(ReelConfig.SymbolSize.X * reel, ReelConfig.SymbolSize.Y * linePosition));
                        }
                    }
                }

                // A fresh list on each call, which the activator stores and later clears.
                WildActivator.SetWildsPositions(positions);
            }
        }
    }
}
