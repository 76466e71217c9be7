/*
 * Configures the Jekyll's Jackpot reel layout of 5 reels by 4 rows, with wild ids 2, 0 and 13 that
 * also appear as stacked icons. Its icon enumerator wraps the default enumerator. Initial reels
 * have their fast-cash ids swapped for the simple wild before the default enumerator sees them.
 * GetNext first asks a StackedMap built from these params and falls back to the default enumerator
 * when the map returns a negative value.
 */
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using ReelsEngine;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot77
{
	internal class JekyllsJackpotGraphicsSlotParams : DefaultGraphicsSlotParams, IStackedIconsSlotParams, ICustomBonusGraphicsSlotParams
	{
		public List< int > BonusIconsList { get; set; }
		public List< IconDescr > StackedIcons { get; set; }

		public int SimpleWildId;
		/// <summary>
		/// Not assigned in the constructor; SetInitialReels replaces every entry equal to it with
		/// SimpleWildId.
		/// </summary>
		public int FastCashId;

		public JekyllsJackpotGraphicsSlotParams()
		{
			SimpleWildId = 2;

			// Five reels of four rows give 20 positions, which the fast-cash code numbers 0 to 19.
			LineCount = 4;
			ReelCount = 5;

			WildIcons = new List< IconDescr >
			{
				new IconDescr( 2, 1 ),
				new IconDescr( 0, 1 ),
				new IconDescr( 13, 1 )
			};

			StackedIcons = new List<IconDescr>
			{
				new IconDescr( 2, 4 ),
				new IconDescr( 0, 4 ),
				new IconDescr( 13, 4 )
			};

			SceneVersion = SceneVersion.V2;
		}

		public override IIconEnumerator CreateIconEnumerator()
		{
			return new JekyllsJackpotActionIconEnumerator( new DefaultIconEnumerator( ReelCount, LineCount ), this );
		}
	}

	internal class JekyllsJackpotActionIconEnumerator : IIconEnumerator
	{
		private readonly IIconEnumerator _baseEnumerator;
		private readonly JekyllsJackpotGraphicsSlotParams _slotParams;

		private readonly StackedMap _stackedMap;

		public JekyllsJackpotActionIconEnumerator( IIconEnumerator baseEnumerator, JekyllsJackpotGraphicsSlotParams slotParams )
		{
			_baseEnumerator = baseEnumerator;
			_slotParams = slotParams;

			_stackedMap = new StackedMap( slotParams );
		}

		public void SetInitialReels( List<List<int>> initialReels )
		{
			for( int i = 0; i < initialReels.Count; i++ )
			{
				for( int j = 0; j < initialReels[ i ].Count; j++ )
				{
					// The replacement is made in the caller's list itself, so the caller sees the
					// substituted ids after this returns.
					if( initialReels[ i ][ j ] == _slotParams.FastCashId )
					{
						initialReels[ i ][ j ] = _slotParams.SimpleWildId;
					}
				}
			}

			_baseEnumerator.SetInitialReels( initialReels );
		}

		public void SetSpinedReels( List<List<int>> spinedReels )
		{
			_baseEnumerator.SetSpinedReels( spinedReels );
		}

		public void SetWinIndex( int reel, int line, int winIndex )
		{
			_baseEnumerator.SetWinIndex( reel, line, winIndex );
		}

		public int GetInitial( int reel, uint enumerationId )
		{
			return _baseEnumerator.GetInitial( reel, enumerationId );
		}

		/// <summary>
		/// A negative result from the stacked map means it has no mapped icon for this step.
		/// </summary>
		public int GetNext( int reel, uint enumerationId )
		{
			int mapped = _stackedMap.GetNext( reel, enumerationId );

			return mapped < 0
				 ? _baseEnumerator.GetNext( reel, enumerationId )
				 : mapped;
		}

		public void SetWinTapes( int reel, IEnumerable<int> tapes )
		{
			// Materialized once so the base enumerator and the stacked map receive the same
			// sequence, and a lazy enumerable is not enumerated twice.
			int[] iconsList = tapes as int[] ?? tapes.ToArray();

			_baseEnumerator.SetWinTapes( reel, iconsList );
			_stackedMap.SetWinTapes( reel, iconsList );
		}

		/// <summary>
		/// Forwarded to both enumerators, as SetWinTapes is, while SetWinIndex and SetSpinedReels
		/// reach only the base enumerator.
		/// </summary>
		public void SetMappedWinIndex( int reel, int line, uint enumerationId )
		{
			_baseEnumerator.SetMappedWinIndex( reel, line, enumerationId );
			_stackedMap.SetMappedWinIndex( reel, line, enumerationId );
		}
	}
}
