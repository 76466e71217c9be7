/*
 * Keeps the market panel in step with market events. The first MarketModelUpdatedEvent builds the
 * panel model and the feature panel. Later updates only change the model, and the panel shows them
 * when a card animation, a magic event or the popup closing refreshes it. A received card flies a
 * particle to the panel and then plays an update animation, unless the popup is open. Clicking the
 * market button ends any running animation and sends OpenMarketEvent. Construction registers with
 * the event aggregator and the button, and Dispose undoes both.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot199.AnimationProviders;
using TelmeRia.Slot.Slot.Slot199.Models;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot199.Controllers
{
	internal class Slot199MarketPanelController
		: IDisposable
		, IListener<MarketModelUpdatedEvent>
		, IListener<CardReceivedEvent>
		, IListener<MarketPopupOpenedEvent>
		, IListener<MarketPopupClosedEvent>
		, IListener<MagicAppliedEvent>
	{
		private readonly IEventAggregator _eventAggregator;
		private readonly CancellationTokenSource _animationCancellationTokenSource
			= new CancellationTokenSource();
		private readonly ActionLauncher _actionLauncher;	
		private readonly Slot199MarketPanelViewModel _panelViewModel;
		private readonly IMarketPanelAnimationProvider _marketPanelAnimationProvider;
		private readonly IParticleAnimationProvider _particleAnimationProvider;
		private readonly IMarketFeaturesConfig _marketFeaturesConfig;
		private readonly IList<int> _currencyIcons;
		/// <summary>
		/// Card ids that may animate the panel are the SunsIcons followed by the FeaturesIcons;
		/// _currencyIcons holds only the SunsIcons.
		/// </summary>
		private readonly IList<int> _allowedIcons;
		
		private ControlNode _particle;
		
		private MarketPanelModel MarketPanelModel { get; set; }
		private bool IsPopupOpened { get; set; }
		
		public Slot199MarketPanelController(Slot199MarketPanelViewModel panelViewModel,
			IEventAggregator eventAggregator, 
			IFramePulse framePulse, 
			Slot199RegularConfig regularConfig,
			IMarketFeaturesConfig marketFeaturesConfig,
			IMarketPanelAnimationProvider marketPanelAnimationProvider, 
			IParticleAnimationProvider particleAnimationProvider)
		{
			_marketPanelAnimationProvider = marketPanelAnimationProvider;
			_particleAnimationProvider = particleAnimationProvider;
			_marketFeaturesConfig = marketFeaturesConfig;
			_panelViewModel = panelViewModel;
			_eventAggregator = eventAggregator;
			_currencyIcons = regularConfig.SunsIcons;

			var icons = new List<int>();
			icons.AddRange(regularConfig.SunsIcons);
			icons.AddRange(regularConfig.FeaturesIcons);
			_allowedIcons = icons;
			
			_panelViewModel.MarketButtonClicked += OnMarketButtonClicked;

			_actionLauncher = new ActionLauncher(framePulse, _animationCancellationTokenSource);

			_eventAggregator.AddListener(this);
		}

		public void Init(ControlNode particle)
		{
			_particle = particle;
		}
		
		public void SetPanelTouchState(bool active)
		{
			_panelViewModel.SetState(active);
		}

		public void ShowPanelValues()
		{
			_panelViewModel.SetIdle();
		}

		private void OnMarketButtonClicked()
		{
			if (_actionLauncher.Started)
			{
				_actionLauncher.End();
			}
			
			_eventAggregator.SendMessage<OpenMarketEvent>();
		}

		/// <summary>
		/// This is async void, so the sender does not wait. SetIdle follows the whole sequence, or
		/// runs at once when no particle is set or no feature view model matches.
		/// </summary>
		public async void Handle(CardReceivedEvent message)
		{
			var id = message.Id;
			if (!_allowedIcons.Contains(id) || IsPopupOpened)
			{
				return;
			}

			await UpdateMarketPanelWithParticleAnimation(_particle, id);
			_panelViewModel.SetIdle();
		}

		public void Handle(MarketPopupOpenedEvent message)
		{
			IsPopupOpened = true;
		}
	
		public void Handle(MarketModelUpdatedEvent message)
		{
			UpdateDataInternal(message.MarketModel);
		}

		/// <summary>
		/// Refreshes currency and features directly, since card animations are skipped while the
		/// popup is open.
		/// </summary>
		public void Handle(MarketPopupClosedEvent message)
		{
			IsPopupOpened = false;
			UpdatePanelWithoutAnimations();
			_panelViewModel.SetIdle();
		}

		public void Handle(MagicAppliedEvent message)
		{
			UpdateFeatures();
		}

		private void UpdateDataInternal(MarketModel marketModel)
		{
			if (MarketPanelModel == null)
			{
				MarketPanelModel = new MarketPanelModel();
				MarketPanelModel.Update(marketModel);
				_panelViewModel.InitializeFeaturesPanel(MarketPanelModel, _marketFeaturesConfig.FeaturesMapping);
				UpdatePanelWithoutAnimations();
				return;
			}
			
			MarketPanelModel.Update(marketModel);
		}
	
		/// <summary>
		/// Picks the target through FeaturesCardMapping: the card's feature view model root, or the
		/// panel root when none matches. Currency cards play the "win" state and set the currency
		/// value. Feature cards play "increase" and refresh the feature amounts, but return without
		/// animating if no feature view model exists. The sequence is fly, then update, then
		/// restore the particle's start position so that the next card starts from the same place.
		/// </summary>
		private async Task UpdateMarketPanelWithParticleAnimation(ControlNode particle, int featureId)
		{
			if (particle == null)
			{
				return;
			}

			var isCurrencyPanel = _currencyIcons.Contains(featureId);
			var mapping = _marketFeaturesConfig.FeaturesCardMapping;
			var featureTypeId = string.Empty;
			if (mapping.ContainsKey(featureId))
			{
				featureTypeId = mapping[featureId];
			}

			var featureModel = _panelViewModel.GetFeatureModelByType(featureTypeId);

			var destination = featureModel?.Root ?? _panelViewModel.Root;

			var startPosition = particle.TransformModel.Position;
			var moveToPanel = _particleAnimationProvider.GetParticleFlyAnimation(particle, particle, destination, "show", "empty");
			
			AbstractIntervalAction updateAnimation;
			if (isCurrencyPanel)
			{
				updateAnimation = _marketPanelAnimationProvider.GetUpdateAction(
					_panelViewModel, "win", SetPanelCurrencyValue);
			}
			else
			{
				if (_panelViewModel.GetFeatureModelByType(featureTypeId) == null)
				{
					return;
				}
				updateAnimation = _marketPanelAnimationProvider.GetUpdateAction(
					featureModel, "increase", UpdateFeatures);
			}

			var reset = new FuncIntervalAction(() =>
			{
				_particle.TransformModel.Position = startPosition;
			}, true);
			
			await _actionLauncher.StartActionAsync(new SequenceInterval(moveToPanel, updateAnimation, reset));
		}
		
		/// <summary>
		/// Does nothing until the first model update has created MarketPanelModel.
		/// </summary>
		private void SetPanelCurrencyValue()
		{
			if (MarketPanelModel == null)
			{
				return;
			}
			
			_panelViewModel.SetCurrencyValue(MarketPanelModel.CurrentCurrencyValue,
				MarketPanelModel.MinCurrencyToBuyValue);
		}
		
		private void UpdateFeatures()
		{
			if (MarketPanelModel == null)
			{
				return;
			}
			
			_panelViewModel.UpdateFeaturesPanel(MarketPanelModel.FeatureModels);
		}

		private void UpdatePanelWithoutAnimations()
		{
			SetPanelCurrencyValue();
			UpdateFeatures();
		}

		/// <summary>
		/// Removes the listener and the button handler first so that no new event starts an
		/// animation, then disposes the launcher and cancels the token.
		/// </summary>
		public void Dispose()
		{
			_eventAggregator.RemoveListener(this);
			_panelViewModel.MarketButtonClicked -= OnMarketButtonClicked;
			
			_actionLauncher.Dispose();
			_animationCancellationTokenSource.Cancel();
		}
	}
}
