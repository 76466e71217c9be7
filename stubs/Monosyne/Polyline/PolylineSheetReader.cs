// Stand-in for the engine's reading of a polyline sheet asset (Monosyne.Polyline): a JSON array of lines, each an
// array of [x, y] points, or of [x, y, r, g, b, a] points that carry their colour.
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Monosyne.Polyline
{
    public static class PolylineSheetReader
    {
        public static PolylineSheet Read(Stream json)
        {
            var lines = JsonSerializer.Deserialize<float[][][]>(json);
            return new PolylineSheet(lines.Select(line => new PolylinePoints(line.Select(ToPoint).ToArray())).ToArray());
        }

        private static PolylinePoint ToPoint(float[] p)
        {
            var point = new Vector2D(p[0], p[1]);
            return p.Length >= 6 ? new PolylinePoint(point, new Color((byte) p[2], (byte) p[3], (byte) p[4], (byte) p[5])) : new PolylinePoint(point);
        }
    }
}
