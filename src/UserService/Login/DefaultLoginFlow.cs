/*
 * Runs the login sequence and then starts install tracking. A login first skips work when the same
 * authenticator already holds a valid session, then tries to refresh the stored session, then
 * falls back to registering and logging in. Each step that fails with LoginFailedException is
 * collected and the next is tried; if both fail, they are thrown together. After a session is
 * created or refreshed, tracking starts without being awaited and reports its outcome to the
 * observer.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UserService.Authorization;
using UserService.InstallationTracking;
using UserService.Login.LoginOverRegistration;
using UserService.Login.RefreshLastSession;
using UserService.Observers;

namespace UserService.Login
{
    public class DefaultLoginFlow : ILoginFlow
    {
        private readonly IAuthorizationContextProvider _authorizationContextProvider;
        private readonly IRefreshLastSessionStrategy _refreshLastSessionStrategy;
        private readonly ILoginOverRegistrationStrategy _loginOverRegistrationStrategy;
        private readonly ITrackLoginStrategy _trackLoginStrategy;
        private readonly IInstallationTrackingObserver _unobservedExceptionsObserver;

        public DefaultLoginFlow(IRefreshLastSessionStrategy refreshLastSessionStrategy,
            ILoginOverRegistrationStrategy loginOverRegistrationStrategy,
            ITrackLoginStrategy trackLoginStrategy,
            IAuthorizationContextProvider authorizationContextProvider,
            IInstallationTrackingObserver unobservedExceptionsObserver)
        {
            _refreshLastSessionStrategy = refreshLastSessionStrategy;
            _loginOverRegistrationStrategy = loginOverRegistrationStrategy;
            _trackLoginStrategy = trackLoginStrategy;
            _authorizationContextProvider = authorizationContextProvider;
            _unobservedExceptionsObserver = unobservedExceptionsObserver;
        }

        /// <summary>
        /// Returns only whether this login made the first registration; the tracking task is not
        /// awaited, so tracking neither delays the result nor fails it.
        /// </summary>
        public async Task<bool> Login(IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            var result = await LoginInternal(authenticator, cancellationToken).ConfigureAwait(false);

            // SessionCreated is false only when the user was already logged in, so no tracking
            // request is sent then.
            if (result.SessionCreated)
                TrackLoginAsync(cancellationToken);

            return result.FirstRegistration;
        }

        public async Task ReloginAsync(CancellationToken cancellationToken)
        {
            // Only a valid session token counts as logged in here; if the refresh below throws,
            // tracking is never started.
            if (_authorizationContextProvider.IsLoggedIn(validateSessionToken: true))
                return;

            await _refreshLastSessionStrategy.RefreshAsync(cancellationToken).ConfigureAwait(false);
            TrackLoginAsync(cancellationToken);
        }

        private async Task<LoginResult> LoginInternal(IAuthenticator authenticator,
            CancellationToken cancellationToken)
        {
            ICollection<Exception> loginExceptionAggregator = null;

            // LoginResult(false, false) means not a first registration and no new session; a
            // refresh gives (false, true).
            if (_authorizationContextProvider.IsLoggedIn(authenticator, true))
                return new LoginResult(false, false);

            try
            {
                // Only LoginFailedException falls through to registration; any other exception,
                // such as a banned user, leaves this method at once.
                await _refreshLastSessionStrategy.Refresh(authenticator, cancellationToken);
                return new LoginResult(false, true);
            }
            catch (LoginFailedException e)
            {
                AggregateLoginException(e, ref loginExceptionAggregator);
            }

            try
            {
                var result = await _loginOverRegistrationStrategy.Login(authenticator, cancellationToken);
                return new LoginResult(result, true);
            }
            catch (LoginFailedException e)
            {
                AggregateLoginException(e, ref loginExceptionAggregator);
            }

            // Reached only after both catches ran, so the aggregator holds exactly two exceptions,
            // the refresh failure first.
            throw new AggregateException(
                $"Login flow failed. Authenticator type: {authenticator.GetType()}, value: {authenticator}",
                loginExceptionAggregator);
        }

        /// <summary>
        /// A fault passes the first inner exception of the task's AggregateException to the
        /// observer, cancellation reports nothing, and completion calls OnSuccess.
        /// </summary>
        private Task TrackLoginAsync(CancellationToken cancellationToken)
        {
            return _trackLoginStrategy.TrackLogin(cancellationToken).ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    _unobservedExceptionsObserver.OnException(t.Exception.InnerException);
                    return;
                }

                if (!t.IsCanceled)
                {
                    _unobservedExceptionsObserver.OnSuccess();
                }
            });
        }

        /// <summary>
        /// The list is created on the first failure and appended to afterwards.
        /// </summary>
        private static void AggregateLoginException(Exception exception, ref ICollection<Exception> aggregator)
        {
            if (aggregator == null)
                aggregator = new List<Exception> {exception};
            else
                aggregator.Add(exception);
        }
    }

    public class LoginFailedException : Exception
    {
        public LoginFailedException()
        {
        }

        public LoginFailedException(string message) : base(message)
        {
        }

        public LoginFailedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
