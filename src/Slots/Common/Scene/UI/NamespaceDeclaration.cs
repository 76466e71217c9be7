// Wheel12UiControl imports Slots.Common.Scene.UI and uses no type of it; this declares the namespace so the
// import resolves.
namespace Slots.Common.Scene.UI
{
}
