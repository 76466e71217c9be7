namespace Slots.Common.Controllers
{
    /// <summary>
    /// Makes controllers with their dependencies and the parameters they are given.
    /// </summary>
    public interface IControllerFactory
    {
        IControllerBuilder<TController> CreateEx<TController, TParameters>(TParameters parameters)
            where TController : class;
    }
}
