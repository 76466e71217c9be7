// Stand-in for the engine's Monosyne.ContextMarshaller: queues work to run on the game's thread at its next frame.
using System;

namespace Monosyne
{
    public static class ContextMarshaller
    {
        /// <summary>Queues the action to the game thread's dispatcher; a game on no platform runs it at its next frame pulse.</summary>
        public static void MarshalAsync(Game game, Action action)
        {
            var context = game.Platform?.GameThreadEnvironment.SynchronizationContext;
            if (context != null)
            {
                context.Post(_ => action(), null);
                return;
            }
            Action<float> once = null;
            once = _ =>
            {
                game.FramePulsate -= once;
                action();
            };
            game.FramePulsate += once;
        }
    }
}
