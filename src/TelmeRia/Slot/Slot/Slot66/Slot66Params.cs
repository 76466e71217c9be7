/*
 * Sets up this game's params with V3 scenes and the footer type passed to the constructor. When a
 * start-game response is validated, it replaces the initial and spun reel grids. Each new grid
 * keeps the old grid's row count and fills every reel with a random consecutive window from the
 * configured reel strips.
 */
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot66
{
	class Slot66Params : DefaultGraphicsSlotParams
	{
		public Slot66Params(FooterType footerType)
		{
			this.SceneVersion = SceneVersion.V3;

			this.FooterType = footerType;
		}

		public override void ValidateStartGameResponse(StartGameResponse gameResp, IGameConfig gameConfig)
		{
			base.ValidateStartGameResponse(gameResp, gameConfig);

			if (gameResp == null
				|| gameConfig == null
				|| gameResp.SpinedReels == null
				|| gameResp.InitialReels == null)
				return;

			// Both grids are drawn from the config's SpinedReels strips, including the initial
			// grid.
			AssignWithSelection(ref gameResp.InitialReels, gameConfig.StaticConfig.SpinedReels);
			AssignWithSelection(ref gameResp.SpinedReels, gameConfig.StaticConfig.SpinedReels);

		}

		private void AssignWithSelection(ref List<List<int>> dest, int[][] configReels)
		{
			// The old grid's outer count sets the window height. The grid is then rebuilt row by
			// row, so each row gets one icon per reel.
			int reelHeight = dest.Count;
			dest = new List<List<int>>();
			for (int i = 0; i < reelHeight; i++)
			{
				dest.Add(new List<int>());
			}
			for (int i = 0; i < this.ReelCount; i++)
			{
				// Next(n) returns a value from 0 to n-1. A strip of 20 icons with a height of 4
				// gives a top index of 0–15, so the highest index read is 18.
				int topIconNumber = rand.Next(configReels[i].Length - reelHeight);
				for (int j = 0; j < reelHeight; j++)
				{
					dest[j].Add(configReels[i][topIconNumber + j]);
				}
			}
		}
	
		/// <summary>
		/// A single Random per params instance is shared by both grid fills.
		/// </summary>
		private System.Random rand = new System.Random();

	}
}
