/*
 * Wires the slot-163 monster book to the shared market component. It binds the book button, the
 * tutorial arrow and the gem counter from the slot scene, and it opens the popup on click. It
 * creates a Slot163MonsterBookPopup initialized with the start-game data, request helper, config
 * and current gem count, and it sets the book button's state by whether the gems are enough to buy
 * a card.
 */
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon.Slot163;
using TelmeRia.Slot.SlotMarket;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace TelmeRia.Slot.Slot.Slot163.MonsterBook;

internal partial class Slot163MonsterBookComponent : BaseSlotMarketComponent
{
    private readonly Slot163Config _config;

    public Slot163MonsterBookComponent(ISlotMarketRequestHelper requestHelper, Slot163Config config)
        : base(requestHelper)
    {
        _config = config;
    }

    public override void Subscribe()
    {
        base.Subscribe();
        GameStateMachine.Stop.Entering += OnStopEntering;
    }

    public override void Unsubscribe()
    {
        // GameStateMachine can be null here, so the stop handler is detached only when it exists,
        // before the base unsubscribes.
        if (GameStateMachine != null)
        {
            GameStateMachine.Stop.Entering -= OnStopEntering;
        }

        base.Unsubscribe();
    }

    public override void SetUIElements()
    {
        MarketButton = MachineEnvironment.SlotScene.FindById<ButtonNode>("btn_book");
        MarketButton.Clicked += () => ShowMonsterBookPopup();
        Tutorial = MachineEnvironment.SlotScene.FindById<ControlNode>("tutorial_arrow");
        GemsText = MachineEnvironment.SlotScene.FindById<AbstractTextRendererNode>("gems_count");
    }

    protected override async Task<BaseSlotMarketPopup> CreateMonsterBookPopup(StartGameResponse startGame)
    {
        var instance = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<Slot163MonsterBookPopup>();
        instance.PostInitialize(startGame, MachineEnvironment, RequestHelper, _config, GemsCount);
        return instance;
    }

    protected override void UpdateBookButton()
    {
        // "up2" is the button state when a card is affordable, and "up" is the state otherwise.
        MarketButton.PostStateMachineEvent(RequestHelper.IsEnoughGemsToBuyCard(GemsCount) ? "up2" : "up");
    }
}
