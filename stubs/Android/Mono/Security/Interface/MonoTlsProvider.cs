// Stands in for Mono.Security.Interface.MonoTlsProvider; here the TLS streams are those of .NET (System.Net.Security.SslStream).
using System.IO;

namespace Mono.Security.Interface
{
    public class MonoTlsProvider
    {
        public IMonoSslStream CreateSslStream(Stream innerStream, bool leaveInnerStreamOpen, MonoTlsSettings settings)
        {
            return new MonoSslStream(innerStream, leaveInnerStreamOpen, settings);
        }
    }
}
