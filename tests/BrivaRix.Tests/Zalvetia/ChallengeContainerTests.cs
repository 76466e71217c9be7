/*
 * Checks that a message challenge container, once given a root and navigation, disables all four
 * navigation arrows when shown. It also checks that the container reports the reward count it was
 * given. Stubs stand in for the arrow control and the message root.
 */
using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.Scene.V3;
using Xunit;
using ZALVETIA.Common.UI.UserInterface.UserCenter.ChallengeShowroom.Messages;
using ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom;

namespace BrivaRix.Tests.Zalvetia
{
    public class ChallengeContainerTests
    {
        /// <summary>
        /// Records every Set*State call in order, so the test checks both the values and the order
        /// in which the container sets them.
        /// </summary>
        private class Arrows : INavigationAndLoadingControl
        {
            public readonly List<string> States = new List<string>();
            public event Action NextClicked;
            public event Action PreviousClicked;
            public event Action LastClicked;
            public event Action FirstClicked;
            public string SelectedChallengeTab => "badges";
            public void SetNextState(bool isEnabled) => States.Add("next " + isEnabled);
            public void SetPreviousState(bool isEnabled) => States.Add("previous " + isEnabled);
            public void SetLastState(bool isEnabled) => States.Add("last " + isEnabled);
            public void SetFirstState(bool isEnabled) => States.Add("first " + isEnabled);
            /// <summary>
            /// ClickNext and ClickPrevious raise the matching events; nothing here raises
            /// LastClicked or FirstClicked.
            /// </summary>
            public void ClickNext() => NextClicked?.Invoke();
            public void ClickPrevious() => PreviousClicked?.Invoke();
            public void AddLoadingIndicator(ILoadingChallengeContainer loadingContainer) { }
            public void RemoveLoadingIndicator() { }
        }

        private class Message : IContainerRoot
        {
            /// <summary>
            /// Each message gets a fresh container node as its root.
            /// </summary>
            public Message(Game game) => Root = new ContainerNode(game);
            public AbstractNode Root { get; }
            public void Dispose() { }
        }

        [Fact]
        public void AMessageTurnsOffThePopupsArrowsAndCountsAsItsKind()
        {
            var game = new Game();
            var container = new MessageChallengeContainer(new ContainerNode(game) { Blank = true });
            container.Initialize();
            container.PostInitialize(new Message(game), -1);
            var arrows = new Arrows();

            container.InitializeNavigation(arrows);
            container.ChallengeContainer_Show();

            Assert.Equal(new[] { "next False", "previous False", "last False", "first False" }, arrows.States);
            // Reads back -1, the value passed to PostInitialize.
            Assert.Equal(-1, container.CountAchievedRewards);
            Assert.True(container.IsShown);
        }
    }
}
