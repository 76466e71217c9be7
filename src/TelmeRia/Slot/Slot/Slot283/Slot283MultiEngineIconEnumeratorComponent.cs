/*
 * Overrides icon randomisation so that every engine, whatever its index, uses the icon corrector's
 * CorrectionFunc, which draws from the configured low icons.
 */
using TelmeRia.Slot.MultiEngine;
using System;

namespace TelmeRia.Slot.Slot.Slot283
{
	internal class Slot283MultiEngineIconEnumeratorComponent : MultiEngineIconEnumeratorComponent
	{
		private readonly Slot283IconCorrector _iconCorrector;

		public Slot283MultiEngineIconEnumeratorComponent(Slot283IconCorrector iconCorrector)
		{
			_iconCorrector = iconCorrector;
		}

		protected override Func<int, int> GetIconsRandomFunc(int index)
		{
			return _iconCorrector.CorrectionFunc;
		}
	}
}
