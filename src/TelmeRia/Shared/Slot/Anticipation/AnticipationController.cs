using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.Anticipation
{
    /// <summary>
    /// Works out which reels anticipate the given icons and hands the result to the provider the
    /// reels read it from.
    /// </summary>
    public class AnticipationController : IAnticipationController
    {
        private readonly IAnticipatorCalculator _calculator;
        private readonly IAnticipationProvider _anticipationProvider;

        public IList<int> AnticipatedIconIds { get; }

        public AnticipationController(IList<int> anticipatedIconIds, IAnticipatorCalculator calculator,
            IAnticipationProvider anticipationProvider)
        {
            AnticipatedIconIds = anticipatedIconIds;
            _calculator = calculator;
            _anticipationProvider = anticipationProvider;
        }

        public virtual AnticipationResult CalculateAnticipation(List<List<int>> viewReels)
        {
            return new AnticipationResult(_calculator.Calculate(AnticipatedIconIds, viewReels));
        }

        public void ProcessAnticipation(List<List<int>> viewReels)
        {
            _anticipationProvider.Update(CalculateAnticipation(viewReels));
        }
    }
}
