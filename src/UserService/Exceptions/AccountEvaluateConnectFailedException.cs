/*
 * Thrown by DefaultConnectFlow when evaluating a connect hits a service error; exposes the target
 * authenticator and keeps the cause as its inner exception.
 */
using System;

namespace UserService.Exceptions
{
    public class AccountEvaluateConnectFailedException : Exception
    {
	    public IAuthenticator TargetUserAuthenticator { get; }

		public AccountEvaluateConnectFailedException(IAuthenticator targetUserAuthenticator, Exception innerException) 
			: base($"Failed to evaluate connect. Target user {targetUserAuthenticator}", innerException)
	    {
		    this.TargetUserAuthenticator = targetUserAuthenticator;
	    }
    }
}
