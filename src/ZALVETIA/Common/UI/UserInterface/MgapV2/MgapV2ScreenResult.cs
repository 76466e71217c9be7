/*
 * Mutable result holder with one flag telling whether collection succeeded.
 */
namespace ZALVETIA.Common.UI.UserInterface.MgapV2
{
	public class MgapV2ScreenResult
	{
		public bool SucccessfullyCollected { get; set; }
	}
}
