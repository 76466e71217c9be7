/*
 * Builds the symbol icon model by loading the icon scene named by the resource convention and
 * initializing the icons. It then creates a name convention from the static and animated patterns
 * and passes it to the overridable IconModel factory.
 */
namespace TelmeRia.Slot.SlotCommon
{
	using TelmeRia.Core;
	using TelmeRia.Core.Icons;
	using TelmeRia.Shared;
	using TelmeRia.Slot.EnvironmentComponents;
	using Monosyne.Components;
	using ReelsEngine;

	internal class SymbolIconModelComponent : DefaultIconModelComponent
	{
		protected override IIconModel CreateIconModel()
		{
			var nameConvention = _slotParams.ResourceConvention;
			_icons = Utils.Load(_resourceFactory, nameConvention.IconsSceneName);

			// Runs after _icons is loaded, because initialization works on the loaded scene.
			InitializeIcons();
			
			var iconNameConvention = new DefaultIconNameConvention(
				nameConvention.StaticIconNamePattern,
				nameConvention.AnimIconNamePattern);
			
			return IconModel(iconNameConvention);
		}

		protected virtual IIconModel IconModel(IIconNameConvention nameConvention)
		{
			// The model gets the super symbols and a single animation name taken from the resource
			// convention.
			return new SymbolIconModel(
				_icons,
				_scene,
				nameConvention,
				_slotParams.SuperSymbols,
				new[] { _slotParams.ResourceConvention.AnimationName });
		}
	}
}
