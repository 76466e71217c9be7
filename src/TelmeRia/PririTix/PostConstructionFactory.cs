/*
 * Builds an object through a supplied factory delegate or a parameterless constructor, then calls
 * its PostConstruction hook, with or without a parameter, before returning it. Every overload runs
 * that second step, so callers of Create only ever receive instances whose hook has already run.
 */
using System;

namespace TelmeRia.PririTix
{
	public static class PostConstructionFactory
	{
		public static T Create<T>(Func<T> factoryMethod) where T : IPostConstruction
		{
			T item = factoryMethod();
			item.PostConstruction();
			return item;
		}

		public static T Create<T, P>(Func<T> factoryMethod, P param) where T : IPostConstructionWithParameter<P>
		{
			var item = factoryMethod();
			item.PostConstruction(param);
			return item;
		}

		public static T Create<T>() where T : IPostConstruction, new()
        {
			var item = new T();
			item.PostConstruction();
			return item;
		}

		public static T Create<T, P>(P param) where T : IPostConstructionWithParameter<P>, new()
        {
			T item = new T();
			item.PostConstruction(param);
			return item;
		}
	}
}
