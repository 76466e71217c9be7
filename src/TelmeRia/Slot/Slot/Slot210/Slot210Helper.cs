/*
 * Shared Slot210 services: reel-position math for the flying-wild layer, building and animating
 * icons from the reel engine's icon model, playing named sounds, and writing the free-spin count
 * to the scene. Initialize must run before PositionOnReel because it fills the short-reel offsets.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot210
{
    public class Slot210Helper : Components.SlotComponent, ISlot210Helper
    {
        /// <summary>
        /// Vertical offset per reel: zero except on reels 1 and 3, which Initialize sets to half
        /// the symbol height.
        /// </summary>
        private readonly float[] _reelYOffset = new float[Slot210Constants.ReelsCount];

        public override void Initialize()
        {
            base.Initialize();
            float symbolYOffset = MachineEnvironment.ReelEngine.ReelConfig.SymbolSize.Y / 2;
            _reelYOffset[Slot210Constants.FirstShortReelIndex] = symbolYOffset;
            _reelYOffset[Slot210Constants.SecondShortReelIndex] = symbolYOffset;
        }

        public void PlaySound(string soundName)
        {
            var sound = MachineEnvironment.SlotScene.BfSearch<GameComponent>(soundName);
            // Posting "default" before "play" makes each call start the sound's state machine from
            // its default state.
            sound.PostStateMachineEvent("default");
            sound.PostStateMachineEvent("play");
        }

        public Vector2D PositionOnReel(int reelIndex, int lineIndex)
        {
            return new Vector2D(
                MachineEnvironment.ReelEngine.ReelConfig.SymbolSize.X * reelIndex,
                MachineEnvironment.ReelEngine.ReelConfig.SymbolSize.Y * lineIndex + _reelYOffset[reelIndex]);
        }

        public IconsInfo GetIconInfo(int reel, int line, int iconId)
        {
            var icon = MachineEnvironment.ReelEngine.IconModel.Icon(iconId, true, 0);
            return new IconsInfo
            {
                Icon = icon,
                Id = iconId,
                Position = PositionOnReel(reel, line)
            };
        }

        public void PostIconEvent(int iconId, string eventId)
        {
            // Sends the event to the first child of the model's icon, so that icon must have at
            // least one child.
            MachineEnvironment.ReelEngine.IconModel.Icon(iconId, true, 0).GetChildren()[0].PostStateMachineEvent(eventId);
        }

        public static void UpdateFreeSpinsCount(GameComponent scene, IReadOnlyDictionary<int, PayTableItem> paytable)
        {
            // Uses DefaultFreeSpinsCount (10) unless the paytable has a FreeSpinsPaytableId entry,
            // in which case that entry's first prize is used. Both text nodes get the same value.
            int freeSpinsCount = Slot210Constants.DefaultFreeSpinsCount;
            if (paytable.ContainsKey(Slot210Constants.FreeSpinsPaytableId))
            {
                freeSpinsCount = paytable[Slot210Constants.FreeSpinsPaytableId].Prizes[0];
            }
            scene.FindById<Monosyne.Scene.V3.AbstractTextRendererNode>("spinsWin_text_sticky").TextRenderer.Text = freeSpinsCount.ToString();
            scene.FindById<Monosyne.Scene.V3.AbstractTextRendererNode>("spinsWin_text_random").TextRenderer.Text = freeSpinsCount.ToString();
        }
    }
}
