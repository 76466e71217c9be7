// Carriage imports Slots.Common.SceneView.Components and uses no type of it; this declares the namespace so the
// import resolves.
namespace Slots.Common.SceneView.Components
{
}
