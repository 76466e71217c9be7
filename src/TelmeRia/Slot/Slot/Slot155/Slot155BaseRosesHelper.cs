/*
 * Holds the five rose scene objects, found by id, and gives subclasses shared helpers. One writes
 * an icon's cash price into a rose's coin text. One converts a reel/row cell into scene
 * coordinates from the reel config. One returns every rose to a fixed default position and its
 * default state. The spin result is read through the response wrapper on each access.
 */
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using ReelsEngine.V2ToV3Migration;
using Monosyne;
using ReelsEngine;
using Monosyne.Components;
using Monosyne.Ext;
using Slots.Common.API.Model.Machine;
using Monosyne.Engine.Localization;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot155
{
    internal class Slot155BaseRosesHelper
    {
        protected const int RosesCount = 5;
        private readonly IReelsConfig _reelsConfig;
        private readonly ResponseWrapper _responseWrapper;
        private readonly Slot155IconsCashComponent _iconCashComponent;
        protected readonly GameComponent[] Roses;
        protected SpinResult SpinResult => _responseWrapper.GetSpinResult();
        protected readonly Vector2D DefaultPosition = new Vector2D(500, -200);

        public Slot155BaseRosesHelper(MachineEnvironment environment, Slot155IconsCashComponent iconCashComponent)
        {
            _iconCashComponent = iconCashComponent;
            _responseWrapper = environment.ResponseWrapper;
            _reelsConfig = environment.ReelConfig;
            Roses = new GameComponent[RosesCount];
            // Scene ids run from 1 (rose_1 to rose_5) while the array is 0-based, hence i - 1.
            for (int i = 1; i <= RosesCount; i++)
            {
                Roses[i - 1] = environment.SlotScene.FindById(string.Format("rose_{0}", i));
            }
        }

        protected void SetRoseText(GameComponent rose, int drawableId)
        {
            int drawableIdWithoutJackpot = drawableId;
            // Jackpot sticky icons are priced as the first rose sticky icon id, so a jackpot rose
            // shows the same coin text as a plain rose.
            if (Slot155Helper.JackpotStickyIconsIds.Contains(drawableId))
            {
                drawableIdWithoutJackpot = Slot155Helper.RoseStickyIconsIds.First();
            }

            string str = _iconCashComponent.GetIconPrice(drawableIdWithoutJackpot);
            // A rose may have several coin_txt children, and each one gets the same string.
            rose.FindAllById<GameComponent>("coin_txt").ForEach(x => x.GetFormattedTextLine().Text = str);
        }

        protected Vector2D PositionInReels(int reelIndex, int lineIndex)
        {
            return new Vector2D(_reelsConfig.SymbolSize.X * reelIndex + _reelsConfig.SlotPosition.X,
                                _reelsConfig.SymbolSize.Y * lineIndex + _reelsConfig.SlotPosition.Y);
        }

        public virtual void ResetRosesStates()
        {
            foreach (GameComponent rose in Roses)
            {
                // Every rose goes back to (500,-200) and its 'default' state, wherever a previous
                // transition left it.
                rose.GetTransformModel().Position = DefaultPosition;
                rose.PostStateMachineEvent("default");
            }
        }
    }
}
