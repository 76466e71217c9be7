/*
 * Relays clicks on a scene button to its own Pressed event. The button node is found by the
 * configured node name only on first use, not at construction. ListenButton attaches the click
 * handler once, guarded by a flag, and StopListenButton detaches it and clears the flag.
 */
using System;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot290.Config.FeatureBet;
using Monosyne.Scene.V3.Widgets;

namespace TelmeRia.Slot.Slot.Slot290.FeatureBet;

public class Slot290FeatureBetIndicatorButton : ISlot290FeatureBetIndicatorButtonListener
{
    private readonly Lazy<ButtonNode> _indicatorButton;
    private bool _subscribed;

    public event Action Pressed;

    public Slot290FeatureBetIndicatorButton(ISlotSceneProvider slotSceneProvider,
        ISlot290IndicatorButtonConfig buttonConfig)
    {
        // The scene lookup is deferred until the first ListenButton or StopListenButton call.
        _indicatorButton =
            new Lazy<ButtonNode>(() => slotSceneProvider.SlotScene.FindById<ButtonNode>(buttonConfig.IndicatorButtonNodeName));
    }

    public void ListenButton()
    {
        // The flag stops repeated calls from attaching the handler more than once, which would
        // raise Pressed several times per click.
        if (!_subscribed)
        {
            _indicatorButton.Value.Clicked += ButtonPressed;
        }

        _subscribed = true;
    }
    
    public void StopListenButton()
    {
        _indicatorButton.Value.Clicked -= ButtonPressed;
        _subscribed = false;
    }

    private void ButtonPressed()
    {
        Pressed?.Invoke();
    }
}
