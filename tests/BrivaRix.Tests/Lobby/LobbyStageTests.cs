/*
 * Drives the launched app through the device to check lobby navigation: the high limit room
 * button, the back key, and the contest list's machine icons. Each check waits by running frames
 * until a condition holds or Wait passes. A listener on the event aggregator counts machine stage
 * runs, so the test knows when a tapped icon has opened its machine.
 */
using System;
using System.IO;
using System.Linq;
using AndroidHost;
using Autofac;
using BrivaRix.Tests.Host;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.API.Model.Rooms;
using Slots.Common.Events;
using Slots.Common.StagesBase;
using TelmeRia.Shared.Slot;
using Xunit;
using ZALVETIA.Common.Stages;
using ZALVETIA.Common.UI.UserInterface.Lobby;
using ZALVETIA.Common.UI.UserInterface.Lobby.Items.HighLimitRoom;
using ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems;
using ZALVETIA.Common.UserInterface.Lobby.Items;
using BrivaRix.Tests.Start;
using BrivaRix.Tests.Zalvetia;

namespace BrivaRix.Tests.LobbyRooms
{
    [Collection(nameof(AppContainerTests))]
    public class LobbyStageTests
    {
        /// <summary>
        /// This is the upper bound for every RunFrames wait in these tests; a condition still unmet
        /// by then fails the Assert.True around it.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Counts each MachineStageRunEvent, so the second test can wait for exactly one machine
        /// run after its tap.
        /// </summary>
        private class MachineRuns : IListener<MachineStageRunEvent>
        {
            public int Count;

            public void Handle(MachineStageRunEvent message) => Count++;
        }

        /// <summary>
        /// From the app's start: the high limit room's button in the lobby room shows that room, its machine in the
        /// room's holder, and the back key there returns to the lobby room, the lobby stage staying.
        /// </summary>
        [Fact]
        public void TheHighLimitRoomsButtonShowsThatRoomWithItsMachineAndTheBackKeyReturnsToTheLobbyRoom()
        {
            AppContainerTests.InTheApp((container, device) =>
            {
                Assert.True(device.RunFrames(() => Lobby.IsShown(device.Activity), Wait));
                var lobby = container.Resolve<LobbyScreen>();
                // Kept so that after the back key the test can check that switching rooms did not
                // replace the stage.
                var stage = container.Resolve<IStageManager>().CurrentStage;

                device.Tap(lobby.LobbyContentHolder.FindByType<LobbyHighLimitRoomButtonUiControl>().Single().Button);
                Assert.True(device.RunFrames(() => lobby.CurrentRoom == RoomName.HighLimit, Wait));
                Assert.True(lobby.HighlimitRoomContentHolder.Visible);
                Assert.False(lobby.LobbyContentHolder.Visible);
                var holder = lobby.HighlimitRoomContentHolder.FindByType<HighLimitRoomMachineHolderUiControl>().Single();
                // The room's machine holder must hold exactly one machine control, and its first
                // icon is slot 22.
                Assert.Equal(22, holder.MachineHolder.FindByType<LobbyMachineHolderUiControl>().Single().Icon1.SlotId);

                device.PressBack();
                Assert.True(device.RunFrames(() => lobby.CurrentRoom == RoomName.Lobby, Wait));
                Assert.True(lobby.LobbyContentHolder.Visible);
                Assert.Same(stage, container.Resolve<IStageManager>().CurrentStage);
            });
        }

        /// <summary>
        /// From the app's start: entering the lobby stage shows the server's contest with its machines that can be played
        /// (the logo game first, the locked 27 left out); a tap on one opens its machine, and coming back asks again.
        /// </summary>
        [Fact]
        public void TheLobbyStageShowsTheServersContestWhoseMachineOpensAndAsksAgainOnComingBack()
        {
            // The real game59 config from the assets folder is copied into the temporary
            // game59_common package that ReelsGameFactoryTests.InTheApp writes and deletes.
            var config = File.ReadAllText(Path.Combine("assets", "game59_common", "slot", "gameConfig.json"));
            ReelsGameFactoryTests.InTheApp(59, config, (container, device) =>
            {
                var lobby = container.Resolve<LobbyScreen>();
                ContainerNode contests = null;
                // The assignment inside the condition keeps the last lookup, and the
                // null-conditional makes the check false until the Contests node exists.
                Assert.True(device.RunFrames(() => (contests = lobby.FindById<ContainerNode>("Contests"))?.Children.Count == 1, Wait));
                var contest = contests.Children.Single();
                var icons = contest.FindByType<LobbyIconDownloadingUiControl>();
                Assert.Equal("Contest1", contest.Id);
                Assert.Equal(new[] { 59, 42 }, icons.Select(i => i.SlotId));

                var runs = new MachineRuns();
                container.Resolve<IEventAggregator>().AddListener(runs, true);
                // icons[0] is slot 59, by the order asserted above.
                device.Tap(icons[0].SceneObject.FindById<ButtonNode>("IconButton"));
                Assert.True(device.RunFrames(() => runs.Count == 1, Wait));
                Assert.Equal(59, container.Resolve<ICurrentSlotIdStorage>().CurrentSlotId);
                var stages = container.Resolve<IStageManager>();

                device.PressBack();
                // The back key must bring back a LobbyStage with one contest that is a new node,
                // so the contest list was built again. SingleOrDefault throws if more than one
                // child appears.
                Assert.True(device.RunFrames(() => stages.CurrentStage is LobbyStage && contests.Children.SingleOrDefault() is { } again
                    && again != contest, Wait));
            });
        }
    }
}
