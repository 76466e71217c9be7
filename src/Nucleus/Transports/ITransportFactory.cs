/*
 * Creates a transport for the preferred type passed in.
 */
namespace Nucleus.Transports
{
    public interface ITransportFactory
    {
        ITransport CreateTransport(TransportType preferredTransportType);
    }
}
