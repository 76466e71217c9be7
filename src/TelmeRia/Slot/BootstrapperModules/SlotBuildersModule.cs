/*
 * Registers a long list of slot builder types with an Autofac container so that other code can
 * resolve each of them by its concrete type. Every registration keeps Autofac's default
 * per-dependency lifetime, so each resolve constructs a fresh builder. ExternallyOwned keeps
 * lifetime scopes from tracking those instances for disposal, which leaves any cleanup to the code
 * that resolved them. Nothing is built at registration time, so the order of these calls affects
 * no constructor wiring: Autofac matches constructor arguments only when a builder is actually
 * resolved.
 */
using Autofac;
using TelmeRia.PririTix.Components;
using TelmeRia.Slot.Slot.Slot278;
using TelmeRia.Slot.Slot.Slot279;
using TelmeRia.Slot.Slot.Slot98;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Holds no state of its own. If it were added twice to one ContainerBuilder, every builder
    /// would be registered twice; Autofac would then return the later registration for single
    /// resolves, while IEnumerable requests would receive one builder from each registration.
    /// </summary>
    public class SlotBuildersModule : Module
    {
        /// <summary>
        /// Only records registrations and constructs no builder. If a builder's constructor needs a
        /// service that no module provides, nothing fails here. The error surfaces as a
        /// DependencyResolutionException the first time that builder is resolved.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            // RegisterType without an As clause exposes the builder only under its own concrete
            // type. A consumer must therefore ask for Slot1Builder itself; a request for a base
            // class or interface that it implements is not served by this registration.
            builder.RegisterType<Slot1Builder>()
                .ExternallyOwned();
            
            // ExternallyOwned stops the resolving lifetime scope from adding the instance to its
            // disposal list. If a builder implements IDisposable, ending that scope will not
            // dispose it, so the code that resolved it must.
            builder.RegisterType<Slot3Builder>()
                .ExternallyOwned();
            
            // With the default per-dependency lifetime, two separate resolves of Slot4Builder, or
            // two constructors that each take one, receive two distinct objects. Builder state is
            // therefore never shared through the container.
            builder.RegisterType<Slot4Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot14Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot22Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot26Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot27Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot29Builder>()
                .ExternallyOwned();
                                  
            builder.RegisterType<Slot30Builder>()
                .ExternallyOwned();          
            
            builder.RegisterType<Slot32Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot38Builder>()
                .ExternallyOwned();            
            
            builder.RegisterType<Slot42Builder>()
                .ExternallyOwned();

            // Autofac picks the constructor with the most parameters it can fill from the
            // container. A builder whose longest constructor needs something unregistered is still
            // resolvable if a shorter constructor can be satisfied.
            builder.RegisterType<Slot48Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot49Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot51Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot52Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot54Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot55Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot57Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot58Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot59Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot61Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot66Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot67Builder>()
                .ExternallyOwned();
			
			builder.RegisterType<Slot73Builder>()
                .ExternallyOwned();
			
            builder.RegisterType<Slot74Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot77Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot78Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot79Builder>()
                .ExternallyOwned();
            
            // Circular constructor dependencies that involve a builder are not detected here.
            // Autofac reports them as an exception when the cycle is first walked during a
            // resolve.
            builder.RegisterType<Slot80Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot82Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot83Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot84Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot87Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot89Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot90Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot91Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot92Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot93Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot94Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot96Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot98Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot99Builder>()
                .ExternallyOwned();
            
            // The numbers in this list skip values; for example, nothing sits between 101 and 105.
            // Any builder type that is not listed gets no registration from this module and needs
            // one elsewhere before it can be resolved.
            builder.RegisterType<Slot100Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot101Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot105Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot106Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot108Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot109Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot111Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot112Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot113Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot114Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot115Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot116Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot117Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot118Builder>()
                .ExternallyOwned();

            // None of these registrations supplies constructor parameters. A builder that needs a
            // plain value the container cannot provide, such as an int, would need a WithParameter
            // call on its registration, as SlotsBaseModule does for Slot98ReelsGame.
            builder.RegisterType<Slot119Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot121Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot122Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot124Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot125Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot126Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot129Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot134Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot135Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot136Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot137Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot138Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot139Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot140Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot141Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot142Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot143Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot144Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot146Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot147Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot148Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot149Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot150Builder>()
                .ExternallyOwned();

            // Because externally owned instances are not tracked, resolving builders repeatedly
            // from a long-lived scope does not grow that scope's disposal list. The cost is that
            // disposal is entirely up to the caller.
            builder.RegisterType<Slot151Builder>()
                .ExternallyOwned();
    
            builder.RegisterType<Slot152Builder>()
                .ExternallyOwned();       

            builder.RegisterType<Slot153Builder>()
                .ExternallyOwned();          
            
            builder.RegisterType<Slot154Builder>()
                .ExternallyOwned();            
            
            builder.RegisterType<Slot155Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot156Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot157Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot159Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot160Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot161Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot163Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot164Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot166Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot167Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot170Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot171Builder>()
                .ExternallyOwned();

             builder.RegisterType<Slot175Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot176Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot177Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot178Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot179Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot180Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot181Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot184Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot185Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot186Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot188Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot189Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot190Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot191Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot195Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot196Builder>()
                .ExternallyOwned();
            
            // A builder takes its dependencies' lifetimes from their own registrations. A
            // SingleInstance service injected into two builders is the same object in both, even
            // though the builders themselves are distinct.
            builder.RegisterType<Slot197Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot199Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot200Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot201Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot202Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot203Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot204Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot205Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot210Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot211Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot213Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot214Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot215Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot217Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot218Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot219Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot220Builder>()
                .ExternallyOwned();
            
            // A builder resolved from a child lifetime scope receives that scope's
            // InstancePerLifetimeScope services, such as FreeDoubleXpEventSenderController from
            // SlotsBaseModule. Builders resolved from different scopes therefore see different
            // instances of those services.
            builder.RegisterType<Slot221Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot223Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot226Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot227Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot231Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot233Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot234Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot235Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot236Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot237Builder>()
                .ExternallyOwned();
            
            
            // Registration order matters only between registrations of the same service, where the
            // last one wins for single resolves. Moving a registration for a different type up or
            // down the list changes no resolve result.
            builder.RegisterType<Slot238Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot239Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot240Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot242Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot243Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot244Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot245Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot246Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot248Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot249Builder>()
                .ExternallyOwned();
            
                                  
            // Func and Lazy dependencies on these builders work without extra registration,
            // because Autofac supplies those wrappers itself. With the per-dependency lifetime,
            // each call to a Func<Slot250Builder> yields a new builder.
            builder.RegisterType<Slot250Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot251Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot252Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot253Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot254Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot255Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot256Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot257Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot258Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot260Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot261Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot262Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot263Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot264Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot265Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot266Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot267Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot268Builder>()
                .ExternallyOwned();

			builder.RegisterType<Slot269Builder>()
                .ExternallyOwned();

			// Resolving from a lifetime scope that has already been disposed still throws
			// ObjectDisposedException. ExternallyOwned changes only who disposes an instance, not
			// where it can be resolved.
			builder.RegisterType<Slot270Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot271Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot272Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot273Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot274Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot275Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot276Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot277Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot278Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot279Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot280Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot281Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot282Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot283Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot284Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot285Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot286Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot287Builder>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot288Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot290Builder>()
                .ExternallyOwned();

            builder.RegisterType<Slot291Builder>()
                .ExternallyOwned();

            // To add a builder, append another RegisterType call with ExternallyOwned in the same
            // form. The type must be reachable through this file's using directives or its
            // enclosing namespaces, or the file will not compile.
            builder.RegisterType<Slot292Builder>()
                .ExternallyOwned();
        }
    }
}
