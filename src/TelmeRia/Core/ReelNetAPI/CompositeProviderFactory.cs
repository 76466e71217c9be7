/*
 * Spreads one IProviderFactory over several inner factories. Register and Clear go to every inner
 * factory, while GetProvider asks them in order and returns the first result.
 */
using System.Collections.Generic;

namespace TelmeRia.Core.ReelNetAPI
{
	public class CompositeProviderFactory : IProviderFactory
	{
		private readonly IList<IProviderFactory> _innerFactories;

		public CompositeProviderFactory(params IProviderFactory[] innerFactories)
		{
			_innerFactories = innerFactories;
		}

		public void Register<TIn, TOut>(IProvider<TIn, TOut> provider)
		{
			foreach (var innerFactory in _innerFactories)
			{
				innerFactory.Register(provider);
			}
		}

		public IProvider<Tin, Tout> GetProvider<Tin, Tout>()
		{
			foreach (var innerFactory in _innerFactories)
			{	
				try
				{
					// The first factory that does not throw KeyNotFoundException ends the search,
					// even if it returns null, so the order of the inner factories sets priority.
					return innerFactory.GetProvider<Tin, Tout>();
				}
				catch (KeyNotFoundException)
				{
					//Skip since this provider factory may not hold this factory.
				}
			}

			// Reached when every inner factory threw KeyNotFoundException, or when there are none.
			throw new System.InvalidOperationException($"Provider [{typeof(Tin)}] => [{typeof(Tout)}] is not registered");
		}

		public void Clear()
		{
			foreach (var innerFactory in _innerFactories)
			{
				innerFactory.Clear();
			}
		}
	}
}
