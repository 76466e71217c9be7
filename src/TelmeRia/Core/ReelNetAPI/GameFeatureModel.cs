/*
 * Plain data for one game feature: its id, level id, numeric value and feature type.
 */
using System;

namespace TelmeRia.Core.ReelNetAPI
{
	public class GameFeatureModel
	{
		public int Id { get; set; }
		public int LevelId { get; set; }
		public long Value { get; set; }
		public GameFeatureType Type { get; set; }
	}
}
