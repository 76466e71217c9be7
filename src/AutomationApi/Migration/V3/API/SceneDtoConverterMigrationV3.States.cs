using System.Collections.Generic;
using System.Linq;
using Monosyne.Fsm;

namespace AutomationApi.Migration.V3.API
{
    partial class SceneDtoConverterMigrationV3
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
