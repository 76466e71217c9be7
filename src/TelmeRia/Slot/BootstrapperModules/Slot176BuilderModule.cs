/*
 * Inherits the Slot155 module's registrations unchanged, overriding only SubGameId with 176.
 */
namespace TelmeRia.Slot.BootstrapperModules
{
	public class Slot176BuilderModule : Slot155BuilderModule
	{
		protected override int SubGameId => 176;
	}
}
