/*
 * Machine 274 keeps every registration of the Slot253 builder module and changes only the machine
 * id it reports.
 */
namespace TelmeRia.Slot.BootstrapperModules
{
	public class Slot274BuilderModule : Slot253BuilderModule
	{
		protected override int MachineId => 274;
	}
}
