// PetCharacterUiControl imports Slots.Common.Screen.Widgets and uses no type of it; this declares the namespace
// so the import resolves.
namespace Slots.Common.Screen.Widgets
{
}
