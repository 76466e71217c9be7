// FeatureAnimComponent imports TelmeRia.Slot.GameMechanics.Logic and uses no type of it; this declares the namespace so the
// import resolves.
namespace TelmeRia.Slot.GameMechanics.Logic
{
}
