using Monosyne.Scene.V3;

namespace TelmeRia.Slot.ReferenceAnticipators
{
    /// <summary>
    /// Makes a new, empty anticipators render on its own node of the game.
    /// </summary>
    public static class ReferenceAnticipatorsRenderBuilder
    {
        public static IReferenceAnticipatorsRender GetReferenceAnticipatorsRender(Monosyne.Game game)
        {
            return new ReferenceAnticipatorsRender(new ContainerNode(game));
        }
    }
}
