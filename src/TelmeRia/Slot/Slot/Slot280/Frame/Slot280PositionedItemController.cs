using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot280.Frame
{
    /// <summary>
    /// Shows the positioned items (frames, expanded icons) of the current spin: the calculator finds
    /// them in the response and the processor puts them on the reels.
    /// </summary>
    public class Slot280PositionedItemController
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ISlot280PositionedItemCalculator _calculator;
        private readonly ISlot280PositionedItemProcessor _processor;

        public Slot280PositionedItemController(IResponseProvider<SpinResponse> responseProvider,
            ISlot280PositionedItemCalculator calculator, ISlot280PositionedItemProcessor processor)
        {
            _responseProvider = responseProvider;
            _calculator = calculator;
            _processor = processor;
        }

        public Task ShowAsync(CancellationToken token)
        {
            return _processor.ProcessItemsAsync(_calculator.GetPositionedItemsInfo(_responseProvider.Current), token);
        }
    }
}
