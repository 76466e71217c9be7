/*
 * Wraps another context provider so its GetAuthenticationContext runs on the task scheduler passed
 * in, and keeps the first non-null result so later calls return it without scheduling anything.
 */
using System.Threading;
using System.Threading.Tasks;

namespace UserService.Authentication
{
    public class AuthenticationContextProviderUIThreadDecorator<TAuthenticationContext> : IAuthenticationContextProvider<TAuthenticationContext> where TAuthenticationContext : class
    {
        private readonly TaskScheduler _uiTaskScheduler;
        private readonly IAuthenticationContextProvider<TAuthenticationContext> _authenticationContextProvider;

        private TAuthenticationContext _context;

        public AuthenticationContextProviderUIThreadDecorator(TaskScheduler uiTaskScheduler, IAuthenticationContextProvider<TAuthenticationContext> authenticationContextProvider)
        {
            _uiTaskScheduler = uiTaskScheduler;
            _authenticationContextProvider = authenticationContextProvider;
        }

        public async Task<TAuthenticationContext> GetAuthenticationContext()
        {
            // A null result from the wrapped provider is not stored, so the next call schedules
            // the wrapped provider again.
            if (_context == null)
            {
                // StartNew with an async delegate yields a nested Task<Task<T>>; Unwrap flattens
                // it so the await produces the context itself.
                TAuthenticationContext context = await Task.Factory.StartNew(_authenticationContextProvider.GetAuthenticationContext, CancellationToken.None, TaskCreationOptions.None, _uiTaskScheduler)
                                                            .Unwrap();
                _context = context;
            }
            return _context;
        }
    }
}
