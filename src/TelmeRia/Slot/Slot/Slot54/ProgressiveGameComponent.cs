/*
 * Base for a progressive bonus game that opens a ProgressiveGame popup and reports its result.
 * Subclasses implement the empty PrepareToShow and Start hooks and call Show. Show resets the win,
 * creates the popup game, announces it through the event aggregator and starts it. The first
 * selection requests the result through the scatter request delegate and records the prize. Ending
 * the game raises OnGameEnded and then sends popup-closed and win events.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Components;
using Slots.Common;
using Slots.Common.Machines;
using System;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot54
{
	public abstract class ProgressiveGameComponent : IDisposable
	{
		protected GameComponent _gameScene;
		protected ProgressiveGame _progressiveGame;
		protected LoadContext.ScatterGameRequestAsync MiniGameRequestAsync;

		public bool IsPrepared { get; protected set; }

		public Action OnGameEnded;

		private readonly SlotUiControlFactory _controlFactory;
		protected readonly IResourceFactory _resourceFactory;

		protected readonly IEventAggregator _eventAggregator;

		/// <summary>
		/// _coins is the base win shown in the popup. _win is the awarded prize, truncated to whole
		/// coins.
		/// </summary>
		protected double _coins;
		protected long _win;

		public ProgressiveGameComponent(SlotUiControlFactory controlFactory, IResourceFactory resourceFactory, GameComponent gameScene, LoadContext.ScatterGameRequestAsync miniGameRequestAsync, IEventAggregator eventAggregator)
		{
			_controlFactory = controlFactory;
			_resourceFactory = resourceFactory;
			_gameScene = gameScene;
			MiniGameRequestAsync = miniGameRequestAsync;
			_eventAggregator = eventAggregator;
		}

		public virtual void PrepareToShow()
		{
		}

		protected virtual void Show()
		{
			_win = 0;
			_progressiveGame = new ProgressiveGame( _controlFactory);
			_progressiveGame.Create(_resourceFactory, _coins);
			// OnEnded is subscribed before the close handler below, so OnGameEnded and the win
			// event are raised before the popup closes and the completion source completes.
			_progressiveGame.OnEnded += OnEnded;
			_progressiveGame.OnSelection += OnSelection;

			// The completion source is handed to the popup event and finished only when the game
			// ends.
			TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();


			_eventAggregator.SendMessageAsync<SlotEvents.PopupIsOpened>();
			_eventAggregator.SendMessageAsync(new SlotEvents.ShowPopupV3Event(_progressiveGame.Popup, tcs));

			_progressiveGame.OnEnded += () =>
			{
				_progressiveGame.Popup.Close();
				tcs.TrySetResult(true);
			};



			_progressiveGame.Start();

			// Clearing IsPrepared lets the next near-full meter prepare the game again.
			IsPrepared = false;
		}


		public virtual void Start(double coins)
		{
		}

		protected async void OnSelection(int selection)
		{
			// Unsubscribes before awaiting, so only the first selection sends a request.
			_progressiveGame.OnSelection -= OnSelection;
			Core.ReelNetAPI.ScatterResponse scatterResponse = await MiniGameRequestAsync(selection);
			// With a null response no result is shown and _win stays 0 from Show.
			if (scatterResponse == null)
			{ return; }

			_progressiveGame.ShowResults(scatterResponse, selection);

			_win = (long)scatterResponse.ProgressivePrize;

		}
		protected virtual void OnEnded()
		{
			if (OnGameEnded != null)
			{
				OnGameEnded();
			}
			_eventAggregator.SendMessageAsync<SlotEvents.PopupIsClosed>();
			// The win event carries the prize from OnSelection, or 0 if no result was received.
			_eventAggregator.SendMessageAsync(new SlotEvents.Win(_win, 0));
		}

		public virtual void Dispose()
		{
			if (_progressiveGame != null)
			{
				_progressiveGame.Dispose();
				_progressiveGame = null;
			}
			OnGameEnded = null;
			_gameScene = null;
			MiniGameRequestAsync = null;
		}
	}
}
