/*
 * Builds V3 view contexts for a canvas component and accepts a parent cancellation token.
 */
using System.Threading;
using Slots.Common.StagesBase;
using Monosyne.Components;

namespace ZALVETIA.Common.UserInterface
{
   public interface IViewContextFactory
   {
      IViewContext GetViewContextV3(GameComponent canvas);

      void SetParentCancellationToken(CancellationToken token);
   }
}
