/*
 * Builds the icon model for this game. It loads the icons scene named by the resource convention,
 * initializes the icons, builds a naming convention from the static and animated name patterns,
 * and passes everything, with the super symbols, to the game's icon model.
 */
namespace TelmeRia.Slot.Slot.Slot67
{
	using TelmeRia.Slot.EnvironmentComponents;
	using ReelsEngine;

	internal class Slot67IconModelComponent : DefaultIconModelComponent
	{
		protected override IIconModel CreateIconModel()
		{
			this._icons = this._resourceFactory.Load<Monosyne.Scene.V3.AbstractNode>(this._slotParams.ResourceConvention.IconsSceneName);
			
			// Icons are loaded and initialized before the model is built, because the model takes
			// them through its constructor.
			this.InitializeIcons();

			IIconNameConvention nameConvention = new DefaultIconNameConvention(
				this._slotParams.ResourceConvention.StaticIconNamePattern,
				this._slotParams.ResourceConvention.AnimIconNamePattern);

			return new Slot67IconModel(this._icons, this._scene, nameConvention, this._slotParams.SuperSymbols, this._slotParams.ResourceConvention.AnimationName);
		}
	}
}
