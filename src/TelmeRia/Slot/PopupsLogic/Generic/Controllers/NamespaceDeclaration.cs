// Slot150BuilderModule imports TelmeRia.Slot.PopupsLogic.Generic.Controllers and uses no type of it; no file declares it, so this declares the namespace for the import.
namespace TelmeRia.Slot.PopupsLogic.Generic.Controllers
{
}
