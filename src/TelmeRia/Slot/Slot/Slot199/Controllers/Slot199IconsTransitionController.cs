/*
 * Tracks a re-spin icon state and maps it through the config's replace mapping to the current and
 * previous icon ids. Init takes effect only once, until IsInit is cleared.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;

namespace TelmeRia.Slot.Slot.Slot199.Controllers
{
	internal class Slot199IconsTransitionController
	{
		private readonly IReadOnlyDictionary<int, int> _reSpinModeColorIconsReplaceMapping;

		public int CurrentIconsState { get; private set; }

		public int PreviousIconsId { get; private set; }
		
		public int CurrentIconsId { get; private set; }
		
		public bool IsInit { get; set; }

		public Slot199IconsTransitionController(Slot199ReSpinsConfig reSpinsConfig)
		{
			_reSpinModeColorIconsReplaceMapping = reSpinsConfig.ReSpinModeColorIconsReplaceMapping;
		}

		public void Init(int initialIconsState)
		{
			if (IsInit)
			{
				return;
			}
			
			IsInit = true;
			
			CurrentIconsState = initialIconsState;
			CurrentIconsId = _reSpinModeColorIconsReplaceMapping[CurrentIconsState];
			PreviousIconsId = _reSpinModeColorIconsReplaceMapping[CurrentIconsState];
		}

		/// <summary>
		/// Returns true only when the state rises. A rise keeps the old state's id as previous; a
		/// drop sets both ids to the new one; no change lets previous catch up to current. For
		/// example, with mapping {1→10, 2→20} and state 1, passing 2 gives previous 10, current 20
		/// and true; passing 2 again gives previous 20 and false.
		/// </summary>
		public bool TryUpdateCurrentIconState(int newState)
		{
			var isNeedUpdateIcons = newState > CurrentIconsState;

			if (CurrentIconsState != newState)
			{
				if (isNeedUpdateIcons)
				{
					PreviousIconsId = _reSpinModeColorIconsReplaceMapping[CurrentIconsState];
					CurrentIconsId = _reSpinModeColorIconsReplaceMapping[newState];
				}
				else
				{
					var currentId = _reSpinModeColorIconsReplaceMapping[newState];
					
					PreviousIconsId = currentId;
					CurrentIconsId = currentId;
				}

				CurrentIconsState = newState;
			}
			else
			{
				PreviousIconsId = CurrentIconsId;
			}

			return isNeedUpdateIcons;
		}
	}
}
