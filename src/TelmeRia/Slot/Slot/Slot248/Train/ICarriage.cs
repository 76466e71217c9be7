/*
 * Train carriage with a settable position, a wheel prize win, and a draw call taking game time and
 * a render context.
 */
using Monosyne;
using Monosyne.Graphics;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot248.Train {
    public interface ICarriage {
        float PositionX { get; set; }
        float PositionY { get; set; }
        void SetWin(WheelPrize prize);
        void Draw(GameTime gameGameTime, RenderContext renderContext);
    }
}
