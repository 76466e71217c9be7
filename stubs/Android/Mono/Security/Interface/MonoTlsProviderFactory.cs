// Stands in for Mono.Security.Interface.MonoTlsProviderFactory: hands out the one TLS provider.
namespace Mono.Security.Interface
{
    public static class MonoTlsProviderFactory
    {
        private static readonly MonoTlsProvider Provider = new MonoTlsProvider();

        public static MonoTlsProvider GetProvider()
        {
            return Provider;
        }
    }
}
