/*
 * Plays the animations of one hunter character scene, whose resource path has an index placeholder
 * filled per hunter. The four animations are looked up by name during component initialization.
 * Each async method passes one of them, with the caller's token, to StartActionAsync on the scene
 * object and returns that task.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Ui;

[DynamicSlotResource("slot/characters/slayer{0}/scene.object")]
internal class Slot272HunterUiControl : UiControl, ISlot272Character
{
    private AbstractIntervalAction _showAction;
    private AbstractIntervalAction _idleAction;
    private AbstractIntervalAction _winAction;
    private AbstractIntervalAction _loseAction;

    public AbstractNode Scene => this;
    
    public Slot272HunterUiControl(AbstractNode rootNode) : base(rootNode)
    {
    }

    protected override void InitializeComponents()
    {
        base.InitializeComponents();
        
        // The show animation is the one named "static". Calling any async method before
        // InitializeComponents runs would pass a null action.
        _showAction = _sceneObject.GetAnimation("static");
        _idleAction = _sceneObject.GetAnimation("idle");
        _winAction = _sceneObject.GetAnimation("win");
        _loseAction = _sceneObject.GetAnimation("lose");
    }

    public Task ShowAsync(CancellationToken token)
    {
        return _sceneObject.StartActionAsync(_showAction, token);
    }
    
    public Task IdleAsync(CancellationToken token)
    {
        return _sceneObject.StartActionAsync(_idleAction, token);
    }
    
    public Task WinAsync(CancellationToken token)
    {
        return _sceneObject.StartActionAsync(_winAction, token);
    }
    
    public Task LoseAsync(CancellationToken token)
    {
        return _sceneObject.StartActionAsync(_loseAction, token);
    }
}
