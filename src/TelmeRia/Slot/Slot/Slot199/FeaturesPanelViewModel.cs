using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot199.Models;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot199
{
	/// <summary>
	/// The bought features of the market popup: one "feature_{id}" node for each feature type the mapping
	/// gives an id, found when the type first comes.
	/// </summary>
	internal class FeaturesPanelViewModel
	{
		private readonly AbstractNode _root;
		private readonly IReadOnlyDictionary<string, int> _featuresMapping;
		private readonly IDictionary<string, FeatureViewModel> _features = new Dictionary<string, FeatureViewModel>();

		public FeaturesPanelViewModel(AbstractNode root, IReadOnlyDictionary<string, int> featuresMapping)
		{
			_root = root;
			_featuresMapping = featuresMapping;
		}

		public void Update(IList<FeatureModel> featureModels)
		{
			foreach (var featureModel in featureModels)
			{
				GetFeatureModelByType(featureModel.Type)?.SetCount(featureModel.Count);
			}
		}

		public FeatureViewModel GetFeatureModelByType(string type)
		{
			if (type == null || !_featuresMapping.ContainsKey(type))
			{
				return null;
			}

			if (!_features.TryGetValue(type, out var viewModel))
			{
				var node = _root.FindById<ControlNode>(string.Format("feature_{0}", _featuresMapping[type]));
				if (node == null)
				{
					return null;
				}

				viewModel = new FeatureViewModel(node);
				_features.Add(type, viewModel);
			}

			return viewModel;
		}
	}
}
