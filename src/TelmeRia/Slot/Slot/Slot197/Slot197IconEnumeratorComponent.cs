/*
 * Sets the drawn icon ids on the regular engine and on the respin engines, where view line n uses
 * engine n + 1. On the first InitGame entry, it restores either the respin view or the regular
 * view from the current response. Respin Start fills the respin engines with ice creams or empty
 * icons. End fills them with random normal icons. IconsReplaced supplies the positions that must
 * start empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.States.GameStates;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Events.RespinEvents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot197.Scoops;
using Monosyne.Entities;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using ReelsEngine.Components;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot197
{
	/// <summary>
	/// - only 1 icon for each reel-line-engine combination
	/// </summary>
	internal class Slot197IconEnumeratorComponent : MultiEngineIconEnumeratorComponent, IListener<Slot197Events.IconsReplaced>, IListener<Start>, IListener<End>
	{
		private const int ReelEngineOffset = 1;
		private IList<Slot197FallenIcon> _fallenIcons;

		private int ReelCount => MachineEnvironment.ReelConfig.ReelCount;

		/// <summary>
		/// Any non-zero respin count means the game is in respin mode.
		/// </summary>
		private bool IsRespinMode => CurrentResponse.ReSpinCount != 0;

		public override void Subscribe()
		{
			base.Subscribe();
			GameStateMachine.InitGame.Entered += ConditionalRecovery;	
			MachineEnvironment.EventAggregator.AddListener(this);
		}

		public override void Unsubscribe()
		{
			MachineEnvironment.EventAggregator.RemoveListener(this);

			if (GameStateMachine != null)
			{
				GameStateMachine.InitGame.Entered -= ConditionalRecovery;				
			}

			base.Unsubscribe();
		}

		private void ConditionalRecovery()
		{
			// The handler removes itself first, so recovery runs only on the first InitGame entry.
			GameStateMachine.InitGame.Entered -= ConditionalRecovery;
			if (IsRespinMode)
			{
				// Each respin engine has one line, so every view cell writes to row 0 of engine
				// line + 1. Special icons become a random ice cream, and all other icons become
				// the empty icon.
				ViewReelsExtensions.For(CurrentResponse.ViewReels, (reels, reel, line) =>
				{
					var respinEngine = _multiEnvironment.MultiReelEngines.ReelEngines[line + ReelEngineOffset];
					var respinIconIndexer = respinEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
					respinEngine.GetStopedEntity(reel, 0).Set(respinIconIndexer, GetInitIcon(reels[reel][line]));
				});
				return;
			}

			ViewReelsExtensions.For(CurrentResponse.ViewReels, (reels, reel, line) =>
			{
				var regularEngine = _multiEnvironment.MultiReelEngines.ReelEngines[Slot197Constants.RegularEngineIndex];
				var regularIconIndexer = regularEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
				// Regular recovery keeps each icon as it is, except ids 12 and 13, which get a
				// random normal icon.
				regularEngine.GetStopedEntity(reel, line).Set(regularIconIndexer, GetNormalIcon(reels[reel][line]));
			});
		}


		private bool IsSpecialIcon(int icon)
		{
			return Slot197Constants.SpecialIconIds.Contains(icon);
		}

		private int GetInitIcon(int sourceIconId)
		{
			return IsSpecialIcon(sourceIconId)
				? RandomUtils.RandomElement(Slot197Constants.IceCreamIconIds)
				: Slot197Constants.EmptyIcon;
		}

		private int GetNormalIcon(int sourceIconId)
		{
			return Slot197Constants.NotUsedIconIds.Contains(sourceIconId)
				? RandomUtils.RandomElement(Slot197Constants.NormalIconIds)
				: sourceIconId;
		}

		protected override Func<int, int> GetIconsRandomFunc(int index)
		{
			// The index argument is ignored. Every random fill uses a uniform pick from the normal
			// icons 3 to 11.
			return i => RandomUtils.RandomElement(Slot197Constants.NormalIconIds);
		}

		public void Handle(Start message)
		{
			ViewReelsExtensions.For(CurrentResponse.ViewReels, (reels, reel, line) =>
				SetLineIcon(
					reel,
					line, PreviousResponse == null ? GetInitIcon(reels[reel][line]) : Slot197Constants.EmptyIcon,
					true));
		}

		public void Handle(End message)
		{
			ViewReelsExtensions.For(CurrentResponse.ViewReels, (reels, reel, line) => SetLineIcon(reel, line, RandomUtils.RandomElement(Slot197Constants.NormalIconIds)));
		}

		private void SetLineIcon(int reel, int line, int iconId, bool isStart = false)
		{
			if (isStart && !_fallenIcons.IsNullOrEmpty() && _fallenIcons.Any(x => x.PositionFrom == line*ReelCount + reel))
			{
				iconId = Slot197Constants.EmptyIcon;
			}

			var reelEngine = _multiEnvironment.MultiReelEngines.ReelEngines[line + ReelEngineOffset];
			var iconIndexer = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
			Entity entity;
			var i = 0;
			// Every stopped entity on the reel gets the icon until GetStopedEntity returns null.
			// This covers all rows, not just the visible one.
			while ((entity = reelEngine.GetStopedEntity(reel, i++)) != null)
			{
				entity.Set(iconIndexer, iconId);
			}
		}

		public void Handle(Slot197Events.IconsReplaced message)
		{
			_fallenIcons = message.Icons;
		}
	}
}
