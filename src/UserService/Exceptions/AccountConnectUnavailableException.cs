/*
 * Thrown by DefaultConnectFlow when connecting hits a service error; keeps the target
 * authenticator and wraps the original error as its inner exception.
 */
using System;

namespace UserService.Exceptions
{
    public class AccountConnectUnavailableException : Exception
    {
	    public IAuthenticator TargetUserAuthenticator { get; }

		public AccountConnectUnavailableException(IAuthenticator targetUserAuthenticator, Exception innerException) 
			: base($"Connect unavailable for specified accounts pair. Target user {targetUserAuthenticator}", innerException)
	    {
		    this.TargetUserAuthenticator = targetUserAuthenticator;
	    }
    }
}
