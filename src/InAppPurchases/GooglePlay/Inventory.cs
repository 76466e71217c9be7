/*
 * Caches SkuDetails by product id in two thread-safe dictionaries, one for in-app products and one
 * for subscriptions, chosen by ItemType. Any other item type throws SkuDetailException. Single
 * lookups return null when an id is not cached.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Android.BillingClient.Api;
using InAppPurchases.GooglePlay.Model;

namespace InAppPurchases.GooglePlay
{
    public class Inventory
    {
        private readonly ConcurrentDictionary<string, SkuDetails> _inappDetails;
        private readonly ConcurrentDictionary<string, SkuDetails> _subsDetails;

        public Inventory()
        {
            _inappDetails = new ConcurrentDictionary<string, SkuDetails>();
            _subsDetails = new ConcurrentDictionary<string, SkuDetails>();
        }

        /// <summary>
        /// Builds a new snapshot dictionary. Subscriptions are copied second, so an id present in
        /// both caches ends up with its subscription entry.
        /// </summary>
        public IReadOnlyDictionary<string, SkuDetails> GetSkuDetails()
        {
            var result = new Dictionary<string, SkuDetails>(_inappDetails.Count + _subsDetails.Count);
            foreach (var (key, value) in _inappDetails)
            {
                result[key] = value;
            }

            foreach (var (key, value) in _subsDetails)
            {
                result[key] = value;
            }

            return result;
        }
        
        public SkuDetails GetSkuDetails(string productId, ItemType type)
        {
            // TryGetValue leaves details null when the id is missing.
            GetItemCache(type).TryGetValue(productId, out var details);
            return details;
        }

        public bool HasSkuDetails(string productId, ItemType type)
        {
            return GetItemCache(type).ContainsKey(productId);
        }

        public void SetSkuDetails(SkuDetails details, ItemType type)
        {
            // Keyed by the details' own Sku, so setting details for the same sku again replaces
            // the earlier entry.
            GetItemCache(type)[details.Sku] = details;
        }

        private ConcurrentDictionary<string, SkuDetails> GetItemCache(ItemType type)
        {
            switch (type)
            {
                case ItemType.inapp:
                    return _inappDetails;
                case ItemType.subs:
                    return _subsDetails;
                default:
                    throw new SkuDetailException($"Invalid item type {type}");
            }
        }
    }
}
