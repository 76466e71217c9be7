/*
 * Receives an ISlotRequestFacade through a setter and returns scatter providers. Their response
 * type derives from ScatterMiniGameMessage and their parameter type from ScatterRequestParams.
 */
using Slots.Common.Machines;

namespace TelmeRia.Shared.ServiceFacade
{
    public interface IMachineRequestProviderFactory
    {
        void SetRequestFacade(ISlotRequestFacade facade);

        IMachineRequestProvider<TScatterResponse, TRequestParams>
            GetScatterProvider<TScatterResponse, TRequestParams>()
            where TScatterResponse : Slots.Common.API.Model.Machine.ScatterMiniGameMessage
            where TRequestParams : ScatterRequestParams;
    }
}
