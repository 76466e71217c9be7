/*
 * Supplies replacement icons. CorrectionFunc ignores its index and returns a random entry from the
 * config's LowIcons, so every position draws from the same pool.
 */
using Monosyne.Ext.Utils;

namespace TelmeRia.Slot.Slot.Slot283
{
	public class Slot283IconCorrector
	{
		private readonly Slot283SubstituteConfig _substituteConfig;

		public Slot283IconCorrector(Slot283SubstituteConfig substituteConfig)
		{
			_substituteConfig = substituteConfig;
		}

		public int CorrectionFunc(int index)
		{
            return RandomUtils.RandomElement(_substituteConfig.LowIcons);
		}
	}
}
