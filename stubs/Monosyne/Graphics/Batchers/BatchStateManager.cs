// Stand-in for the engine's Monosyne.Graphics.Batchers.BatchStateManager: the blend state and effect batches are
// drawn with, pushed before a batch and popped after it; a state not given is kept from the one beneath.
using System.Collections.Generic;
using Monosyne.Graphics.Effects;
using Monosyne.Graphics.States;

namespace Monosyne.Graphics.Batchers
{
    public class BatchStateManager
    {
        private readonly Stack<KeyValuePair<BlendState, Effect>> _states = new Stack<KeyValuePair<BlendState, Effect>>();

        public BlendState BlendState => _states.Count > 0 ? _states.Peek().Key : null;

        public Effect Effect => _states.Count > 0 ? _states.Peek().Value : null;

        public void PushStates(BlendState blendState, Effect effect)
        {
            _states.Push(new KeyValuePair<BlendState, Effect>(blendState ?? BlendState, effect ?? Effect));
        }

        public void PushStates(Effect effect) => PushStates(null, effect);

        public void PopStates()
        {
            _states.Pop();
        }
    }
}
