/*
 * Fills the IEndGameComponent contract with no behaviour: Source is never assigned and stays null,
 * Enable just stores its value, and ProceedMessage, Start and Dispose do nothing.
 */
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;

using Monosyne.Components;

namespace MinigameEngine.Core.Components
{
    public class EndGameComponent : IEndGameComponent
    {
        #region Implementation of ISpecialRoundComponent

        public GameComponent Source { get; }

        public bool Enable { get; set; }

        #endregion

        #region Implementation of IDisposable

        public void Dispose()
        {
        }

        #endregion

        #region Implementation of IComponent

        public void ProceedMessage(IMessageCore message)
        {
        }

        public void Start()
        {
            
        }

        #endregion
    }
}
