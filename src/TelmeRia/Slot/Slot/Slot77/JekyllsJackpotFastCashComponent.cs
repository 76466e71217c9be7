/*
 * Keeps the value text on each reel's fast-cash icon in step with the game. On entering InitGame
 * every reel shows the current bet, and after each MakeRequest exit the reels that won a fast-cash
 * line show that line's win amount. One value provider per reel wraps the static and animated icon
 * that the icon model returns for icon id 0.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;
using System.Linq;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.Slot.Slot77
{
	internal class JekyllsJackpotFastCashComponent : EnvironmentComponent
	{
		private IGraphicsSlotParams _slotParams;
		private IIconModel _iconModel;

		private JekyllsJackpotIconsValueProvider[] _icons;

		public override void Load( LoadContext context )
		{
			_slotParams = context.SlotParams;
		}

		public override void Subscribe()
		{
			base.Subscribe();

			GameStateMachine.MakeRequest.ParamedExited += MakeRequestOnParamedExited;
			GameStateMachine.InitGame.ParamedEntering += InitGameOnParamedEntered;
		}

		public override void Unsubscribe()
		{
			if( GameStateMachine != null )
			{
				GameStateMachine.MakeRequest.ParamedExited -= MakeRequestOnParamedExited;
				GameStateMachine.InitGame.ParamedEntering -= InitGameOnParamedEntered;
			}
		}

		public override void ProcessEnvironment()
		{
			_iconModel = MachineEnvironment.IconModel;
		}

		public override void Initialize()
		{
			// Relies on _slotParams from Load and _iconModel from ProcessEnvironment already being
			// set; the array has one slot per reel, indexed by reel number.
			_icons = new JekyllsJackpotIconsValueProvider[ _slotParams.ReelCount ];

			for( int i = 0; i < _slotParams.ReelCount; i++ )
			{
				_icons[ i ] = new JekyllsJackpotIconsValueProvider( _iconModel.Icon( 0, false, i ), _iconModel.Icon( 0, true, i ) );
			}
		}

		private void InitGameOnParamedEntered( SpinResponse current, SpinResponse previous )
		{
			foreach( JekyllsJackpotIconsValueProvider icon in _icons )
			{
				icon.SetValue( current.Bet.Value );
			}
		}

		/// <summary>
		/// Uses the same test as IsFastCashLine. The single icon index is row-major, so taking it
		/// modulo the reel count gives the reel: with 5 reels, index 12 lands on reel 2. Reels
		/// without a fast-cash win keep their previous value.
		/// </summary>
		private void MakeRequestOnParamedExited( SpinResponse current, SpinResponse previous )
		{
			foreach( Line fastCashLine in current.WinLines.Where( line => line.LineIndex == 0 && line.IconsIndexes.Count == 1 ) )
			{
				_icons[ fastCashLine.IconsIndexes[ 0 ] % current.ViewReels.Count ].SetValue( fastCashLine.WinAmount );
			}
		}
	}
}
