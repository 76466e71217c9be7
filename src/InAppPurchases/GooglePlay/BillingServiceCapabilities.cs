/*
 * Bit flags for the billing capabilities on offer; combine them with bitwise OR, where None is
 * zero.
 */
using System;

namespace InAppPurchases.GooglePlay
{
    [Flags]
    public enum BillingServiceCapabilities
    {
        None = 0,
        InApps = 1 << 0,
        Subscriptions = 1 << 1
    }
}
