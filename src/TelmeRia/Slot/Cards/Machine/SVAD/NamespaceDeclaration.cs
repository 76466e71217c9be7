// FeatureAnimComponent imports TelmeRia.Slot.Cards.Machine.SVAD and uses no type of it; this declares the namespace so the
// import resolves.
namespace TelmeRia.Slot.Cards.Machine.SVAD
{
}
