/*
 * Wraps the scene nodes of the key tooltip and the info bubble, found by id once at construction,
 * and turns the component's calls into state machine events on those nodes. Button clicks are
 * re-raised as plain events, and Dispose removes those click handlers. Bubble show and hide return
 * tasks from the async state machine events, so callers can wait for the animation to finish.
 */
using System;
using System.Threading.Tasks;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot237.KeyIndicator
{
    internal class Slot237KeyProgressionIndicatorUi : IDisposable
    {
        public event Action ActivateClicked;
        public event Action BubbleCloseClicked;
        
        private AbstractNode _keyTooltip;
        private ButtonNode _keyActivateButton;
        private AbstractTextRendererNode _keysCounter;
        
        private AbstractNode _keyTooltipBubble;
        private ButtonNode _bubbleCloseButton;

        private const string KeyCounterShowName = "key_counter";
        private const string CharacterShowName = "character_show";

        public Slot237KeyProgressionIndicatorUi(GameComponent scene)
        {
            // The node ids must match the scene: the counter and activate button are searched
            // inside the tooltip, the close button inside the bubble.
            _keyTooltip = scene.FindById<AbstractNode>("keys_tooltip");
            _keyActivateButton = _keyTooltip.FindById<ButtonNode>("key_tooltip_btn");
            _keysCounter = _keyTooltip.FindById<AbstractTextRendererNode>("key_counter_txt");
            
            _keyTooltipBubble = scene.FindById<AbstractNode>("info_tooltip_buble");
            _bubbleCloseButton = _keyTooltipBubble.FindById<ButtonNode>("info_btn");
            
            _keyActivateButton.Clicked += OnActivateClicked;
            _bubbleCloseButton.Clicked += OnBubbleCloseClicked;
        }

        private void OnActivateClicked()
        {
            ActivateClicked?.Invoke();
        }

        private void OnBubbleCloseClicked()
        {
            BubbleCloseClicked?.Invoke();
        }
        
        public void LockActivateButton()
        {
            // Changes touchability only; visibility is handled by the hide and show state events.
            _keyActivateButton.SetIsTouchable(false);
        }

        public void UnlockActivateButton()
        {
            _keyActivateButton.SetIsTouchable(true);
        }

        public void HideActivateButton()
        {
            _keyActivateButton.PostStateMachineEvent("up");
            _keyActivateButton.PostStateMachineEvent("hide");
        }
        
        public void ShowActivateButton()
        {
            _keyActivateButton.PostStateMachineEvent("up");
            _keyActivateButton.PostStateMachineEvent("show");
        }

        public void HideTooltip()
        {
            // Hides both nodes directly through Hidden, independent of their state machines; the
            // component uses this during respins.
            _keyTooltip.Hidden = true;
            _keyTooltipBubble.Hidden = true;
        }
        
        public void ShowTooltip()
        {
            _keyTooltip.Hidden = false;
            _keyTooltipBubble.Hidden = false;
        }

        public void StartKeyCounterIdle()
        {
            // Enters the key counter state, then plays its idle animation.
            _keyTooltip.PostStateMachineEvent(KeyCounterShowName);
            _keyTooltip.PostStateMachineEvent("key_counter_idle");
        }
        
        public void StartCharacterIdle()
        {
            _keyTooltip.PostStateMachineEvent(CharacterShowName);
            _keyTooltip.PostStateMachineEvent("character_idle");
        }

        public void SetKeysCounterProgress(int current, int size)
        {
            // For example, current 3 and size 10 display 3/10.
            _keysCounter.TextRenderer.Text = $"{current}/{size}";
        }
        
        public void InitKeysIndicator(bool isKeyCounter)
        {
            _keyTooltip.PostStateMachineEvent(isKeyCounter ? KeyCounterShowName : CharacterShowName);
        }

        public void ShowKeyCounter()
        {
            // Posts the opposite show event first, then the wanted one; ShowCharacter does the
            // same in reverse.
            _keyTooltip.PostStateMachineEvent(CharacterShowName);
            _keyTooltip.PostStateMachineEvent(KeyCounterShowName);
        }
        
        public void ShowCharacter()
        {
            _keyTooltip.PostStateMachineEvent(KeyCounterShowName);
            _keyTooltip.PostStateMachineEvent(CharacterShowName);
        }
        
        public Task ShowBubbleAsync(string state)
        {
            // The text state is set on the child before the appear event, so the chosen text is in
            // place when the animation runs.
            _keyTooltipBubble.FindById<AbstractNode>("info_txt").PostStateMachineEvent(state);
            return _keyTooltipBubble.PostStateMachineEventAsync("appear");
        }
        
        public Task HideBubbleAsync()
        {
            return _keyTooltipBubble.PostStateMachineEventAsync("hide");
        }

        public void SwitchTooltip(bool isKeyCounter)
        {
            // Used on a denomination change, with transition events instead of the plain show
            // events used at init.
            _keyTooltip.PostStateMachineEvent(isKeyCounter ? "transition_to_key_counter" : "transition_to_character");
        }
        
        public void Dispose()
        {
            _keyActivateButton.Clicked -= OnActivateClicked;
            _bubbleCloseButton.Clicked -= OnBubbleCloseClicked;
        }
    }
}
