/*
 * One progression letter in the scene, driven by posting "anim", "default" or "color" events to
 * its node's state machine; only the "anim" event returns a task to await.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot286.JackpotProgression
{
    public class Slot286JackpotLetter
    {
        private readonly AbstractNode _node;

        public Slot286JackpotLetter(AbstractNode node, int id)
        {
            _node = node;
        }

        public Task AnimAsync(CancellationToken token)
        {
            return _node.PostStateMachineEventAsync("anim", token);
        }

        public void SetDefaultState()
        {
            _node.PostStateMachineEvent("default");
        }
        
        public void SetColorState()
        {
            _node.PostStateMachineEvent("color");
        }
    }
}
