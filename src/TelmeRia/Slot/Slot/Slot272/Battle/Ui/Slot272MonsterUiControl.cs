/*
 * Plays one monster character scene, whose resource path carries an index placeholder. Show, idle
 * and lose animations are fetched by name in OnInitialize and played through the character async
 * methods. WinAsync returns an already completed task, because no win animation is fetched for
 * monsters. Separately, the Monster1_* methods send named events to the state machine of the child
 * control node "monster1", which InitializeComponents resolves.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Ui;

[DynamicSceneResource("game272/slot/characters/monster{0}/scene.object")]
public class Slot272MonsterUiControl : UiControl, ISlot272Character
{
    /// <summary>
    /// Event names for the monster1 state machine. The Monster1_* methods send the same strings as
    /// literals rather than using these constants.
    /// </summary>
    public static class States
    {
        public const string Default = "default";
        public const string Static = "static";
        public const string Idle = "idle";
        public const string Lose = "lose";
    }

    private AbstractIntervalAction _showAction;
    private AbstractIntervalAction _idleAction;
    private AbstractIntervalAction _loseAction;

    protected ControlNode _monster1;

    public AbstractNode Scene => this;

    public Slot272MonsterUiControl(AbstractNode rootNode) : base(rootNode)
    {
    }

    protected override void OnInitialize()
    {
        base.OnInitialize();
        
        _showAction = _sceneObject.GetAnimation("static");
        _idleAction = _sceneObject.GetAnimation("idle");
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
        return Task.CompletedTask;
    }
    
    public Task LoseAsync(CancellationToken token)
    {
        return _sceneObject.StartActionAsync(_loseAction, token);
    }

    public void Monster1_Default()
    {
        _monster1.StateMachine.SendEvent("default");
    }
    
    public void Monster1_Static()
    {
        _monster1.StateMachine.SendEvent("static");
    }
    
    public void Monster1_Idle()
    {
        _monster1.StateMachine.SendEvent("idle");
    }
    
    public void Monster1_Lose()
    {
        _monster1.StateMachine.SendEvent("lose");
    }
    
    /// <summary>
    /// _monster1 is resolved here, before base initialization, so any Monster1_* call needs this to
    /// have run first.
    /// </summary>
    protected override void InitializeComponents()
    {
        _monster1 = _sceneObject.FindById<ControlNode>("monster1");
        
        base.InitializeComponents();
    }
}
