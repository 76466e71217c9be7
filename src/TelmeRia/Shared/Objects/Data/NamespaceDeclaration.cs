// Slot256BuilderModule imports TelmeRia.Shared.Objects.Data and uses no type of it; no file declares it, so this declares the namespace for the import.
namespace TelmeRia.Shared.Objects.Data
{
}
