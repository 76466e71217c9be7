using Monosyne;
using Monosyne.Polyline;
using TelmeRia.Core.Lines;
using TelmeRia.Slot.Common.LineModel;

namespace TelmeRia.Slot.Slot.Slot151.Config
{
    /// <summary>
    /// The line model of slot 151: the machine's sheets as usual, with every pay line drawn in the machine's win
    /// colour instead of plain white.
    /// </summary>
    public class Slot151LineModelProvider : DefaultLineModelProvider
    {
        private readonly Color _winColor;

        public Slot151LineModelProvider(Color winColor)
        {
            _winColor = winColor;
        }

        protected override ILineModel CreateLineModel(PolylineSheet lines, PolylineSheet symbolsBound, PolylineSheet reelsBound, float lineWidth)
        {
            var model = base.CreateLineModel(lines, symbolsBound, reelsBound, lineWidth);
            for (var i = 0; i < model.LineCount; i++)
            {
                model.GetLine(i).Color = _winColor;
            }

            return model;
        }
    }
}
