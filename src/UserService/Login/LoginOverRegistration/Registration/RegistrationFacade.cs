/*
 * Routes registration, connect, connect evaluation and account deletion to strategies chosen by
 * the authenticator's runtime type. Strategies are registered once per authenticator type through
 * the generic Set methods, which must run before any call that needs them. A second registration
 * for the same type throws InvalidOperationException, and a call for a type with no strategy
 * throws NotSupportedException. Lookup uses the exact type, so a strategy registered for a base
 * type or interface is not found for a derived authenticator.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UserService.Connect;
using UserService.Logout;

namespace UserService.Login.LoginOverRegistration.Registration
{
    public class RegistrationFacade : IRegistrationFacade
    {
        /// <summary>
        /// Each map is keyed by the type given as the generic argument of its Set method.
        /// </summary>
        private readonly IDictionary<Type, IRegistrationStrategy> _registrationStrategies =
            new Dictionary<Type, IRegistrationStrategy>();

        private readonly IDictionary<Type, IConnectStrategy> _connectStrategies =
            new Dictionary<Type, IConnectStrategy>();

        private readonly IDictionary<Type, IDeleteAccountStrategy> _deleteAccountStrategies =
            new Dictionary<Type, IDeleteAccountStrategy>();

        public Task<RegistrationResult> Register(IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            var strategy = GetRegistrationStrategy(authenticator);
            // These methods are not async, so a missing strategy throws at call time rather than
            // inside a returned task; awaiting callers see the same exception either way.
            return strategy.Register(authenticator, cancellationToken);
        }

        public Task Connect(IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            var strategy = GetConnectStrategy(authenticator);
            // Connect and EvaluateConnect share the connect map, so one registration serves both.
            return strategy.Connect(authenticator, cancellationToken);
        }

        public Task<ConnectEvaluationResult> EvaluateConnect(IAuthenticator authenticator,
            CancellationToken cancellationToken)
        {
            var strategy = GetConnectStrategy(authenticator);
            return strategy.EvaluateConnect(authenticator, cancellationToken);
        }

        public Task DeleteAccount(IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            var strategy = GetDeleteAccountStrategy(authenticator);
            return strategy.Delete(authenticator, cancellationToken);
        }

        public void SetDeleteAccountStrategy<TAuthenticator>(IDeleteAccountStrategy strategy)
            where TAuthenticator : IAuthenticator
        {
            try
            {
                // Dictionary.Add throws ArgumentException on a duplicate key, which becomes
                // InvalidOperationException; the first strategy stays registered.
                _deleteAccountStrategies.Add(typeof(TAuthenticator), strategy);
            }
            catch (ArgumentException)
            {
                throw new InvalidOperationException(
                    $"Delete account strategy for authorization method {typeof(TAuthenticator)} has been already registered");
            }
        }


        public void SetRegistrationStrategy<TAuthenticator>(IRegistrationStrategy strategy)
            where TAuthenticator : IAuthenticator
        {
            try
            {
                // Example: SetRegistrationStrategy<A>(s) stores s under typeof(A); Register then
                // finds s only for an authenticator whose GetType() is exactly A.
                _registrationStrategies.Add(typeof(TAuthenticator), strategy);
            }
            catch (ArgumentException)
            {
                throw new InvalidOperationException(
                    $"Registration strategy for authorization method {typeof(TAuthenticator)} has been already registered");
            }
        }

        public void SetConnectStrategy<TAuthenticator>(IConnectStrategy strategy)
            where TAuthenticator : IAuthenticator
        {
            try
            {
                _connectStrategies.Add(typeof(TAuthenticator), strategy);
            }
            catch (ArgumentException)
            {
                throw new InvalidOperationException(
                    $"Connect strategy for authorization method {typeof(TAuthenticator)} has been already registered");
            }
        }

        private IRegistrationStrategy GetRegistrationStrategy(IAuthenticator authenticator)
        {
            try
            {
                // A missing type raises KeyNotFoundException, reported as NotSupportedException
                // naming that type; a null authenticator fails earlier at GetType.
                return _registrationStrategies[authenticator.GetType()];
            }
            catch (KeyNotFoundException)
            {
                throw new NotSupportedException(
                    $"Registration strategy for authorization method {authenticator.GetType()} not found");
            }
        }

        private IConnectStrategy GetConnectStrategy(IAuthenticator authenticator)
        {
            try
            {
                return _connectStrategies[authenticator.GetType()];
            }
            catch (KeyNotFoundException)
            {
                throw new NotSupportedException(
                    $"Connect strategy for authorization method {authenticator.GetType()} not found");
            }
        }

        private IDeleteAccountStrategy GetDeleteAccountStrategy(IAuthenticator authenticator)
        {
            try
            {
                return _deleteAccountStrategies[authenticator.GetType()];
            }
            catch (KeyNotFoundException)
            {
                throw new NotSupportedException(
                    $"Delete account strategy for authorization method {authenticator.GetType()} not found");
            }
        }
    }
}
