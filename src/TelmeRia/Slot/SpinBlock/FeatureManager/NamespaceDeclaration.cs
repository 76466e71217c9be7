// AutoSpinButtonView imports TelmeRia.Slot.SpinBlock.FeatureManager and uses no type of it; this
// declares the namespace so the import resolves.
namespace TelmeRia.Slot.SpinBlock.FeatureManager
{
}
