// FeatureAnimComponent imports TelmeRia.Slot.Machines.Slot15 and uses no type of it; this declares the namespace so the
// import resolves.
namespace TelmeRia.Slot.Machines.Slot15
{
}
