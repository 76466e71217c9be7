/*
 * Implements a pick-style minigame plugin that turns server bonus responses into the round
 * messages the minigame engine plays. The start message takes its pick count from the first icon.
 * Restore rebuilds every cell opened so far. Each pick response yields a reveal message, then
 * either one dim message per unopened cell and a jump to the last round, or a message with the
 * picks left. _selectedIds gathers opened cells across restore and every response, so the final
 * reveal skips them. _bigWinShowed allows only one fuel state. Round 0 sends the player on to
 * round 1, either when its default state exits or when skipBtn is clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia;
using TelmeRia.Slot.Events.TopPanelEvents;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
namespace TelmeRia.Minigame.Minigame
{
	public class MiniGame3 : MiniGamePluginV3.MiniGamePluginV3
	{
		/// <summary>
		/// Serves twice: it is the range of the 1-in-5 random draw for a fuel dim, and the count of
		/// dimmed cells at which fuel is forced.
		/// </summary>
		private const int MaxNotSelectedIndex = 5;

		private readonly IDispatcher _dispatcher;

		/// <summary>
		/// Set once a fuel cell has appeared, from a zIcon response or a fuel_dim; after that every
		/// dim stays plain.
		/// </summary>
		private bool _bigWinShowed;
		private bool _onNextRoundClicked;
		/// <summary>
		/// Opened cell positions, including zIcon positions, so the dim loop never reveals them
		/// again.
		/// </summary>
		private readonly List<int> _selectedIds  = new List<int>();

		/// <summary>
		/// Holds 3 until InitializeStartMessage replaces it; OnNextRound sends it on to round 1.
		/// </summary>
		private int _picks = 3;
		private readonly string[] _tooltipTextes = {"text_0", "text_1", "text_4" };
		private Random _random = new Random();

		public MiniGame3(IGameService gameService, MinigameStartParams startParams, IDispatcher dispatcher, SlotsGame game)
			: base(3, gameService, startParams, game)
		{
			_dispatcher = dispatcher;
		}

		protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
		{
			// If icons is empty, FirstOrDefault gives the numeric default, so picks becomes 0.
			_picks = (int)bonusMessage.icons.FirstOrDefault();
			//своё значение порядка пиков
			initMessage.SetValue("Picks", _picks);
			//порядок пиков, передаёться напрямую без парсинга
			initMessage.Picks = _picks;
			base.InitializeStartMessage(initMessage, bonusMessage);
		}

		public override void Start()
		{
			base.Start();
			EventAggregator.SendMessageAsync(new TopPanelVisible(false));
		}

		public override void Stop()
		{
			base.Stop();
			EventAggregator.SendMessageAsync(new TopPanelVisible(true));
		}

		protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
		{
			// Restore message (Custom+7) that redraws all previously opened cells at once.
			var creationMessage = new RoundMessage(MessageResult.Custom)
			{
				Result =  (MessageResult.Custom + 7)
			};
			var selectedIds = new List<int>();                // выбранных идов
			var selectedValues = new List<int>();
			var selectedStates = new List<string>();
			if (bonusMessage.icons != null)
			{
				selectedIds.AddRange(bonusMessage.icons.Select(i => (int) i));
				selectedValues.AddRange(bonusMessage.values);
			}
			// With the default -1 there is no fire cell, and every restored cell gets "pick".
			var fireIndex = bonusMessage.GetAdditionalValue("FIREID", -1);

			if (bonusMessage.zIcons != null && bonusMessage.zIcons.Count > 0)
			{
				foreach (var zIcon in bonusMessage.zIcons)
				{
					selectedIds.Add(zIcon.position);
					selectedValues.Add(zIcon.value);
				}
			}

			foreach (var id in selectedIds)
			{
				if (fireIndex > -1 && id == fireIndex)
				{
					selectedStates.Add("fuel");
				}
				else
				{
					selectedStates.Add("pick");
				}
			}
			// Seeds the shared list, so a later final reveal skips the restored cells.
			_selectedIds.AddRange(selectedIds);
		
			creationMessage.SetValue("selectedIndexes", selectedIds);
			creationMessage.SetValue("selectedValues", selectedValues);
			creationMessage.SetValue("selectedStates", selectedStates);
			creationMessage.SetValue("totalWin", bonusMessage.amount);

			// Picks left are max minus level; for example, max 3 and level 1 give 2.
			var picks = bonusMessage.bonusMaxLevel - bonusMessage.bonusLevel;
			creationMessage.Picks = (int)picks;

			RestoreMessages.Add(creationMessage);

		
			var message = new RoundMessage(MessageResult.Custom)
			{
				Result = (MessageResult.Custom + 8),
				Picks = bonusMessage.bonusMaxLevel - (int)bonusMessage.bonusLevel
			};

			// Restore resumes straight in round 1, with no start animation.
			return new NextRoundMessage(1, message)
			{
				PlayStartAnimation = false
			};
		}

		/// <summary>
		/// An iterator, so the updates to _selectedIds and _bigWinShowed happen only as the engine
		/// enumerates the messages.
		/// </summary>
		protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, 
			int localSelection)
		{
			var random = new Random();
			var selectionArgs = GetSelectionArgs(response.userSelection);

			// проверяем, не является ли ответ - ответом с огньком
			var isZIcon = response.zIcons.Count > 0;

			// A zIcon response has already shown the fuel cell, so the later dims cannot add
			// another.
			if (isZIcon)
			{
				_bigWinShowed = true;
			}

			var responseMessage = new RoundMessage(MessageResult.Custom)
			{
				Result = isZIcon ?  (MessageResult.Custom + 4) : (MessageResult.Custom + 2),
				SelectionArgs = selectionArgs
			};

			_selectedIds.Add(response.userSelection);
			List<int> additionalIndexes = new List<int>();
			List<int> additionalValues = new List<int>();
			if (response.zIcons.Count > 0)
			{
				foreach (var zIcon in response.zIcons)
				{
					additionalIndexes.Add(zIcon.position);
					_selectedIds.Add(zIcon.position);
					additionalValues.Add(zIcon.value);
				}

				responseMessage.SetValue("addId", additionalIndexes);
				responseMessage.SetValue("addValue", additionalValues);
			}

			// Next(0,3) returns 0 to 2, so it picks one of the three tooltip keys.
			responseMessage.SetValue("tooltipText", _tooltipTextes[random.Next(0,3)]);

			responseMessage.SetValue("selectedId", response.userSelection);
			responseMessage.SetValue("selectedValue", response.levelAmount);
			responseMessage.SetValue("totalWin", response.amount);

			var pics = response.bonusMaxLevel - response.bonusLevel; // response.bonusLevel - та, которую выбираем
			responseMessage.Picks = (int)pics;

			yield return responseMessage;


			// In the InProgress state it reveals the remaining cells and finishes. In any other
			// state it only reports the picks left.
			if (BonusGameState == BonusState.InProgress) // нет сообщения спин после завершения бонуска
			{
				var dimsCount = 0;

				
				for (int i = 0; i < response.icons.Count; i++)
				{
					//не показываем - выбранную
					if (_selectedIds.Contains(i))
					{
						continue;
					}

					// Counts only unopened cells. With selected {0,4}, cells 1,2,3,5,6 are dimmed,
					// and the fifth, cell 6, gets lastShip set to true.
					dimsCount++;
					yield return GetFinalMessage(response, selectionArgs, i, dimsCount == MaxNotSelectedIndex);
				}
				
				//по какой то ошибке вручную выбрасываем очередь сообщений
				StopMessagesQueue(isStop:true);
				// The queue is stopped and cleared before the jump to the last round with the
				// finish message.
				ClearMessagesQuery();
				yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, GetFinishMessage(response));
			}
			else
			{
				var message = new RoundMessage(MessageResult.Custom)
				{
					Result = (MessageResult.Custom + 9),
					Picks = (int)pics     
				};
				// "one_pick" is used when one pick or fewer remains.
				message.SetValue("tooltipState", pics > 1 ? "default" : "one_pick");

				yield return message;
			}
		}

		private IMessageCore GetFinalMessage(BonusLevelResponse response, SelectionEventArgs selectionArgs, 
			int id, bool lastShip)
		{
			var message = new RoundMessage(MessageResult.Custom)
			{
				Result = (MessageResult.Custom + 6),
				SelectionArgs = selectionArgs
			};

			List<int> dimIds = new List<int>();
			List<float> dimValues = new List<float>();

			dimIds.Add(id);
			dimValues.Add(response.icons[id]);

			var state = "dim";
			// | binds tighter than &&, so this reads (draw==0 | lastShip) && !_bigWinShowed. The
			// non-short-circuit | always consumes a random draw.
			if ( (_random.Next(MaxNotSelectedIndex) == 0) | lastShip && !_bigWinShowed)
			{
				state = "fuel_dim";
				_bigWinShowed = true;
			}

			message.SetValue("dim_states", state);
			message.SetValue("dimIds", dimIds);
			message.SetValue("dimValues", dimValues);

			return message;
		}

		protected override void OnRoundReady(object sender, RoundReadyEventArgs e)
		{
			switch (MiniGameEngine.CurrentRoundIndex)
			{
				// The default state exiting and the skip button both lead to OnNextRound; the
				// button is looked up on the game thread.
				case 0:
					var popup = MiniGameEngine.CurrentRound.Scene;
					var state = ((AbstractState)popup.GetStateMachine()).FindStateById("default");
					if (state != null)
					{
						state.Exited += OnNextRound;
					}

					_dispatcher.ToGameThreadAsync(() =>
					{
						var button = popup.FindById<ButtonNode>("skipBtn");
						if (button != null)
						{
							button.Clicked += OnNextRound;
						}
					});
					break;
				// playBtn sends "hide" to the startPopup state machine.
				case 1: 
					var game = MiniGameEngine.CurrentRound.Scene;
					var buttonBtn = game.FindById<ButtonNode>("playBtn");
					var controlNode = game.FindById<ControlNode>("startPopup");
					buttonBtn.Clicked += () => controlNode.StateMachine.SendEvent(new ParamEvent<string>("hide"));
					break;

			}
		}

		private void OnNextRound()
		{
			// The state exit and the skip button can both fire, so only the first call sends the
			// message to round 1.
			if (_onNextRoundClicked)
			{
				return;
			}
			_onNextRoundClicked = true;

			//данные в последнем сообщении раунда - не меняем
			//в превьюшке - входные данные последнего раунда + результат финиша
			var response = new NextRoundMessage(1,
				new RoundMessage(MessageResult.Custom) {Picks = _picks});

			// Moves the engine to round 1, carrying the pick count stored at start.
			MiniGameEngine.ProceedMessage(response, false);
		}

		protected override IRoundMessage GetFinishMessage(BonusLevelResponse response, string formula = null)
		{
			var message = new RoundMessage(MessageResult.Custom);

			if (string.IsNullOrEmpty(formula))
			{
				// Builds "multiplier X bet = win"; for example, win 500 and bet 10 give the parts
				// 50, 10 and 500.
				formula = (response.totalWin/response.totalbet).ToCommaSeparatedString() + " X " +
				          response.totalbet.ToCommaSeparatedString() + " = " + response.totalWin.ToCommaSeparatedString();
			}
			message.SetValue("FinishFormula", formula);

			// The total win is shown with a "$ " prefix.
			message.SetValue("TotalWinResult",  "$ " + response.totalWin.ToCommaSeparatedString());
			
			return message;
		}
	}
}
