// Stand-in for the engine's Monosyne.Scene.Components.IControlComponentHolder: an object that holds a control
// component's named actions.
using System.Collections.Generic;
using Monosyne.Actions;

namespace Monosyne.Scene.Components
{
    public interface IControlComponentHolder
    {
        IDictionary<string, AbstractAction> ActionsCollection { get; }
    }
}
