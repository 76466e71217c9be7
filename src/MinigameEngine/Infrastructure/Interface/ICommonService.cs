/*
 * Declares scene layout helpers that center a round scene within the game, fix its slot coordinate
 * positions and expose the footer draw order.
 */
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Components;

namespace MinigameEngine.Infrastructure.Interface
{
    public interface ICommonService
    {
        void CenterSceneFullPosition(GameComponent roundScene, Monosyne.Game game);
        void CenterScene(GameComponent roundScene, Monosyne.Game game);
        void FixSlotCoordinateSystemPosition(GameComponent roundScene);
        int FooterDrawOrder { get; }
        
    }
}
