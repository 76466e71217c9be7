/*
 * Wraps a login-over-registration strategy with a retrier built from the given retry policy, with
 * a predicate matching token-expired, invalid-token and unhandled exceptions.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ClientLibraries.Common.Retriers;
using UserService.API.Exceptions;
using UserService.API.Exceptions.Token;
using Melretix.Api.Http;

namespace UserService.Login.LoginOverRegistration
{
    public class LoginOverRegistrationExecutionPolicyDecorator : ILoginOverRegistrationStrategy
    {
        private readonly ILoginOverRegistrationStrategy _decoratedStrategy;
        private readonly IRetrier _retrier;

        public LoginOverRegistrationExecutionPolicyDecorator(ILoginOverRegistrationStrategy decoratedStrategy,
            IRetryPolicy retryPolicy)
        {
            _decoratedStrategy = decoratedStrategy;

            _retrier = new Retrier(retryPolicy,
                e => e is TokenExpiredException || e is InvalidTokenException || e is UnhandledException);
        }

        public async Task<bool> Login(IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            // The lambda calls the wrapped strategy afresh for each attempt, with the same
            // authenticator and token.
            return await _retrier.ExecuteAsync(() => _decoratedStrategy.Login(authenticator, cancellationToken),
                cancellationToken);
        }
    }
}
