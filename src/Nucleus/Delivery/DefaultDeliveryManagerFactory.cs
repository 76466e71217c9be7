/*
 * Maps a DeliveryStrategyType to its strategy implementation and wraps that strategy in a
 * DefaultDeliveryManager with the same log context. Auto receives only the observer, while
 * Individual and Multiple also receive the log context. An undefined enum value throws
 * ArgumentOutOfRangeException, so no manager is built without a strategy.
 */
using System;
using Nucleus.Logging;

namespace Nucleus.Delivery
{
    public static class DefaultDeliveryManagerFactory
    {
        public static IDeliveryManager<TPayload> Create<TPayload>(DeliveryStrategyType strategyType, IDeliveryObserver deliveryObserver, LogContext logContext)
        {
            IDeliveryStrategy<TPayload> deliveryStrategy;

            switch (strategyType)
            {
                case DeliveryStrategyType.Auto:
                    deliveryStrategy = new AutoDeliveryStrategy<TPayload>(deliveryObserver);
                    break;

                case DeliveryStrategyType.Individual:
                    deliveryStrategy = new IndividualDeliveryStrategy<TPayload>(deliveryObserver, logContext);
                    break;

                case DeliveryStrategyType.Multiple:
                    deliveryStrategy = new MultipleDeliveryStrategy<TPayload>(deliveryObserver, logContext);
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(strategyType), strategyType, null);
            }

            return new DefaultDeliveryManager<TPayload>(deliveryStrategy, logContext);
        }
    }
}
