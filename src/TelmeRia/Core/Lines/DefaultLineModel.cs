/*
 * Holds three polyline sets: lines, symbol bounds and reel bounds. Each set is kept both as raw
 * point data and as drawable ColoringLine objects, built once in the constructor. The getters
 * index into these parallel arrays by position, so index i of the drawable array and of the data
 * sheet describe the same line. The reel-bound getters are virtual and take an icon argument that
 * this class ignores. The counts come from the drawable arrays, which have the same length as
 * their source sheets.
 */
using Monosyne;
using Monosyne.Graphics.Primitives;
using Monosyne.Polyline;

namespace TelmeRia.Core.Lines
{
	public class DefaultLineModel : ILineModel
	{
		protected ColoringLine[] _drawableLines;
		protected ColoringLine[] _drawableSymbolsBound;
		protected ColoringLine[] _drawableReelsBound;

		protected PolylineSheet _linesData;
		protected PolylineSheet _symbolsBoundData;
		protected PolylineSheet _reelsBoundData;

		public DefaultLineModel(PolylineSheet linesData,
			PolylineSheet symbolsBoundData,
			PolylineSheet reelsBoundData, float lineWidth)
		{
			_linesData = linesData;
			// Paylines are built with isClosedLine false, while both bound sets below pass true.
			_drawableLines = MakeColoringLine(linesData, lineWidth, false);

			_symbolsBoundData = symbolsBoundData;
			_drawableSymbolsBound = MakeColoringLine(_symbolsBoundData, lineWidth, true);

			_reelsBoundData = reelsBoundData;
			_drawableReelsBound = MakeColoringLine(_reelsBoundData, lineWidth, true);
		}

		private ColoringLine[] MakeColoringLine(PolylineSheet linesData, float lineWidth, bool isClosedLine)
		{
			var res = new ColoringLine[linesData.Lines.Length];
			for (int i = 0; i < linesData.Lines.Length; i++)
			{
				// Every drawable starts White; callers can change Color on the returned
				// ColoringLine to tint it.
				res[i] = new ColoringLine(Color.White, new Polyline(linesData.Lines[i].Points, lineWidth, isClosedLine));
			}

			return res;
		}

		public ColoringLine GetLine(int index) => _drawableLines[index];
		public PolylinePoints GetLineData(int index) => _linesData.Lines[index];

		public ColoringLine GetSymbolBoundLine(int index) => _drawableSymbolsBound[index];
		public PolylinePoints GetSymbolBoundLineData(int index) => _symbolsBoundData.Lines[index];

		/// <summary>
		/// The icon parameter is unused here, so every icon gets the same bound for a reel unless a
		/// subclass overrides this.
		/// </summary>
		public virtual ColoringLine GetReelBoundLine(int index, int icon) => _drawableReelsBound[index];
		public virtual PolylinePoints GetReelBoundLineData(int reelIndex, int icon) => _reelsBoundData.Lines[reelIndex];

		public int LineCount => _drawableLines.Length;
		public int SymbolBoundLineCount => _drawableSymbolsBound.Length;
		public int ReelBoundLineCount => _drawableReelsBound.Length;
	}
}
