/*
 * Request payloads carrying client details. ProlongDto holds the client info and extra parameters,
 * replacing null with an empty dictionary so extraParams is never null, and AuthDto adds an access
 * token.
 */
using System.Collections.Generic;

namespace Nucleus.Dto
{
    internal sealed class AuthDto : ProlongDto
    {
        public readonly string accessToken;

        public AuthDto(string accessToken, ClientInfo client, Dictionary<string, string> extraParams = null)
            : base(client, extraParams)
        {
            this.accessToken = accessToken;
        }
    }

    internal class ProlongDto
    {
        public readonly ClientInfo client;
        public readonly Dictionary<string, string> extraParams;

        public ProlongDto(ClientInfo client, Dictionary<string, string> extraParams = null)
        {
            this.client = client;
            this.extraParams = extraParams ?? new Dictionary<string, string>();
        }
    }
}
