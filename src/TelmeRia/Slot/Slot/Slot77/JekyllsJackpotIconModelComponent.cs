/*
 * Builds the Jekyll's Jackpot icon model. It loads the icons scene named by the resource
 * convention and runs the inherited InitializeIcons. It then passes that scene, the component's
 * _scene as the sounds scene, and a name convention built from the static and animated patterns to
 * JekyllsJackpotIconModel.
 */
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot77
{
	internal class JekyllsJackpotIconModelComponent : DefaultIconModelComponent
	{
		protected override IIconModel CreateIconModel()
		{
			_icons = _resourceFactory.Load< AbstractNode >(_slotParams.ResourceConvention.IconsSceneName);
			
			InitializeIcons();

			IIconNameConvention nameConvention = new DefaultIconNameConvention( _slotParams.ResourceConvention.StaticIconNamePattern, _slotParams.ResourceConvention.AnimIconNamePattern );

			return new JekyllsJackpotIconModel( _icons as AbstractNode, _scene, _slotParams, nameConvention );
		}
	}
}
