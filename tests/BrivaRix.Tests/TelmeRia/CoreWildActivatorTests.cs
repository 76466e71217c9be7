/*
 * Checks that the wild activator passes the wild icon's start, cycle and stop animations to the
 * wild node of the reel given as the first argument. It also checks that a plain start moves that
 * node to the row it names. The posted list records, in order, each state name that node's state
 * machine receives.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Scene.V3;
using ReelsEngine;
using TelmeRia.Core.AnimationActivators;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class CoreWildActivatorTests
    {
        /// <summary>
        /// Maps animation number 0 to start0 and the stop to default, the names the test expects to
        /// see posted.
        /// </summary>
        private class Names : IReelAnimationNameConvention
        {
            public string GetIconName(int iconIndex) => "icon" + iconIndex;
            public string GetStartStateName(int animationNum) => "start" + animationNum;
            public string GetStopStateName() => "default";
        }

        [Fact]
        public void AStartMovesTheReelsWildToTheRowAndTheCycleKeepsItThere()
        {
            var game = new Game();
            var wild = new ControlNode(game);
            var posted = new List<string>();
            wild.StateMachine.EventPosted += e => posted.Add(((ParamEvent<string>) e).Param);
            // Reel 0 has its own node, so anything posted on the wild shows the first argument
            // picked reel 1. Only icon 7 has a description here.
            var activator = new AdvancedWildActivator(new[] {new GameComponent[] {new ControlNode(game)}, new GameComponent[] {wild}},
                new Names(), new[] {new IconDescr(7)}, new Vector2D(100, 50), new ContainerNode(game));

            activator.Start(1, 2, 7, 0);
            activator.Start(1, 0, 7, AdvancedWildActivator.CycleAnimation);
            activator.Start(1, 1, 3, 0);
            activator.Stop(1, 0, 7, AdvancedWildActivator.CycleAnimation);

            // Icon 3 is no wild, so only the wild icon's start, cycle and stop reach the reel's wild.
            Assert.Equal(new[] {"start0", "cycle", "default"}, posted);
            // 100 is row 2 of the first start times the 50 in the vector. Neither the cycle start
            // on row 0 nor icon 3 on row 1 moves the node afterwards.
            Assert.Equal(100f, wild.TransformModel.Position.Y);
        }
    }
}
