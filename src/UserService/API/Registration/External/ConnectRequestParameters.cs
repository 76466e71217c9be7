namespace UserService.API.Registration.External
{
    /// <summary>
    /// JSON body of the public connect route; the field name is the wire name.
    /// </summary>
    internal class ConnectRequestParameters
    {
        public string externalId;

        public ConnectRequestParameters(string externalId)
        {
            this.externalId = externalId;
        }
    }
}
