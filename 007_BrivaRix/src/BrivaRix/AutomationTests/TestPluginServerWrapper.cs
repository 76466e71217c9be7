using System.Diagnostics;
using Autofac;

namespace BrivaRix.AutomationTests
{
    public class TestPluginServerWrapper
    {
        [Conditional("AUTOMATION_TESTS_BUILD")]
        public void Initialize(IContainer container, HostingPlatform hostingPlatform, int port)
        {
        }

        [Conditional("AUTOMATION_TESTS_BUILD")]
        public void Start()
        {
        }

        [Conditional("AUTOMATION_TESTS_BUILD")]
        public void Stop()
        {
        }
    }
}
