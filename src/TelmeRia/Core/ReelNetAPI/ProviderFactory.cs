using System;
using System.Collections.Generic;

namespace TelmeRia.Core.ReelNetAPI
{
	public class ProviderFactory : IProviderFactory
	{
		/// <summary>
		/// Keyed by a hash of the input and output types, so two different pairs with the same hash
		/// collide.
		/// </summary>
		protected Dictionary<ulong, IProvider> _map;

		public ProviderFactory()
		{
			_map = new Dictionary<ulong, IProvider>();
		}

		public IProvider<Tin, Tout> GetProvider<Tin, Tout>()
		{
			var providerHash = MakeHash<Tin, Tout>();

			// Throws KeyNotFoundException for an unknown pair, which the composite factory relies
			// on; a stored object of another type yields null.
			return _map[providerHash] as IProvider<Tin, Tout>;
		}

		public void Clear()
		{
			_map.Clear();
		}

		public void Register<Tin, Tout>(IProvider<Tin, Tout> provider)
		{
			var providerHash = MakeHash<Tin, Tout>();
			// Dictionary.Add throws if the same type pair is registered twice.
			_map.Add(providerHash, provider);
		}

		protected ulong MakeHash<Tin, Tout>()
		{
			var inType = typeof(Tin);
			var outType = typeof(Tout);
			return MakeHash(inType, outType);
		}

		protected ulong MakeHash(Type inType, Type outType)
		{
			// GetHashCode returns an int; the output hash is cast through uint so a negative
			// value is not sign-extended to 64 bits.
			var inHash = (ulong)inType.GetHashCode();
			var outHash = (ulong)(uint)outType.GetHashCode();
			// Puts the input hash in the high 32 bits and the output hash in the low 32.
			return (inHash << 32) | outHash;
		}
	}
}
