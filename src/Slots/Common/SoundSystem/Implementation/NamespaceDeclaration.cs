// Slot205WheelFeatureComponent imports Slots.Common.SoundSystem.Implementation and uses no type of it; this
// declares the namespace so the import resolves.
namespace Slots.Common.SoundSystem.Implementation
{
}
