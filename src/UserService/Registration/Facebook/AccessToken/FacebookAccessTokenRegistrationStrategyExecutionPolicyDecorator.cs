/*
 * Wraps any IRegistrationStrategy so that each Register call runs inside a Retrier built from the
 * injected retry policy. Every run of the delegate calls the wrapped strategy with the same
 * authenticator and cancellation token, and the token is also passed to ExecuteAsync.
 */
using System.Threading;
using System.Threading.Tasks;
using ClientLibraries.Common.Retriers;
using Melretix.Api.Http;
using UserService.Login.LoginOverRegistration.Registration;
using UserService.Registration.Facebook.HttpClient.Exceptions;

namespace UserService.Registration.Facebook.AccessToken
{
    public class FacebookAccessTokenRegistrationStrategyExecutionPolicyDecorator : IRegistrationStrategy
    {
        private readonly IRegistrationStrategy _decoratedStrategy;
        private readonly IRetrier _retrier;

        public FacebookAccessTokenRegistrationStrategyExecutionPolicyDecorator(IRegistrationStrategy decoratedStrategy,
            IRetryPolicy retryPolicy)
        {
            _decoratedStrategy = decoratedStrategy;
            // The predicate accepts only FacebookApiErrorException and
            // RetryableFacebookErrorException, which the API client creates for codes 10103 and
            // 20100.
            _retrier = new Retrier(retryPolicy, e => e is FacebookApiErrorException || e is RetryableFacebookErrorException);
        }

        public async Task<RegistrationResult> Register(IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            return await _retrier.ExecuteAsync(async () => await _decoratedStrategy.Register(authenticator, cancellationToken), cancellationToken);
        }
    }
}
