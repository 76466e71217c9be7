/*
 * Draws the sticky icons as extra icon layers over the reels. Initialize finds the holders and
 * adds a dimmed-icon layer. StickTallWitch creates the wild layer with the tall icon 12, and it
 * must run before StickWild, which inserts a shared icon 16 at reel positions in that layer.
 * HideTallWitchAsync plays the tall icon out, empties the wild layer and drops both icons, so the
 * next StickWild creates icon 16 again. The other methods copy view-reel ids into stopped entities
 * or switch icon states.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Slot;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Slot.Components;
using MinigameEngine;
using Monosyne;
using Monosyne.Components;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Core.BaseGame.MachineResponse;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine.StateMachine;
using Monosyne.Ext;
using TelmeRia.Shared.Slot.MultiEngine;

namespace TelmeRia.Slot.Slot.Slot200 {

	public class Slot200StikyIconAnimatorComponent : SlotComponent, IStikyIconAnimator {
		private const string IconsNormalState = "reel";

		/// <summary>
		/// Icon ids whose first child is switched between the normal and dimmed states; ids 2 and
		/// 12 are left out.
		/// </summary>
		private readonly int[] IconIdsToDim = { 3, 4, 5, 6, 7, 8, 9, 10, 11, 13 };
		
		private GameComponent _dimmedIconsHolder;
		private IconsNode _stickyDimmedIconsScene;
		private GameComponent _wildsIconHolder;
		private IconsNode _stickyWildsIconsScene;
		private GameComponent _tallIcon;
		private GameComponent _wildIcon;
		/// <summary>
		/// Entity.Set with this index writes the icon id an entity shows, as SetMainEngineIcons
		/// does with view-reel ids.
		/// </summary>
		private Index _drawIndex;
		private MultiEngineMachineEnvironment _multiEnvironment;
		
		public override void Initialize() {
			base.Initialize();
			_wildsIconHolder = MachineEnvironment.SlotScene.FindById("anim_12_3x1");
			_drawIndex = MachineEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);
			_multiEnvironment = (MultiEngineMachineEnvironment)MachineEnvironment;
			_stickyDimmedIconsScene = new IconsNode(MachineEnvironment.Game);
			_stickyDimmedIconsScene.DrawOrder = 2;
			_dimmedIconsHolder = MachineEnvironment.SlotScene.FindById("dimmed_holder_1");
			_dimmedIconsHolder.AddChild(_stickyDimmedIconsScene);
		}

		public override void Deinitialize() {
			base.Deinitialize();
			_stickyDimmedIconsScene.DrawableIcons.Clear();
			_stickyDimmedIconsScene.Deinitialize();
		}

		public void StickWild(int reelIndex, int lineIndex) {
			// Icon 16 is created once and shared by every wild stuck until HideTallWitchAsync
			// clears it; its idle event is posted only when it is created.
			if (_wildIcon == null) {
				_wildIcon = MachineEnvironment.ReelEngine.IconModel.Icon(16, true);
				_wildIcon.GetChildren()[0].PostStateMachineEvent("idle");
			}
			
			// Needs the layer from StickTallWitch. Positions are relative to reel 2, where the
			// tall icon sits at (0, 0): reel 0 maps to -2 symbol widths and reel 4 to +2.
			_stickyWildsIconsScene.DrawableIcons.Insert(0, new ReelsEngine.ReelsSceneObjects.IconsInfo() {
				Icon = _wildIcon, Id = 16, Position = PositionOnReels(reelIndex - 2, lineIndex)});
		}

		public void ClearStyckIcons() {
			_stickyDimmedIconsScene.DrawableIcons.Clear();
			foreach (int engineIndex in Slot200Constants.RespinsEngines) {
				TelmeRia.Core.ReelEngine engine = _multiEnvironment.MultiReelEngines.ReelEngines[engineIndex];
				for (int reel = 0; reel < 5; reel++) {
					// Writes id 20, the same value LeaveOnlyNewWilds writes into cells that are
					// not new wilds, into the first entity of five reels on each respins engine.
					engine.GetForceStopedEntity(reel, 0).Set(_drawIndex, 20);
				}
			}
		}

		public void SetMainEngineIcons(List<List<int>> originalReels, bool isRecovery) {
			TelmeRia.Core.ReelEngine mainEngine = MachineEnvironment.ReelEngine;
			for (int reel = 0; reel < originalReels.Count; reel++) {
				for (int line = 0; line < originalReels[reel].Count; line++) {
					Entity entity = mainEngine.GetStopedEntity(reel, line);
					// Reel 2 keeps its entities, except on recovery, when every cell on it is set
					// to icon 2.
					if (reel != 2) {
						entity.Set(_drawIndex, originalReels[reel][line]);
					} else if (isRecovery) {
						entity.Set(_drawIndex, 2);
					}
				}
			}
		}

		public void StickDimmedIcons(List<List<int>> viewReels) {
			for (int reel = 0; reel < viewReels.Count; reel++) {
				for (int line = 0; line < viewReels[reel].Count; line++) {
					// Each cell that is not icon 2 gets an icon in the dimmed layer at its grid
					// position; wild cells are left to the wild layer.
					if (viewReels[reel][line] != 2) {
						int iconId = viewReels[reel][line];
						var icon = MachineEnvironment.ReelEngine.IconModel.Icon(iconId, false);
						_stickyDimmedIconsScene.DrawableIcons.Add(new ReelsEngine.ReelsSceneObjects.IconsInfo() { Icon = icon, Id = iconId, 
							Position = PositionOnReels(reel, line) });
					}
				}
			}
		}

		public void StickTallWitch() {
			// Each call creates a new wild layer and adds it to the holder; the tall icon 12 sits
			// at the layer's origin.
			_stickyWildsIconsScene = new IconsNode(MachineEnvironment.Game);
			_wildsIconHolder.AddChild(_stickyWildsIconsScene);
			_tallIcon = MachineEnvironment.ReelEngine.IconModel.Icon(12, true);
			_stickyWildsIconsScene.DrawableIcons.Add(new ReelsEngine.ReelsSceneObjects.IconsInfo() { Icon = _tallIcon, Id = 12, Position = new Vector2D(0f, 0f) });
			_tallIcon.GetChildren()[0].PostStateMachineEvent("idle");
		}

		public async Task HideTallWitchAsync() {
			// All stuck wilds share one icon 16, so this one event animates them all while the
			// tall icon steps through anim, static and default, waiting for each before the next.
			_wildIcon?.GetChildren()[0].PostStateMachineEvent("anim");
			GameComponent realTallICon = _tallIcon.GetChildren()[0];
			await realTallICon.PostStateMachineEventAsync("anim");
			await realTallICon.PostStateMachineEventAsync("static");
			await realTallICon.PostStateMachineEventAsync("default");
			// Clearing the layer and nulling both icons makes the next StickWild create a fresh
			// icon 16.
			_stickyWildsIconsScene.DrawableIcons.Clear();
			_tallIcon = null;
			_wildIcon = null;
		}

		public void DimIcons() {
			SetIconsToState("fs");
		}
		public void UnDimIcons() {
			SetIconsToState(IconsNormalState);
		}

		private void SetIconsToState(string state) {
			foreach (int iconIds in IconIdsToDim) {
				// Posts the state to the first child of each listed icon: fs when dimming and reel
				// when restoring.
				MachineEnvironment.IconModel.Icon(iconIds, false).GetChildren()[0].PostStateMachineEvent(state);
			}
		}
		
		private Vector2D PositionOnReels(int reelIndex, int lineIndex) {
			return new Vector2D(MachineEnvironment.ReelEngine.ReelConfig.SymbolSize.X  * reelIndex, 
				MachineEnvironment.ReelEngine.ReelConfig.SymbolSize.Y  * lineIndex);
		}
	}
}
