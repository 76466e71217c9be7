/*
 * Runs a wheel bonus round. A spin button click sends a selection request, and each server
 * response becomes round messages whose timed actions spin the wheel onto a sector matching the
 * won prize. The round then either fills one jackpot panel gauge or, for the dual prize, animates
 * all non-mega panel amounts. Five jackpot panel items are created when the start message is
 * handled and bound to scene nodes during Initialize, so that order must hold. The mega jackpot
 * amount comes from jackpot update events and, on a mega win, from a jackpot win request whose
 * prize is added to the server balance. A dual flag read from the response icons decides whether
 * dual sectors stay available on the wheel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ReelsEngine.Animation.Framework;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components.AssetEntities.Sprite;
using Monosyne.Components.Nodes;
using Monosyne.Ext;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Shared.Minigame;
using TelmeRia.Shared.Slot.Wheel;
using TelmeRia.Slot.Events.Jackpot;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines.Core;
using Slots.Common.Slot;
using Slots.Common.Utils;
using TelmeRia.Slot.Wheel;
using TelmeRia.Slot.SlotCommon.Slot190;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Scene.V3;
using TelmeRia.Wheel190;
using V2 = ReelsEngine.Animation.Framework;
using MinigameEngine.Infrastructure.Messaging;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Core.Widgets;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Minigame;

namespace TelmeRia.Minigame.Minigame.MiniGame190
{
  public class WheelMiniGame190 : MiniGamePluginV3<BonusLevelResponse<Slot190BonusPrizeMessage>, Slot190Config>,
    IListener<JackpotUpdateEvent>
  {
    /// <summary>
    /// The last panel index is the mega jackpot, so loops over server prize amounts stop before it.
    /// </summary>
    private const int JackpotCount = 5;
    private const int MegaJackpotId = 4;
    /// <summary>
    /// Icon id marking a dual win; it is compared with the last win id and also searched among all
    /// icons.
    /// </summary>
    private const int DualJackpotMessageId = 9;
    private const string IncrementActionKey = "Increment";
    private const string UpActionKey = "Up";
    private const string SpinButtonName = "spin_btn";
    private const string SpinButtonStateName = "spin_btn_state";

    private readonly IGameSession _gameSession;
    private IWheelController _wheelController;
    private IWheelNameConvention _wheelNameConvention;
    private readonly Random _random = new Random();
    private AbstractNode _wheel;
    private ButtonNode _button;
    private AbstractNode _buttonState;
    /// <summary>
    /// Filled by InitializeStartMessage and bound to scene nodes later; each item's list index
    /// equals the id given to its constructor.
    /// </summary>
    private readonly IList<Minigame190JackpotPanelItem> _jackpotPanels = new List<Minigame190JackpotPanelItem>();
    private ActionLauncher _actionLauncher;
    private bool _isDual;
    /// <summary>
    /// Wheel sectors whose index is in the configured dual list, built once and used to pick a
    /// landing sector on a dual win.
    /// </summary>
    private IList<IWheelSector> _dualJackpotSectors;


    public WheelMiniGame190(IGameService gameService, IGameSession gameSession, Slots.Common.Machines.MinigameStartParams startParams, SlotsGame slotsGame)
      : base(startParams.SubGameId, gameService, startParams, slotsGame)
    {
      _gameSession = gameSession;
    }


    // definit le comportement principal
    public override void Initialize()
    {
      base.Initialize();
      _wheelNameConvention = new Slot190WheelNameConvention();

      // Reads _jackpotPanels by index 0 to 4, so InitializeStartMessage must already have added
      // the five items.
      InitializeJackpotPanelItems();

      var scene = MiniGameEngine.CurrentRound.Scene;
      _wheel = scene.FindById<AbstractNode>(_wheelNameConvention.WheelName);
      _actionLauncher = new ActionLauncher(SlotsGame.FramePulse);
      _button = scene.FindById<ButtonNode>(SpinButtonName);
      _buttonState = scene.FindById<AbstractNode>(SpinButtonStateName);
      _button.Clicked += OnSpinButtonClicked;
      _wheelController = CreateWheelController();

      // Relies on the controller having been initialized in CreateWheelController so that Sectors
      // is populated.
      _dualJackpotSectors = _wheelController.Sectors.Where(i => CustomConfig.BonusWheelConfig.DualJackpotSectors.Contains(i.Index)).ToList();

      // _isDual is only set from a response by SetDualFlag, so this hides the dual sector only
      // when a response already carried the dual icon.
      if (_isDual)
        HideDualSector();
    }


    public override void Stop()
    {
      // Unregisters the jackpot update listener added in InitializeStartMessage.
      EventAggregator.RemoveListener(this);
      base.Stop();;
    }


    private void InitializeJackpotPanelItems()
    {
      var scene = MiniGameEngine.CurrentRound.Scene;

      for (var i = 0; i < JackpotCount; ++i)
      {
        var jackpotPanel = _jackpotPanels[i];
        jackpotPanel.PanelObject = scene.FindById<ControlNode>(string.Format(_wheelNameConvention.WheelSectorPattern, i));
        jackpotPanel.PanelTextObject = scene.FindById<BitmapTextNode>(string.Format(_wheelNameConvention.WheelSectorTextName, i));
        // The animation node is searched under the panel node, using the sector pattern followed
        // by an _add suffix.
        jackpotPanel.PanelAnimObject = jackpotPanel.PanelObject.FindById<ControlNode>(string.Format(_wheelNameConvention.WheelSectorPattern + "_add", i));
        // Re-applies the item's current amount now that its text node is bound.
        jackpotPanel.SetWinAmount(jackpotPanel.WinAmount);
      }
    }


    private void UpdateItemsWinAmount(BonusLevelResponse response)
    {
      // Only the first four panels take server prizes; amounts are truncated toward zero, so
      // 1234.9 becomes 1234.
      for (var i = 0; i < MegaJackpotId; ++i)
        _jackpotPanels[i].SetWinAmount(Convert.ToInt64(Math.Truncate(response.bonusGamePrizes[i])));
    }


    private IWheelController CreateWheelController()
    {
      var controller = new Minigame190WheelControllerFacade(SlotsGame.FramePulse,
        CustomConfig.BonusWheelConfig,
        MiniGameEngine.CurrentRound.Scene,
        _wheelNameConvention,
        CustomConfig.BonusWheelSectorConfig
      );
      // Initialized before returning so Sectors can be filtered right after creation.
      controller.Initialize();
      return controller;
    }
    
    
    private void OnSpinButtonClicked()
    {
      // Disabling first blocks repeated clicks until an Up action re-enables the button; 0 is the
      // selection sent.
      SetButtonEnabled(false);
      SendSelectionRequestAsync(0);
    }


    protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse<Slot190BonusPrizeMessage> response)
    {
      // Lets the mega panel follow live jackpot updates; removed again on a mega win or in Stop.
      EventAggregator.AddListener(this, default(System.Nullable<bool>));

      for (int i = 0; i < JackpotCount; i++)
      {
        var item = new Minigame190JackpotPanelItem(i, 3, 0, 1000);
        _jackpotPanels.Add(item);
      }

      UpdateItemsWinAmount(response);
    }


    protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse<Slot190BonusPrizeMessage> response)
    {
      // The dual flag must be known before the restore messages are built, since the dual message
      // is added only when it is set.
      SetDualFlag(response);

      var msg = new RoundMessage(MessageResult.Restore);
      var initMsg = new RoundMessage(MessageResult.InitRound);
      InitializeStartMessage(initMsg, response);

      // Each won icon below 5 is mapped to its prize message, incrementing that message's jackpot
      // gauge; e.g. icons 1, 1, 9 increment one gauge twice and skip the dual icon 9.
      foreach(var icon in response.icons.Where(i => i < JackpotCount))
      {
        var message = response.GetPrizeMessage<Slot190BonusPrizeMessage>(m => m.id == icon);
        _jackpotPanels.First(i => i.JackpotId == message.jackpotId).Increment();
      }

      // Only panels with at least one filled item are restored, as parallel lists of jackpot ids
      // and fill counts.
      var itemsToFill = _jackpotPanels.Where(i => i.FilledItems > 0).ToList();
      msg.SetValue("items", itemsToFill.Select(i => i.JackpotId).ToList());
      msg.SetValue("values", itemsToFill.Select(i => i.FilledItems).ToList());
      RestoreMessages.Add(msg);

      // A restored dual win uses the static_added state and starts no update animation.
      if(_isDual)
        RestoreMessages.Add(CreateAddDualMessage(response, true));

      return new NextRoundMessage(0, initMsg); ;
    }


    // conversion vers format internal (track of the animation)
    protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse<Slot190BonusPrizeMessage> response, int localSelection)
    {
      SetDualFlag(response);

      var isDualWin = IsDualWin(response);

      // Messages are yielded lazily, so the wheel only starts when the caller enumerates the first
      // message.
      yield return CreateRotateMessage(response, isDualWin);

      if(isDualWin)
        yield return CreateAddDualMessage(response);
      else
        yield return CreateWinMessage();

      // When the state is Continue, a finish message and the round showing the total win follow.
      if (BonusGameState == BonusState.Continue)
      {
        yield return new RoundMessage(MessageResult.Finish);
        yield return CreateFinishMessage();
      }
    }


    private IMessageCore CreateRotateMessage(BonusLevelResponse response, bool isDualWin)
    {
      // si le jackpot win est le mega jackpot
      if (IsMegaJackpotWin(response))
      {
        // on remove le jackpot pour ne pas recevoir l'event ici plus tard
        EventAggregator.RemoveListener(this);

        // Not awaited; the jackpot prize request completes on its own while the rotate message is
        // returned.
        TryGetMegaJackpotAsync(response); 
      }

      var winId = response.GetLastWinIdFromIcons();
      // A dual win lands on a random dual sector; otherwise on a random sector whose content type
      // equals the last win id.
      var sector = isDualWin ? GetRandomDualSector() : GetRandomSector(winId);
      _wheelController.Start(sector);

      // The wheel is already started; the StartWheel action only holds the round for the spin's
      // full length.
      return new RoundMessage(MessageResult.Any)
      {
        DynamicActions =
          {
            {
              "StartWheel", // action name
              BuildWheelAction()
            }
          }
      };
    }


    private AbstractIntervalAction BuildWheelAction()
    {
      var config = CustomConfig.BonusWheelConfig;
      var pause = config.RotationDuration / 2 * 100;
      // Empty action whose only role is to last as long as acceleration, rotation and deceleration
      // plus the extra pause.
      return new EmptyIntervalAction(config.AccelerateDuration + config.RotationDuration + config.DecelerateDuration + pause);
    }


    // demande d'augmenter les jauges
    private IMessageCore CreateWinMessage()
    {
      var msg = new RoundMessage(MessageResult.Win);

      // The stop sector's content type serves as jackpot id, so it must match a panel's JackpotId
      // or First throws.
      var jackpotId = _wheelController.StopSector.Content.ContentType;
      var panel = _jackpotPanels.First(i => i.JackpotId == jackpotId);
      msg.DynamicActions.Add(IncrementActionKey, panel.GetIncrementAction());
      msg.DynamicActions.Add(UpActionKey, CreateUpAction());
      return msg;
    }


    private IMessageCore CreateAddDualMessage(BonusLevelResponse response, bool restored = false)
    {
      var smallWinMsg = new RoundMessage(MessageResult.Add);

      var state = restored ? "static_added" : "win";

      // For a live dual win, panel updates run only once the wheel has stopped, followed by the Up
      // action.
      if (!restored)
        _wheelController.WaitStopAsync().ContinueWith(t =>_actionLauncher.StartActionAsync(
          new SequenceInterval(CreateUpdateAction(response), CreateUpAction())
        ));

      smallWinMsg.SetValue("state", state);
      return smallWinMsg;
    }


    private AbstractIntervalAction CreateUpdateAction(BonusLevelResponse response)
    {
      var actions = new List<AbstractIntervalAction>();
      var duration = 0;

      // Walks panels 3 down to 0, skipping the mega panel, each start delayed by half the
      // durations before it; 1000 ms actions start at 0, 500, 1000 and 1500 ms.
      for(int i = JackpotCount - 2; i >= 0; --i) // on ne prend pas le mega jackpot en compte
      {
        var action = _jackpotPanels[i].GetUpdateAction((long)response.bonusGamePrizes[i]);

        actions.Add(new SequenceInterval(
            new EmptyIntervalAction(duration),
            action
          )
        );

        duration += (int)action.DurationInMilliseconds / 2; // on prend pas la fin de l'anim
      }

      // All delayed updates run in parallel, and the dual sector is hidden only after the longest
      // one ends.
      return new SequenceInterval(
        new ParallelInterval(actions),
        new FuncIntervalAction(HideDualSector)
      );
    }


    private void HideDualSector()
    {
      _wheel.PostStateMachineEvent("dual_hide");
    }


    // creation du message de fin
    private IMessageCore CreateFinishMessage()
    {
      var winMsg = new RoundMessage(MessageResult.InitRound);
      // Takes the first panel marked as won; First throws if none is.
      var winJackpotItem = _jackpotPanels.First(i => i.IsWin);
      winMsg.SetValue("TotalWin", winJackpotItem.WinAmount.ToCommaSeparatedString());
      // ShareTotalWin gets the raw amount while the message carries the comma separated text.
      ShareTotalWin = winJackpotItem.WinAmount;
      // Jumps to the last round to show the total.
      return new NextRoundMessage(MiniGameEngine.LastRoundIndex, winMsg);
    }


    private void SetButtonEnabled(bool value)
    {
      ((Monosyne.Components.GameComponent)_button).SetIsTouchable(value);
      // The state node mirrors touchability through up and down events.
      _buttonState.PostStateMachineEvent(value ? "up" : "down");
    }


    private AbstractIntervalAction CreateUpAction()
    {
      // Re-enables the button only when the bonus is not in Continue state; otherwise a zero
      // length action fills the sequence slot.
      return BonusGameState != BonusState.Continue ?
        (AbstractIntervalAction)new FuncIntervalAction(() => SetButtonEnabled(true)) :
        (AbstractIntervalAction)new EmptyIntervalAction(0);
    }


    private async void TryGetMegaJackpotAsync(SpinGameResponse response)
    {
      var jackpotEvent = new JackpotGetWinEvent(response.jackpotToken);
      EventAggregator.SendMessage(jackpotEvent);

      // The event carries a task completed by whoever handles the request, and the prize is read
      // only after it.
      await jackpotEvent.Task;

      var win = Convert.ToInt64(Math.Truncate(jackpotEvent.Prize));
      // The prize is added locally to the current server balance and shown on the mega panel.
      var balance = _gameSession.ServerBalance.Balance + win;
      _jackpotPanels[MegaJackpotId].SetWinAmount(win);
      _gameSession.ServerBalance.Update(balance);
    }


    private bool IsDualWin(BonusLevelResponse response)
    {
      return response.GetLastWinIdFromIcons() == DualJackpotMessageId;
    }


    private bool IsMegaJackpotWin(BonusLevelResponse response)
    {
      // A mega win needs both the mega id as last win id and a Continue bonus state.
      return response.GetLastWinIdFromIcons() == MegaJackpotId && response.GetBonusState() == BonusState.Continue;
    }


    private void SetDualFlag(BonusLevelResponse response)
    {
      _isDual = response.icons.Any(i => i == DualJackpotMessageId);
    }


    private IWheelSector GetRandomDualSector()
    {
      // The upper bound of Random.Next is exclusive, so every dual sector can be chosen; the list
      // must not be empty.
      return _dualJackpotSectors[_random.Next(0, _dualJackpotSectors.Count)];
    }


    // winid etant la position dans le tableau et pas l'identifiant en lui meme
    // on table sur le fait qu'il existe un secteur par jackpot dans la roue
    private IWheelSector GetRandomSector(int jackpotId)
    {
      var sectors = _wheelController.Sectors.Where(i => i.Content.ContentType == jackpotId).ToList();

      if(!_isDual) // on retire les sectors dual puisqu'il est affiche en permanence
        sectors = sectors.Where(i => !CustomConfig.BonusWheelConfig.DualJackpotSectors.Contains(i.Index)).ToList();

      // At least one sector must remain after filtering, since Next(0, 0) returns 0 and indexing
      // an empty list throws.
      return sectors[_random.Next(0, sectors.Count)];
    }


    // on retourne la bonne config
    protected override string GetConfigFileName()
    {
      return "bonus/wheelconfig.xml";
    }


    public void Handle(JackpotUpdateEvent message)
    {
      // Only the first prize in the event is used, and only for the mega panel.
      _jackpotPanels[MegaJackpotId].SetWinAmount(Convert.ToInt64(message.Prizes[0]));
    }
  }
}
