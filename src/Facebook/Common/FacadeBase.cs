using System;
using XLog;
using System.Threading;
using Facebook.Common.Model;
using Facebook.Common.Exceptions;
using System.Threading.Tasks;

namespace Facebook.Common
{
    /// <summary>
    /// Serialises all calls through one semaphore and re-authenticates once a call reports an
    /// expired session.
    /// </summary>
    public abstract class FacadeBase
    {
        private bool _loggedIn = false;
        private bool _pendingAuthentication = false;
        private FacebookUser _me;
        private static readonly Logger Log = LogManager.Default.GetLogger("FacebookFacade");

        /// <summary>
        /// Count of one: only one call runs at a time, including relogin inside Execute.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1);

        /// <summary>
        /// Starts Facebook log in procedure
        /// </summary>
        /// <param name="permissions">
        /// Permissions to request using <see cref="Permissions"/>
        /// </param>
        /// <param name="ignoreCachedToken">
        /// This parameter should always be false except of when it have to be verified that faceboook session is vaild.
        /// </param>
        /// <exception cref="FacebookRequestCanceledException">
        /// Thrown when user cancel log in request.
        /// </exception>
        /// <returns>Task</returns>
        public Task<FacebookUser> Authenticate(string[] permissions = null, bool ignoreCachedToken = false)
        {
            // Uses ExecuteRaw because Execute would reject the call while not yet logged in.
            return ExecuteRaw(() => AuthenticateInternal(_me, permissions, ignoreCachedToken));
        }

        /// <summary>
        /// Returns user profile info, you can also request only concrete fields using <paramref name="userFields" /> argument
        /// </summary>
        /// <param name="userFields">List of fields you want to request, search for FacebookUserFields for complete lst of fields</param>
        /// <exception cref="FacebookUnauthorizedCallException">
        /// Thrown when 1. Facebook responded with 401 error. 2. Locale user token expired.
        /// </exception>
        /// <exception cref="FacebookNetworkException"></exception>
        /// <exception cref="FacebookInternalException">Unknown error</exception>
        /// <exception cref="FacebookFailedException">4. Failed response other than 401. 5. No connection.</exception>
        /// <exception cref="FacebookRequestCanceledException"></exception>
        public Task<FacebookUser> GetMe(string[] userFields = null)
        {
            return Execute(() => GetMeImpl(userFields));
        }

        /// <summary>
        /// Log out, clear cached token.
        /// </summary>
        public async Task Logout()
        {
            await ExecuteRaw(LogoutImpl);
        }

        private async Task<FacebookUser> GetMeImpl(string[] userFields)
        {
            // Caches the profile so a later relogin can detect a user change.
            _me = await GetMeInternal(userFields);
            return _me;
        }

        /// <summary>
        /// Checks log in state and relogin if required
        /// </summary>
        protected Task Execute(Func<Task> func)
        {
            return Execute(async () =>
            {
                await func();
                return Unit.Nothing;
            });
        }

        /// <summary>
        /// Requires a prior successful Authenticate; otherwise throws without calling func.
        /// </summary>
        protected async Task<T> Execute<T>(Func<Task<T>> func)
        {
            await _semaphore.WaitAsync(CancellationToken.None);
            try
            {
                // Checks if we have a cached token or login pass in this session before
                if (!_loggedIn)
                {
                    throw new FacebookUnauthorizedCallException("Not logged in");
                }

                // Set when relogin returned a different user; every call fails until Authenticate
                // is called explicitly and clears it.
                if (_pendingAuthentication)
                {
                    throw new FacebookUserChangedException("Authenticate should be called before any other call");
                }

                // Retries indefinitely while the call keeps reporting unauthorized and relogin
                // succeeds; only a user cancel or another exception ends the loop.
                while (true)
                {
                    try
                    {
                        return await func();
                    }
                    catch (FacebookUnauthorizedCallException)
                    {
                        // Continue loop and relogin.
                    }

                    Log.Info("User unauthorized. Trying to relogin.");
                    try
                    {
                        // Keeps the previous user so AuthenticateInternal can compare ids after
                        // relogin.
                        FacebookUser oldMe = _me;
                        await LogoutInternal();
                        _me = await AuthenticateInternal(oldMe);
                    }
                    catch (FacebookUserCancelledException)
                    {
                        Log.Info("User canceled relogin.");
                        // A cancelled relogin is reported as unauthorized, not as a cancel.
                        throw new FacebookUnauthorizedCallException("Authorization canceled");
                    }
                }
            }
            finally
            {
                _semaphore.Release();
            }
        }

        /// <summary>
        /// Must run inside the semaphore; it mutates _me, _loggedIn and _pendingAuthentication.
        /// </summary>
        protected async Task<FacebookUser> AuthenticateInternal(FacebookUser oldMe, string[] permissions = null, bool ignoreCachedToken = false)
        {
            try
            {
                _me = await AuthenticateInternal(permissions, ignoreCachedToken);
            }
            catch (FacebookUnauthorizedCallException)
            {
                // On an unauthorized result the cached session is cleared before rethrowing, so
                // the next attempt starts clean.
                await LogoutInternal();
                throw;
            }

            _loggedIn = true;

            // Cleared first, then set again only if the user id changed.
            _pendingAuthentication = false;
            // A first login has no old user, so no change is detected.
            if (oldMe != null && _me != null && oldMe.Id != _me.Id)
            {
                const string message = "User changed during authentication.";
                Log.Warn(message);
                Log.Debug($"User changed from [{oldMe}] to [{_me}]");

                // The new user stays logged in but blocked until Authenticate is called again.
                _pendingAuthentication = true;
                throw new FacebookUserChangedException(message);
            }

            return _me;
        }

        /// <summary>
        /// Serialises the call without the login check or relogin retry.
        /// </summary>
        protected async Task ExecuteRaw(Func<Task> func)
        {
            await _semaphore.WaitAsync(CancellationToken.None);
            try
            {
                await func();
            }
            finally
            {
                _semaphore.Release();
            }
        }

        protected async Task<T> ExecuteRaw<T>(Func<Task<T>> func)
        {
            await _semaphore.WaitAsync(CancellationToken.None);
            try
            {
                return await func();
            }
            finally
            {
                _semaphore.Release();
            }
        }

        private async Task LogoutImpl()
        {
            // State is reset before the platform logout, so it is cleared even if that call
            // throws.
            _me = null;
            _loggedIn = false;
            _pendingAuthentication = false;
            await LogoutInternal();
        }

        protected abstract Task LogoutInternal();

        protected abstract Task<FacebookUser> AuthenticateInternal(string[] permissions, bool ignoreCachedToken = false);

        protected abstract Task<FacebookUser> GetMeInternal(string[] userFields);
    }
}
