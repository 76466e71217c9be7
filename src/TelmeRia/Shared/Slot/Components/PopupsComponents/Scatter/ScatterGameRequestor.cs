using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Shared.Slot.Components.PopupsComponents.Scatter
{
    /// <summary>
    /// Sends the player's scatter choice through the slot's scatter request (the machine environment's
    /// DoScatterRequestAsync).
    /// </summary>
    public class ScatterGameRequestor : IScatterGameRequestor
    {
        private readonly LoadContext.ScatterGameRequestAsync _doScatterRequestAsync;

        public ScatterGameRequestor(LoadContext.ScatterGameRequestAsync doScatterRequestAsync)
        {
            _doScatterRequestAsync = doScatterRequestAsync;
        }

        public Task<ScatterResponse> SendScatterRequestAsync(int selection)
        {
            return _doScatterRequestAsync(selection);
        }
    }
}
