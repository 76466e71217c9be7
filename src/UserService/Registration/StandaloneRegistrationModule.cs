using Autofac;
using Melretix.Api.Http;
using UserService.Login.LoginOverRegistration.Registration;
using UserService.Logout;
using UserService.Registration.Standalone;

namespace UserService.Registration
{
    /// <summary>
    /// Gives the registration facade the platform's standalone registration, retried on internal
    /// service errors, and account deletion for StandaloneUserAuthenticator. The facade and the
    /// services the two strategies take are registered by the common user-service module.
    /// </summary>
    public class StandaloneRegistrationModule<TRegistrationStrategy, TDeleteAccountStrategy> : Module
        where TRegistrationStrategy : IRegistrationStrategy
        where TDeleteAccountStrategy : IDeleteAccountStrategy
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<TRegistrationStrategy>();
            builder.RegisterType<TDeleteAccountStrategy>();

            builder.RegisterDecorator<IRegistrationFacade>((context, parameters, registrationFacade) =>
            {
                registrationFacade.SetRegistrationStrategy<StandaloneUserAuthenticator>(
                    new StandaloneRegistrationExecutionPolicyDecorator(context.Resolve<TRegistrationStrategy>(), new ProgressiveDelayRetryPolicy()));
                registrationFacade.SetDeleteAccountStrategy<StandaloneUserAuthenticator>(context.Resolve<TDeleteAccountStrategy>());
                return registrationFacade;
            });
        }
    }
}
