namespace TelmeRia.Shared.Slot.Components.DrawOrder
{
	using System.Collections.Generic;

	using TelmeRia.Slot.SlotCommon;

	using ReelsEngine.ReelsSceneObjects;

	/// <summary>
	/// Draw order component that orders the given icons above the others
	/// </summary>
	internal class UpperOrderedIconsDrawOrderComponent : DefaultIconsDrawOrderComponent
	{
		/// <inheritdoc />
		public UpperOrderedIconsDrawOrderComponent(IList<int> icons) : base(icons, icons)
		{}

		/// <inheritdoc />
		protected override void CreateStaticIconsComparer() => _gameEnvironment.IconRenderObject.IconDrawOrderComparer = new UpperOrderedIconsComparer(_upperStaticIcons);

		/// <inheritdoc />
		protected override void CreateAnimIconsComparer() => _gameEnvironment.AnimIconRenderObject.IconDrawOrderComparer = new UpperOrderedIconsComparer(_upperAnimIcons);
	}
}
