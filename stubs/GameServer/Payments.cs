// Stand-in for the game's servers: the payment service, on this build's paths (no part names them): the buy-coins
// payment page (this build's coins packages, each a store product), and a store purchase handed over to be verified and
// credited. A Google Play purchase is credited when the Play Store's key verifies its signature (stubs/Android's
// PlayStore signs what it sells), it is purchased and its product is a package: its coins go to the user's balance once
// (a purchase handed over again, as a recovery does, is answered without crediting it twice); anything else is refused.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class Payments
    {
        public const string Path = "/payment-service/";

        /// <summary>The page's id.</summary>
        public const int BuyCoinsPageId = 1;

        /// <summary>The public half of the Play Store's signing key, as the Play Console gives it to the app's server.</summary>
        private const string PlayStoreKey = "MFkwEwYHKoZIzj0CAQYIKoZIzj0DAQcDQgAEWlVKKUfUkq5HZQhpC7PRnzqmqTTq" +
            "UHjdSHDoJg21GSJ25WKQksVZU+6r0wFVDXsleWCRF/pXX954Imk/h1EFmg==";

        /// <summary>The store's purchase state of a paid purchase.</summary>
        private const int Purchased = 1;

        /// <summary>The coins packages: the store product, the coins and the price in dollars.</summary>
        public static readonly (string Sku, long Coins, double Cost)[] CoinsPackages =
        {
            ("brivarix.coins.1", 100000, 0.99),
            ("brivarix.coins.2", 600000, 4.99),
            ("brivarix.coins.3", 1500000, 9.99),
        };

        private readonly HashSet<string> _credited = new HashSet<string>();

        /// <summary>A request of the user on the path below <see cref="Path"/>; coins are credited on the machines' balances.</summary>
        public Reply Answer(string method, string rest, string userId, JsonObject body, MachineGames machines)
        {
            switch (method + " " + rest.TrimEnd('/'))
            {
                case "GET payment-pages/BuyCoins":
                    return Reply.Ok(new JsonObject
                    {
                        ["id"] = BuyCoinsPageId,
                        ["coins"] = new JsonArray(CoinsPackages.Select(p => (JsonNode) new JsonObject
                            { ["sku"] = p.Sku, ["coins"] = p.Coins, ["cost"] = p.Cost }).ToArray()),
                    });
                case "POST transactions":
                    return Credit(userId, body, machines);
            }
            return Reply.Error(404, 404, $"No route {method} {Path}{rest}");
        }

        private Reply Credit(string userId, JsonObject body, MachineGames machines)
        {
            var signedData = body?["signedData"]?.GetValue<string>();
            var signature = body?["signature"]?.GetValue<string>();
            if (signedData == null || signature == null || !SignedByTheStore(signedData, signature))
                return Reply.Error(400, 1, "The purchase is not signed by the store");
            var purchase = JsonNode.Parse(signedData);
            var sku = purchase?["productId"]?.GetValue<string>();
            var package = CoinsPackages.FirstOrDefault(p => p.Sku == sku);
            if (package.Sku == null)
                return Reply.Error(400, 2, $"No product {sku}");
            if (purchase["purchaseState"]?.GetValue<int>() != Purchased)
                return Reply.Error(400, 3, "The purchase is not paid");

            bool first;
            lock (_credited)
                first = _credited.Add(purchase["purchaseToken"].GetValue<string>());
            var reply = machines.Credit(userId, first ? package.Coins : 0);
            reply["coins"] = package.Coins;
            return Reply.Ok(reply);
        }

        private static bool SignedByTheStore(string signedData, string signature)
        {
            using (var key = ECDsa.Create())
            {
                key.ImportSubjectPublicKeyInfo(Convert.FromBase64String(PlayStoreKey), out _);
                try
                {
                    return key.VerifyData(Encoding.UTF8.GetBytes(signedData), Convert.FromBase64String(signature), HashAlgorithmName.SHA256);
                }
                catch (FormatException)
                {
                    return false;
                }
            }
        }
    }
}
