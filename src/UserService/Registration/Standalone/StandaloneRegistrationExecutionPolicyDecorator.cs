/*
 * Wraps another registration strategy so that its Register call runs through a Retrier built from
 * the injected retry policy. The retrier's predicate treats only InternalErrorException as
 * retryable.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ClientLibraries.Common.Retriers;
using UserService.API.Exceptions;
using UserService.Login.LoginOverRegistration.Registration;
using Melretix.Api.Http;

namespace UserService.Registration.Standalone
{
    public class StandaloneRegistrationExecutionPolicyDecorator : IRegistrationStrategy
    {
        private readonly IRegistrationStrategy _decoratedStrategy;
        private readonly IRetrier _retrier;

        public StandaloneRegistrationExecutionPolicyDecorator(IRegistrationStrategy decoratedStrategy, IRetryPolicy retryPolicy)
        {
            _decoratedStrategy = decoratedStrategy;
            _retrier = new Retrier(retryPolicy, e => e is InternalErrorException);
        }

        public async Task<RegistrationResult> Register(IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            // The lambda lets the retrier call the wrapped Register again on each attempt. The
            // same cancellation token goes to the retrier and to every attempt.
            return await _retrier.ExecuteAsync(() => _decoratedStrategy.Register(authenticator, cancellationToken), cancellationToken);
        }
    }
}
