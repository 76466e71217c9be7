/*
 * Writes one value into every BitmapTextNode found under a reel's static and animated fast-cash
 * icon, so both show the same text.
 */
using Monosyne.Components;
using Monosyne.Scene.V3;
using Monosyne.Ext;
using System.Collections.Generic;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot77
{
	internal class JekyllsJackpotIconsValueProvider
	{
		private readonly List< GameComponent > _texts;

		private const long K = 1000L;
		private const long M = 1000000L;

		public JekyllsJackpotIconsValueProvider( GameComponent icon, GameComponent anim )
		{
			_texts = new List< GameComponent >();

			_texts.AddRange( icon.FindByType< BitmapTextNode >() );
			_texts.AddRange( anim.FindByType< BitmapTextNode >() );
		}

		public void SetValue( long value )
		{
			foreach( GameComponent text in _texts )
			{
				text.GetFormattedTextLine().Text = ToShortenedString( value );
			}
		}

		private static string ToShortenedString( long value )
		{
			// Values below one million are passed to ToCommaSeparatedString whole. Larger values
			// are divided by 1000 with integer truncation and suffixed with K, so 2,500,499
			// becomes 2500 before formatting.
			return value < M
				 ? value.ToCommaSeparatedString()
				 : ( value / K ).ToCommaSeparatedString() + "K";
		}
	}
}
