/*
 * Builds a new Slot276ProgressDataModel from the current spin response's progress feature on every
 * call. Nothing is cached, so each caller sees the data of the latest response.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot276.Progressive
{
    public class Slot276ProgressDataProvider
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot276ProgressDataProvider(IResponseProvider<SpinResponse> responseProvider)
        {
            _responseProvider = responseProvider;
        }

        public Slot276ProgressDataModel GetData()
        {
            return new Slot276ProgressDataModel(_responseProvider.Current.GetProgressFeature());
        }
    }
}
