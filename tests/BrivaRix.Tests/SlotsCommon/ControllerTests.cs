/*
 * Checks the controller lifecycle. The factory resolves a controller from an Autofac container,
 * hands it a parameters object and runs its initialization before returning it. Once started, the
 * controller's Result completes with the first value passed to Complete. The second test checks
 * that repeated Dispose calls stop and dispose the controller only once.
 */
using System.Threading.Tasks;
using Autofac;
using Monosyne;
using Slots.Common.Controllers;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class ControllerTests
    {
        public class Parameters
        {
            public int Value;
        }

        private class CountingController : ControllerWithResultBase<int>
        {
            private readonly Parameters _parameters;

            public CountingController(Parameters parameters)
            {
                _parameters = parameters;
            }

            public bool Initialized;
            public int Stops;
            public int Disposals;

            protected override Task OnInitializeAsync()
            {
                Initialized = true;
                return Task.CompletedTask;
            }

            protected override void OnStart()
            {
                // Complete is called twice, and the test expects Result to be 42, so the later
                // Complete(-1) does not replace the first value.
                Complete(_parameters.Value);
                Complete(-1);
            }

            protected override void OnStop() => Stops++;

            protected override void OnDispose() => Disposals++;
        }

        [Fact]
        public async Task FactoryHandsParametersAndInitializes()
        {
            var builder = new ContainerBuilder();
            // Parameters is not registered, so the constructor's argument has to come from
            // CreateEx.
            builder.RegisterType<CountingController>();
            using var container = builder.Build();

            var controller = await new ControllerFactory(container)
                .CreateEx<CountingController, Parameters>(new Parameters {Value = 42}).BuildAsync();

            Assert.True(controller.Initialized);
            controller.Start();
            Assert.Equal(42, await controller.Result);
        }

        [Fact]
        public void DisposeStopsAStartedControllerOnce()
        {
            var controller = new CountingController(new Parameters());
            controller.Start();

            controller.Dispose();
            controller.Dispose();

            Assert.Equal(1, controller.Stops);
            Assert.Equal(1, controller.Disposals);
        }
    }
}
