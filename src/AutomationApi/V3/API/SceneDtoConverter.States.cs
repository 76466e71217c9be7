using System.Collections.Generic;
using System.Linq;
using Monosyne.Fsm;

namespace AutomationApi.V3.API
{
    internal partial class SceneDtoConverter
    {
        /// <summary>
        /// The ids of the active states, outermost first; an element without a state machine has none.
        /// </summary>
        private IEnumerable<string> CollectStates(BaseState state)
        {
            return state == null ? Enumerable.Empty<string>() : state.GetActiveStates().Select(s => s.Id);
        }
    }
}
