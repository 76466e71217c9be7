/*
 * Tests the minigame engine and its rounds against a configuration read from inline XML, with fake
 * resource and layout services. One test times the round-ready event through the game's ticks. The
 * others check that a state step gated by a state the element is not in does nothing. The last
 * checks that a round loaded without a message still ends its finish animation.
 */
using System;
using System.IO;
using System.Text;
using ContentSystem.Scenes;
using MinigameEngine.Core;
using MinigameEngine.Core.Configuration;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne;
using Monosyne.Components;
using Monosyne.Platform.Android;
using Monosyne.Resource.Scene.V2;
using Monosyne.Scene.V2;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class MinigameEngineRoundTests
    {
        /// <summary>
        /// One round, whose Win element holds two groups: 300 ms plus a 5000 ms step marked
        /// initial='false', then 200 ms. The first test expects ready within 700 ms, long before
        /// the 5000 ms step could end.
        /// </summary>
        private const string Config =
            "<MiniGame name='pick'><Rounds><Round name='chests' type='Scene' scene='chests.scene'><Execute>" +
            "<Element name='Win'>" +
            "<Group><data type='EmptyAction' duration='300'/><data type='EmptyAction' duration='5000' initial='false'/></Group>" +
            "<Group><data type='EmptyAction' duration='200'/></Group>" +
            "</Element></Execute></Round></Rounds></MiniGame>";

        /// <summary>
        /// Only LoadScene works, returning an empty scene whose Id is the file name. Building or
        /// loading a scene resource throws, so the test fails if the round tries either.
        /// </summary>
        private class Resources : IResourceManager
        {
            private readonly Game _game;
            public Resources(Game game) { _game = game; }
            public GameComponent BuildScene(SceneResource source) => throw new NotSupportedException();
            public SceneResource LoadResource(string sceneFile) => throw new NotSupportedException();
            public GameComponent LoadScene(string sceneFile, string key = "root") => new SceneObject(_game) {Id = sceneFile};
            public void Clear(string sceneFile) { }
            public void Clear(GameComponent sceneFile) { }
        }

        /// <summary>
        /// Layout and centering calls do nothing, so scene positions stay as built.
        /// </summary>
        private class Service : ICommonService
        {
            public int FooterDrawOrder => 1000;
            public void CenterSceneFullPosition(GameComponent roundScene, Game game) { }
            public void CenterScene(GameComponent roundScene, Game game) { }
            public void FixSlotCoordinateSystemPosition(GameComponent roundScene) { }
        }

        [Fact]
        public void ARoundRunsTheStepsOfItsMessageInTurnAndIsReadyWhenTheAwaitedOnesEnd()
        {
            var game = new Game(new AndroidPlatform(null, new AndroidPlatformOptions()));
            var config = new XmlMiniGameConfigurationReader(new MemoryStream(Encoding.UTF8.GetBytes(Config))).Read();
            var engine = new MiniGameEngine(new SceneObject(game), config, null, new Service(), new Resources(game), SceneVersion.V2);
            RoundReadyEventArgs ready = null;
            engine.OnRoundReady += (s, e) => ready = e;
            // Loading and starting the init round must raise ready at once. It is then cleared, so
            // the later checks see only the ready that follows the Win message.
            var init = new NextRoundMessage(0, new RoundMessage(MessageResult.InitRound));
            engine.LoadRound(init, true);
            engine.Start(init);
            Assert.NotNull(ready);
            ready = null;

            engine.ProceedMessage(new RoundMessage(MessageResult.Win));
            // 400 ms have passed, with the steps still running, so ready must not have been raised
            // yet.
            for (var i = 0; i < 4; i++) game.Tick(TimeSpan.FromMilliseconds(100));
            Assert.Null(ready);
            // By 700 ms the awaited steps have ended, so ready must now have been raised.
            for (var i = 0; i < 3; i++) game.Tick(TimeSpan.FromMilliseconds(100));

            Assert.NotNull(ready);
            Assert.True(engine.CurrentRound.IsStarted);
        }

        [Fact]
        public void AStateStepFromAStateTheElementIsNotInDoesNotEnterItsState()
        {
            var game = new Game(new AndroidPlatform(null, new AndroidPlatformOptions()));
            var config = new XmlMiniGameConfigurationReader(new MemoryStream(Encoding.UTF8.GetBytes(
                "<MiniGame name='pick'><Rounds><Round name='chests' type='Scene' scene='chests.scene'><Execute><Element name='Win'><Group>" +
                "<data type='ComponentAction' elementId='chest' eventId='Open' fromState='Closed' iterations='2'/>" +
                "</Group></Element></Execute></Round></Rounds></MiniGame>"))).Read();
            // The round is built directly, without the engine, so the test can hand it its own
            // scene.
            var round = new Round(config.Rounds[0], new TemplateHolder(config.TemplateConfiguration), new Service(), new Resources(game), SceneVersion.V2);
            var scene = new SceneObject(game);
            var chest = new SceneObject(game) {Id = "chest"};
            scene.AddChild(chest);
            // The child's Id matches the step's elementId, and the child has no active state, so
            // it is not in the step's 'Closed' state.
            round.Load(scene, null);

            round.ProceedMessage(new RoundMessage(MessageResult.Win));

            // No state may become active, since the step applies only from 'Closed'.
            Assert.Empty(chest.StateMachine.GetActiveStates());
        }

        [Fact]
        public void ARoundLoadedWithoutAMessageEndsItsFinishAnimation()
        {
            var game = new Game(new AndroidPlatform(null, new AndroidPlatformOptions()));
            var config = new XmlMiniGameConfigurationReader(new MemoryStream(Encoding.UTF8.GetBytes(Config))).Read();
            var round = new Round(config.Rounds[0], new TemplateHolder(config.TemplateConfiguration), new Service(), new Resources(game), SceneVersion.V2);
            var ended = false;
            round.OnEnded += (s, e) => ended = true;
            // Loaded with a null message.
            round.Load(new SceneObject(game), null);

            round.PlayFinishAnimation(new RoundMessage(MessageResult.Win));

            // Checked right after the call with no ticks in between, so the end must be raised
            // synchronously.
            Assert.True(ended);
        }
    }
}
