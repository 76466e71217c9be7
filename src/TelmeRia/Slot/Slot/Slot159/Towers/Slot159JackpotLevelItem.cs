/*
 * Jackpot level whose prize, bet times multiplier, is shown as a full comma-separated number, not
 * the shortened text the base level uses.
 */
using Monosyne.Scene.V3;
using static Monosyne.Ext.TypeExtensions;

namespace TelmeRia.Slot.Slot.Slot159.Towers
{
    public class Slot159JackpotLevelItem : Slot159LevelItem
    {
        public Slot159JackpotLevelItem(ControlNode scene, double multiplier) : base(scene, multiplier)
        {
        }

        public override void ChangeBet(long bet)
        {
            Prize = bet * _multiplier;
            _coins.TextRenderer.Text = Prize.ToCommaSeparatedString();
        }
    }
}
