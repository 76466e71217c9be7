/*
 * Wraps the progressive bonus popup and the message queue that drives its screens. Create must be
 * called first; it builds the popup, forwards its item selection and back button to the
 * OnSelection and OnEnded events, and sets up a QueueExecuterMessager from an executor XML. Start
 * sends an opening "Any" message with the base win. ShowResults sends a "Win" message describing
 * every item and the chosen multiplier.
 */
using ZALVETIA.Common.UserInterface.Popups;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.ScatterGame;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne;
using Monosyne.Components;
using Slots.Common.Machines;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot54
{
	public class ProgressiveGame : IDisposable
	{
		private readonly SlotUiControlFactory _slotUiControlFactory;

		public Slot54ProgressPopup Popup { get; set; }

		/// <summary>
		/// The events start with empty handlers, so invoking them needs no subscribers until
		/// Dispose sets them to null.
		/// </summary>
		public event Action<int> OnSelection = (a) => { };
		public event Action OnEnded = () => { };

		protected QueueExecuterMessager _queueExecuterMessager;
		private double _baseWin;

		public ProgressiveGame(SlotUiControlFactory slotUiControlFactory) 
		{
			_slotUiControlFactory = slotUiControlFactory;
		}

		public virtual void Create(IResourceFactory resourceFactory, double baseWin)
		{
			Popup = _slotUiControlFactory.CreateAndInitialize<Slot54ProgressPopup>();
			Popup.SetTotalWin(baseWin);
			Popup.ItemSelected += (index) => OnSelection?.Invoke(index);
			Popup.BackButtonClicked += () => OnEnded?.Invoke();


			_baseWin = baseWin;
			_queueExecuterMessager = new QueueExecuterMessager(resourceFactory, "slot/progressiveExecutor.xml", Popup);
		}

		public virtual void Start()
		{
			RoundMessage message = new RoundMessage(MessageResult.Success);
			message.Name = "Any";
			message.SetValue("baseWin", _baseWin);

			_queueExecuterMessager.Proceed(message, false);
		}

		public virtual void ShowResults(ScatterResponse scatterResponse, int selection)
		{
			if (scatterResponse == null || scatterResponse.ScatterInfos == null)
			{ return; }

			RoundMessage roundMessage = new RoundMessage(MessageResult.Success);
			roundMessage.Name = "Win";

			List<ScatterInfo> scatterInfos = scatterResponse.ScatterInfos;

			List<double> multipliers = new List<double>();

			List<int> itemIndexes = new List<int>();
			List<int> dimmedIndexes = new List<int>();
			// For three infos with selection 1, ItemIndexes is [0,1,2], DimmedIndexes is [0,2],
			// and MultiplierWin is the multiplier of item 1.
			for (int i = 0; i < scatterInfos.Count; i++)
			{
				multipliers.Add(scatterInfos[i].ProgressiveMultiplier);
				if (i != selection)
				{
					dimmedIndexes.Add(i);
				}
				itemIndexes.Add(i);
			}


			roundMessage.SetValue("SelectedIndex", selection);
			roundMessage.SetValue("ItemIndexes", itemIndexes);
			roundMessage.SetValue("DimmedIndexes", dimmedIndexes);
			roundMessage.SetValue("TotalWin", scatterResponse.ProgressivePrize);
			// Selection must be a valid index into ScatterInfos, or this list lookup throws.
			roundMessage.SetValue("MultiplierWin", multipliers[selection]);
			roundMessage.AllValues = multipliers.Cast<object>();

			_queueExecuterMessager.Proceed(roundMessage, true);
		}

		public void Dispose()
		{
			_queueExecuterMessager?.Destroy();

			OnSelection = null;
			OnEnded = null;

			Popup?.Dispose();
		}
	}
}
