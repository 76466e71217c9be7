/*
 * Asks the registration facade to connect using the given authenticator, then logs in again with
 * that authenticator. Failures are translated: NotSupportedException becomes
 * InvalidOperationException naming the authenticator type, and UserServiceApiException becomes an
 * account-specific exception carrying the authenticator. EvaluateConnect only returns the facade's
 * result and leaves the stored context alone.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using UserService.API;
using UserService.Authorization;
using UserService.Exceptions;
using UserService.Login;
using UserService.Login.LoginOverRegistration.Registration;

namespace UserService.Connect
{
	public class DefaultConnectFlow : IConnectFlow
	{
		private readonly IRegistrationFacade _registrationFacade;
		private readonly ILoginFlow _loginFlow;
		private readonly IAuthorizationContextProvider _authorizationContextProvider;

		public DefaultConnectFlow(IRegistrationFacade registrationFacade, ILoginFlow loginFlow, 
			IAuthorizationContextProvider authorizationContextProvider)
		{
			_registrationFacade = registrationFacade;
			_loginFlow = loginFlow;
			_authorizationContextProvider = authorizationContextProvider;
		}

		public async Task Connect(IAuthenticator authenticator, CancellationToken cancellationToken)
		{
			try
			{
				await this._registrationFacade.Connect(authenticator, cancellationToken);
			}
			catch (NotSupportedException ex)
			{
				throw new InvalidOperationException($"Connect is not available for authenticator {authenticator.GetType()}", ex);
			}
			catch (UserServiceApiException ex)
			{
				throw new AccountConnectUnavailableException(authenticator, ex);
			}
			// The old context is removed only after a successful connect, so the following login
			// starts from clean state; if the connect throws, the existing context is kept.
			this._authorizationContextProvider.RemoveContext();
			await this._loginFlow.Login(authenticator, cancellationToken);
		}

		public async Task<ConnectEvaluationResult> EvaluateConnect(IAuthenticator authenticator, CancellationToken cancellationToken)
		{
			try
			{
				return await this._registrationFacade.EvaluateConnect(authenticator, cancellationToken);
			}
			catch (NotSupportedException ex)
			{
				throw new InvalidOperationException($"Evaluate connect is not available for authenticator {authenticator.GetType()}", ex);
			}
			catch (UserServiceApiException ex)
			{
				throw new AccountEvaluateConnectFailedException(authenticator, ex);
			}
		}
	}
}
