/*
 * Drives an on-screen counter node. Once a slot scene exists, it looks up the node by id and its
 * "win_spins_text" child and caches both. It then writes values into that text and posts "show" or
 * "default" state-machine events. Every public call tries the lookup first and does nothing while
 * the scene is still missing.
 */
using TelmeRia.Shared.Slot.Counters;
using TelmeRia.Slot.Scene;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot236.Counters
{
    public class Slot236Counter : ICounter
    {
        private bool _isInitialized;
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly string _counterId;
        private AbstractTextRendererNode _text;
        private ControlNode _counter;

        public long CurrentValue
        {
            get; 
            private set;
        }

        public Slot236Counter(ISlotSceneProvider sceneProvider, string counterId)
        {
            _sceneProvider = sceneProvider;
            _counterId = counterId;
        }

        /// <summary>
        /// Caches the lookups on the first success. Returning false leaves every field unset, so a
        /// later call can retry.
        /// </summary>
        private bool TryInitialize()
        {
            if (_isInitialized)
            {
                return true;
            }
            if (_sceneProvider.SlotScene == null)
            {
                return false;
            }
            _counter = _sceneProvider.SlotScene.FindById<ControlNode>(_counterId);
            _text = _counter.FindById<AbstractTextRendererNode>("win_spins_text");
            _isInitialized = true;
            return true;
        }

        public void SetCount(long value)
        {
            if (!TryInitialize())
            {
                return;
            }
            // When the scene is missing, the method returns before this line, so CurrentValue
            // keeps its old value along with the text.
            CurrentValue = value;
            _text.TextRenderer.Text = CurrentValue.ToString();
        }

        public void Show()
        {
            if (!TryInitialize())
            {
                return;
            }
            _counter.PostStateMachineEvent("show");
        }

        public void Hide()
        {
            if (!TryInitialize())
            {
                return;
            }
            _counter.PostStateMachineEvent("default");
        }
    }
}
