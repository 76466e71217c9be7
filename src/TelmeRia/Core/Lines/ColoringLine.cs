/*
 * Pairs a color with a polyline for drawing; Clone builds a new wrapper holding the same Color and
 * Line values.
 */
using Monosyne;
using Monosyne.Graphics.Primitives;

namespace TelmeRia.Core.Lines
{
	public class ColoringLine
	{
		public ColoringLine(Color color, Polyline line)
		{
			Color = color;
			Line = line;
		}

		public Color Color { get; set; }
		public Polyline Line { get; set; }

		public ColoringLine Clone()
		{
			return new ColoringLine(Color, Line);
		}
	}
}
