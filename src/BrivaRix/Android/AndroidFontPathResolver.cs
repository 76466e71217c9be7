/*
 * Supplies the single font file name that the Android path resolver uses.
 */
using Slots.Common.Content;

namespace BrivaRix.Android
{
	public class AndroidFontPathResolver : PathResolverBase
	{
		public override string[] Fonts
		{
			get
			{
				return new[] { "$DroidSans.ttf" };
			}
		}
	}
}
