using TelmeRia.Core.BaseGame.Config;
using System;

namespace TelmeRia.Core.BaseGame
{
    /// <summary>
    /// Represents reels game instance. Game here considered as time interval which includes initialization, playing, and so on.
    /// </summary>
    public abstract class AbstractReelsGame : IDisposable
    {
        public GameEnvironment GameEnvironment { get; set; }

        public IGameConfig GameConfig { get; }

        protected AbstractReelsGame(IGameConfig gameConfig) => GameConfig = gameConfig;

        /// <summary>
        /// The environment is assigned before CreateGameLogic runs, so overrides can read
        /// GameEnvironment.
        /// </summary>
        protected virtual void CreateGame(GameEnvironment environment)
        {
            GameEnvironment = environment;
            CreateGameLogic();
        }

        protected abstract void CreateGameLogic();

        /// <summary>
        /// Always passes true. The base Dispose(bool) does nothing; derived games release their
        /// resources there.
        /// </summary>
        public void Dispose() => Dispose(true);

        protected virtual void Dispose(bool disposing) { }
    }
}
