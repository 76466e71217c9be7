/*
 * Wraps the market panel's scene nodes: the currency text, the market button and one item view
 * model per feature type. It drives them with state machine events. The panel controller calls it
 * to show values and states, and it listens to MarketButtonClicked.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot199.AnimationProviders;
using TelmeRia.Slot.Slot.Slot199.Models;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace TelmeRia.Slot.Slot.Slot199.Controllers
{
	internal class Slot199MarketPanelViewModel : IActionStateProvider, IDisposable
	{
		public event Action MarketButtonClicked;
		public ControlNode Root { get; }

		private readonly AbstractNode _valueTextComponent;
		private readonly ButtonNode _marketButton;
		private bool _ignoreClick;
		private readonly IDictionary<string, FeaturePanelItemViewModel> _featuresViewModels
			= new Dictionary<string, FeaturePanelItemViewModel>();
		
		public Slot199MarketPanelViewModel(ControlNode rootSceneObject)
		{
			Root = rootSceneObject;
			_valueTextComponent = Root.FindById<AbstractNode>("currency_value");
			_marketButton = Root.FindById<ButtonNode>("btn_market");
			_marketButton.Clicked += OnMarketButtonClicked;
		}

		/// <summary>
		/// Only feature types found in featuresMapping get a view model. The mapped number selects
		/// the node "feature_{n}", so 3 looks up "feature_3", and types whose node is missing are
		/// skipped.
		/// </summary>
		public void InitializeFeaturesPanel(MarketPanelModel marketModel,
			IReadOnlyDictionary<string, int> featuresMapping)
		{
			foreach (var feature in marketModel.FeatureModels)
			{
				if (!_featuresViewModels.ContainsKey(feature.Type) && !featuresMapping.ContainsKey(feature.Type))
				{
					continue;
				}
				var componentId = featuresMapping[feature.Type];
				var viewModel = InitializeFeature(componentId);
				if (viewModel == null)
				{
					continue;
				}
				viewModel.SetFeatureAmount(feature.Count);
				_featuresViewModels.Add(feature.Type, viewModel);
			}
		}

		public FeaturePanelItemViewModel GetFeatureModelByType(string type)
		{
			return type == null || !_featuresViewModels.ContainsKey(type) ? null : _featuresViewModels[type];
		}
		
		/// <summary>
		/// Passing true both disables the button and makes the click handler drop clicks; passing
		/// false re-enables both.
		/// </summary>
		public void SetState(bool isActive)
		{
			_ignoreClick = isActive;
			_marketButton.Disabled = isActive;
		}

		public void SetIdle()
		{
			Root.PostStateMachineEvent("idle");
			foreach (var viewModel in _featuresViewModels.Values)
			{
				viewModel.Root.PostStateMachineEvent("idle");
			}
		}
		
		/// <summary>
		/// With a minimum of 40, values 40 and 50 post "on" and 30 posts "off".
		/// </summary>
		public void SetCurrencyValue(long currentCurrencyValue, long minValueToBuy)
		{
			_valueTextComponent.ChangeText(currentCurrencyValue);
			Root.PostStateMachineEvent(currentCurrencyValue >= minValueToBuy ? "on"
				: "off");
		}

		/// <summary>
		/// Types that got no view model in InitializeFeaturesPanel are ignored.
		/// </summary>
		public void UpdateFeaturesPanel(IList<FeatureModel> featureModels)
		{
			foreach (var feature in featureModels)
			{
				var type = feature.Type;
				if (_featuresViewModels.ContainsKey(type))
				{
					_featuresViewModels[type].SetFeatureAmount(feature.Count);
				}
			}
		}
		
		/// <summary>
		/// Returns the root's wait-for-state action for the given state event.
		/// </summary>
		public AbstractIntervalAction GetActionByState(string state)
		{
			return Root.PostStateMachineEventAndWait(state);
		}

		private FeaturePanelItemViewModel InitializeFeature(int componentId)
		{
			var itemRoot = Root.FindById<ControlNode>(string.Format("feature_{0}", componentId));
			return itemRoot != null ? new FeaturePanelItemViewModel(itemRoot) : null;
		}

		private void OnMarketButtonClicked()
		{
			if (_ignoreClick)
			{
				return;
			}
			
			MarketButtonClicked?.Invoke();
		}
		
		public void Dispose()
		{
			_marketButton.Clicked -= OnMarketButtonClicked;
		}
	}
}
