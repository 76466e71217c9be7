/*
 * Wraps a session refresh strategy with a retrier built from the retry policy, with a predicate
 * matching unhandled and token-expired exceptions; both refresh paths share it. Invalid-token
 * exceptions, which the login decorator matches, are not matched here.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ClientLibraries.Common.Retriers;
using UserService.API.Exceptions;
using UserService.API.Exceptions.Token;
using Melretix.Api.Http;

namespace UserService.Login.RefreshLastSession
{
    public class RefreshLastSessionExecutionPolicyDecorator : IRefreshLastSessionStrategy
    {
        private readonly IRefreshLastSessionStrategy _decoratedStrategy;
        private readonly IRetrier _retrier;

        public RefreshLastSessionExecutionPolicyDecorator(IRefreshLastSessionStrategy decoratedStrategy,
            IRetryPolicy retryPolicy)
        {
            _decoratedStrategy = decoratedStrategy;

            _retrier = new Retrier(retryPolicy,
                e => e is UnhandledException || e is TokenExpiredException);
        }

        public async Task Refresh(IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            // Each attempt calls the wrapped strategy's Refresh again with the same authenticator
            // and token.
            await _retrier.ExecuteAsync(() => _decoratedStrategy.Refresh(authenticator, cancellationToken),
                cancellationToken);
        }

        public async Task RefreshAsync(CancellationToken cancellationToken)
        {
            await _retrier.ExecuteAsync(() => _decoratedStrategy.RefreshAsync(cancellationToken), cancellationToken);
        }
    }
}
