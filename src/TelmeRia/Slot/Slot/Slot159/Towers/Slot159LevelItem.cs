/*
 * One tower level. It finds the txt bitmap text under its scene node and computes its prize as bet
 * times its multiplier. It switches the scene state machine between default, current and anim.
 * PostConstruction(bet) sets the first prize, so it must run before Prize is read.
 */
using TelmeRia.PririTix;
using Slots.Common.Utils;
using Monosyne.Scene.V3;
using ControlNode = Monosyne.Scene.V3.ControlNode;
using static Monosyne.Ext.NodeExtensions;

namespace TelmeRia.Slot.Slot.Slot159.Towers
{
    public class Slot159LevelItem : IPostConstructionWithParameter<long>
    {
        private const string CurrentState = "current";

        private readonly ControlNode _scene;
        /// <summary>
        /// Protected so the jackpot level can compute the same prize with its own formatting.
        /// </summary>
        protected readonly double _multiplier;

        protected readonly BitmapTextNode _coins;
        public double Prize { get; protected set; }

        public Slot159LevelItem(ControlNode scene, double multiplier)
        {
            _scene = scene;
            _multiplier = multiplier;

            _coins = _scene.FindById<BitmapTextNode>("txt");
        }

        public void PostConstruction(long bet)
        {
            ChangeBet(bet);
        }

        public void Reset()
        {
            _scene.PostStateMachineEvent("default");
        }

        public void SetCurrent()
        {
            _scene.PostStateMachineEvent(CurrentState);
        }

        public void SetActive()
        {
            _scene.PostStateMachineEvent("anim");
        }

        /// <summary>
        /// Prize is a double, so for example a bet of 200 with multiplier 1.5 gives 300. Overrides
        /// replace the displayed format.
        /// </summary>
        public virtual void ChangeBet(long bet)
        {
            Prize = bet * _multiplier;
            _coins.TextRenderer.Text = Prize.ToShortenedString(6);
        }
    }
}
