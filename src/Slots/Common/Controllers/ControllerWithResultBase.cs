using Monosyne;

namespace Slots.Common.Controllers
{
    /// <summary>
    /// A controller whose result only says that it is done.
    /// </summary>
    public abstract class ControllerWithResultBase : ControllerWithResultBase<Unit>
    {
    }
}
