/*
 * A line render object exposing its drawable coloring lines, and a holder of several such objects
 * as a read-only list.
 */
using System.Collections.Generic;
using TelmeRia.Core.Lines;
using Monosyne.Assets.Providers;

namespace TelmeRia.Core.ReelsSceneObjects
{
    public interface IReelsLinesObject
    {
        List<ColoringLine> DrawableLines { get; }
    }

    public interface IMultiEngineReelsLinesObject
    {
        IReadOnlyList<IReelsLinesObject> MultiLinesRenderObjects { get; }
    }
}
