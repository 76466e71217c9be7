// Stand-in for the engine's Monosyne.Scene.V3.Widgets.ResizeMode: how a table sizes its columns: at their default
// width (None), shared out over the table's width (Width), or shared out but no wider than the default (MinRatio).
namespace Monosyne.Scene.V3.Widgets
{
    public enum ResizeMode
    {
        None,
        Width,
        MinRatio
    }
}
