// Stands in for Mono.Security.Interface.TlsException: a TLS failure that carries its alert.
using System;

namespace Mono.Security.Interface
{
    public sealed class TlsException : Exception
    {
        public TlsException(Alert alert) : base(alert.Description.ToString())
        {
            Alert = alert;
        }

        public Alert Alert { get; }
    }
}
