/*
 * Wraps container resolution in a builder. CreateEx only captures the parameters. Each BuildAsync
 * resolves a controller from the lifetime scope, passing the parameters as a typed constructor
 * argument, then awaits the controller's initialization when it supports it.
 */
using System;
using System.Threading.Tasks;
using Autofac;

namespace Slots.Common.Controllers
{
    /// <summary>
    /// Resolves controllers from the container, handing them the parameters by type.
    /// </summary>
    public class ControllerFactory : IControllerFactory
    {
        private readonly ILifetimeScope _scope;

        public ControllerFactory(ILifetimeScope scope)
        {
            _scope = scope;
        }

        public IControllerBuilder<TController> CreateEx<TController, TParameters>(TParameters parameters)
            where TController : class
        {
            // Nothing is resolved here. The lambda runs on every BuildAsync, and TypedParameter
            // matches a constructor parameter of exactly type TParameters.
            return new Builder<TController>(() =>
                _scope.Resolve<TController>(new TypedParameter(typeof(TParameters), parameters)));
        }

        private class Builder<TController> : IControllerBuilder<TController>
        {
            private readonly Func<TController> _create;

            public Builder(Func<TController> create)
            {
                _create = create;
            }

            /// <summary>
            /// An initializable controller is initialized before it is handed out.
            /// </summary>
            public async Task<TController> BuildAsync()
            {
                var controller = _create();
                if (controller is IInitializableController initializable)
                    await initializable.InitializeAsync();
                return controller;
            }
        }
    }
}
