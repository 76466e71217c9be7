/*
 * Pay table entry whose id, name and prize list are set once in the constructor; the list is
 * stored as passed.
 */
using System.Collections.Generic;

namespace TelmeRia.Core.ReelNetAPI
{
	public class PayTableItem
	{
		public int Id { get; }
		public string Name { get; }
		public IList<int> Prizes { get; }

		public PayTableItem(int id, string name, IList<int> prizes)
		{
			Id = id;
			Name = name;
			Prizes = prizes;
		}
	}
}
