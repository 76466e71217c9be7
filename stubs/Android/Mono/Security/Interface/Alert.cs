// Stands in for Mono.Security.Interface.Alert: a TLS alert and the text for its description.
namespace Mono.Security.Interface
{
    public class Alert
    {
        public Alert(AlertLevel level, AlertDescription description)
        {
            Level = level;
            Description = description;
        }

        public AlertLevel Level { get; }

        public AlertDescription Description { get; }

        public static string GetAlertMessage(AlertDescription description)
        {
            switch (description)
            {
                case AlertDescription.CloseNotify:
                    return "The connection was closed";
                case AlertDescription.HandshakeFailure:
                    return "No security parameters acceptable to both sides could be agreed";
                case AlertDescription.BadCertificate:
                case AlertDescription.CertificateUnknown:
                    return "The certificate could not be accepted";
                case AlertDescription.CertificateExpired:
                    return "The certificate has expired";
                case AlertDescription.UnknownCA:
                    return "The certificate authority is not known";
                case AlertDescription.ProtocolVersion:
                    return "The protocol version is not supported";
                default:
                    return "TLS alert " + (byte) description;
            }
        }
    }
}
