/*
 * Declares index paging: a page creator returns the indexes for a page and holds a consumer that
 * reports whether an index needs data.
 */
using System.Collections.Generic;
using Monosyne.MVC;
using Monosyne.Sprite;

namespace ZALVETIA.Common.UserInterface.MonosyneV1.Widgets
{
	public interface IDataConsumer
	{
		bool NeedData(Index index);
	}

	public interface IPageCreator
	{
		List<Index> GetPage(Index index);
		IDataConsumer DataContainer { get; set; }
	}

	public struct IndexItem
	{
		public Index Index;
		public SpriteFrameSheet Item;
	}
}
