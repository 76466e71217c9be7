/*
 * Replaces the icon render object's draw-order comparer during Initialize, using the
 * GameEnvironment stored at Load.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using ReelsEngine.ReelsSceneObjects;
using System;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot77
{
	internal class JekyllsJackpotIconsDrawOrderComponent : SlotComponent
	{
		private GameEnvironment _gameEnvironment;

		public override void Load( LoadContext context )
		{
			_gameEnvironment = context.GameEnvironment;
		}

		public override void Initialize()
		{
			_gameEnvironment.IconRenderObject.IconDrawOrderComparer = new JekyllsJackpotIconsComparer();
		}

		private class JekyllsJackpotIconsComparer : IComparer< IconsInfo >
		{
			public int Compare( IconsInfo a, IconsInfo b )
			{
				// Icons with different ids are ordered by DrawOrder. Icons with the same id are
				// ordered by X, but X values less than 1 apart count as one column and are then
				// ordered by Y: at X 100.2 and 100.8, the lower Y comes first.
				return a.Id == b.Id
					 ? Math.Abs( a.Position.X - b.Position.X ) < 1
						 ? a.Position.Y.CompareTo( b.Position.Y )
						 : a.Position.X.CompareTo( b.Position.X )
					 : a.Icon.DrawOrder.CompareTo( b.Icon.DrawOrder );
			}
		}
	}
}
