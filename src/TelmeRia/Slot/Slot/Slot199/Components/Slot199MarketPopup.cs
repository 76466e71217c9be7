/*
 * Builds the market popup's view from a MarketModel and plays its buy and feature-update
 * animations. InitializeComponents looks up the currency text, particle, holder and sound nodes,
 * and OnInitialize creates the ActionLauncher on the popup's frame pulse. Init maps each card's
 * feature type to a numeric id, finds the card's scene node by that id, and keeps a CardViewModel
 * per card id whose buy clicks are relayed through ItemBuyButtonClicked. Init must run before
 * StartBuyAnimationAsync or UpdateFeatureWithAnimationAsync, because those use the mapping, panels
 * and animation provider that Init creates.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;
using TelmeRia.Slot.Slot.Slot199.Models;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Utils;
using AnimationProviders = TelmeRia.Slot.Slot.Slot199.AnimationProviders;

namespace TelmeRia.Slot.Slot.Slot199.Components
{
	[SlotResource("slot/popups/market/scene.object")]
	internal class Slot199MarketPopup : PopupV3Layout<Unit>
	{
		/// <summary>
		/// Scene id of a card node, filled with the mapped numeric id rather than the feature type,
		/// so a type mapped to 3 gives "card_feature_3".
		/// </summary>
		private const string CardFormat = "card_feature_{0}";
		/// <summary>
		/// Id handed to the feature update animation, built from the same mapping, so a type mapped
		/// to 2 gives "feature_2".
		/// </summary>
		private const string FeatureFormat = "feature_{0}";
		
		/// <summary>
		/// Keyed by card model id; Init skips an id it already holds, so the first model for an id
		/// wins.
		/// </summary>
		private readonly IDictionary<int, CardViewModel> _cardViewModels = new Dictionary<int, CardViewModel>();
		private ActionLauncher _actionLauncher;
		private FeaturesPanelViewModel _featuresPanelViewModel;
		private FeatureStatusPanelViewModel _featureStatusPanelViewModel;
		private IReadOnlyDictionary<string, int> _featuresMapping;
		
		private AnimationProviders.Slot199MarketAnimationProvider _marketAnimationProvider;

		private AbstractNode _currencyTextSceneObject;
		private AbstractNode _featuredHolderPoint;
		private ControlNode _particleComponent;
		private ControlNode _cardSoundComponent;

		public event Action<int> ItemBuyButtonClicked;
		
		public Slot199MarketPopup(ContainerNode node) : base(node)
		{
		}

		protected override void InitializeComponents()
		{
			base.InitializeComponents();
			
			_currencyTextSceneObject = _sceneObject.FindById<AbstractNode>("currencyTotal");
			_particleComponent = _sceneObject.FindById<ControlNode>("particle_0");
			_featuredHolderPoint = _sceneObject.FindById<AbstractNode>("featured_holder");
			_cardSoundComponent = _sceneObject.FindById<ControlNode>("card_added_to_balance_sound");
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			_actionLauncher = new ActionLauncher(FramePulse);
		}

		public void Init(MarketModel marketModel, IMarketFeaturesConfig marketFeaturesConfig,
						 AnimationProviders.IParticleAnimationProvider particleAnimationProvider)
		{
			_featuresMapping = marketFeaturesConfig.FeaturesMapping;
			
			_featureStatusPanelViewModel = new FeatureStatusPanelViewModel(_sceneObject);
			_featuresPanelViewModel = new FeaturesPanelViewModel(_sceneObject, _featuresMapping);
			_marketAnimationProvider = new AnimationProviders.Slot199MarketAnimationProvider(particleAnimationProvider);

			// The panels and the animation provider are already built at this point, so a null
			// model leaves the popup with no cards and no currency or feature update, but the
			// animation calls can still run.
			if (marketModel == null)
			{
				return;
			}
			
			SetCurrencyValue(marketModel.CurrencyValue);

			foreach (var cardModel in marketModel.CardModels)
			{
				if (_cardViewModels.ContainsKey(cardModel.Id))
				{
					continue;
				}
				
				var cardViewModel = InitializeCard(cardModel);

				// Cards whose feature type is unmapped or whose scene node is missing are left
				// out, so no click or buy animation can reach them.
				if (cardViewModel == null)
				{
					continue;
				}
				
				cardViewModel.BuyButtonClicked += BuyButtonClicked;
				cardViewModel.SetPrice(cardModel.Price);

				_cardViewModels.Add(cardModel.Id, cardViewModel);
			}
			
			_featuresPanelViewModel.Update(marketModel.FeatureModels);
		}

		public void SetCurrencyValue(int currencyValue)
		{
			// Null when the scene has no currencyTotal node; the value is then dropped.
			if (_currencyTextSceneObject == null)
			{
				return;
			}
			
			TextHelpers.ChangeText(_currencyTextSceneObject, currencyValue);
		}

		public async Task StartBuyAnimationAsync(int cardId)
		{
			// Unknown ids, including cards skipped in Init, return at once without animating.
			if (!_cardViewModels.ContainsKey(cardId))
			{
				return;
			}

			var cardViewModel = _cardViewModels[cardId];

			var startAction = _marketAnimationProvider.GetStartBuyAction(cardViewModel, _particleComponent, _featuredHolderPoint);
			
			await _actionLauncher.StartActionAsync(startAction);
		}

		public Task UpdateFeatureWithAnimationAsync(FeatureModel featureModel)
		{
			var featureViewModel = _featuresPanelViewModel.GetFeatureModelByType(featureModel.Type);
			
			// Types that the features panel does not know complete immediately with no animation.
			if (featureViewModel == null)
			{
				return Task.CompletedTask;
			}

			var featureId = string.Format(FeatureFormat, _featuresMapping[featureModel.Type]);
			
			var action = _marketAnimationProvider.GetFeatureUpdateAction(_featureStatusPanelViewModel, featureViewModel,
																		 _particleComponent, _featuredHolderPoint,
																		 _cardSoundComponent, featureModel.Count, featureId);

			// The launcher's task is returned rather than awaited, so the caller decides when to
			// wait for the animation.
			return _actionLauncher.StartActionAsync(action);
		}

		private CardViewModel InitializeCard(CardModel model)
		{
			// Guarding with ContainsKey keeps the indexer below from throwing on an unmapped
			// feature type.
			if (!_featuresMapping.ContainsKey(model.FeatureType))
			{
				return null;
			}
			
			var typeId = _featuresMapping[model.FeatureType];
			
			var cardViewId = string.Format(CardFormat, typeId);
			var cardTransform = _sceneObject.FindById<ControlNode>(cardViewId);
			
			if (cardTransform == null)
			{
				return null;
			}

			return new CardViewModel(cardTransform, model.Id);
		}
		
		private void BuyButtonClicked(int id)
		{
			// Forwards the card id unchanged; with no subscriber the click is dropped.
			ItemBuyButtonClicked?.Invoke(id);
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The null-conditional call covers a popup that is disposed before OnInitialize
				// created the launcher.
				_actionLauncher?.Dispose();
			}

			base.Dispose(disposing);
		}
	}
}
