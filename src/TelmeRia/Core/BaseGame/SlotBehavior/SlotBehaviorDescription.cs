/*
 * Pairs a spin mode with a wild mode and offers static presets of common pairs.
 * SlotBehaviorFactory keys its dictionary on these objects, and because equality is not overridden
 * here, lookups match the preset instances themselves rather than their values.
 */
namespace TelmeRia.Core.BaseGame.SlotBehavior
{
	public class SlotBehaviorDescription
	{
		public SpinBehaviorMode SpinBehavior { get; set; }
		public WildBehaviorMode WildBehavior { get; set; }

		/// <summary>
		/// Only this exact instance finds the shared regular-spin behavior; a new object with the
		/// same two values is a different key.
		/// </summary>
		public static SlotBehaviorDescription RegularSpinNormalWild = new SlotBehaviorDescription
		{
			SpinBehavior = SpinBehaviorMode.Regular,
			WildBehavior = WildBehaviorMode.NormalWild
		};
		
		public static SlotBehaviorDescription RegularSpinExpandingWild = new SlotBehaviorDescription
		{
			SpinBehavior = SpinBehaviorMode.Regular,
			WildBehavior = WildBehaviorMode.ExpandingWild
		};
		
		public static SlotBehaviorDescription FreeSpinNormalWild = new SlotBehaviorDescription
		{
			SpinBehavior = SpinBehaviorMode.Free,
			WildBehavior = WildBehaviorMode.NormalWild
		};
		
		public static SlotBehaviorDescription FreeSpinExpandingWild = new SlotBehaviorDescription
		{
			SpinBehavior = SpinBehaviorMode.Free,
			WildBehavior = WildBehaviorMode.ExpandingWild
		};
		
		public static SlotBehaviorDescription ReSpinNormalWild = new SlotBehaviorDescription
		{
			SpinBehavior = SpinBehaviorMode.ReSpin,
			WildBehavior = WildBehaviorMode.NormalWild
		};
		
		public static SlotBehaviorDescription ReSpinExpandingWild = new SlotBehaviorDescription
		{
			SpinBehavior = SpinBehaviorMode.ReSpin,
			WildBehavior = WildBehaviorMode.ExpandingWild
		};
		
		/// <summary>
		/// It carries Free rather than an auto-spin mode, yet as a separate instance it maps to its
		/// own factory entry, which uses the auto-spin line animation.
		/// </summary>
		public static SlotBehaviorDescription AutoSpinExpandingWild = new SlotBehaviorDescription
		{
			SpinBehavior = SpinBehaviorMode.Free,
			WildBehavior = WildBehaviorMode.ExpandingWild
		};

		public static SlotBehaviorDescription Scatter = new SlotBehaviorDescription
		{
			SpinBehavior = SpinBehaviorMode.Scatter,
			WildBehavior = WildBehaviorMode.NormalWild
		};
		
		public static SlotBehaviorDescription Bonus = new SlotBehaviorDescription
		{
			SpinBehavior = SpinBehaviorMode.Bonus,
			WildBehavior = WildBehaviorMode.NormalWild
		};
	}
}
