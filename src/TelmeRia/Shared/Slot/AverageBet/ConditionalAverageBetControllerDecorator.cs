using TelmeRia.Core.Conditions;

namespace TelmeRia.Shared.Slot.AverageBet
{
    /// <summary>
    /// Passes the switches between the average bet and the last bet on to the wrapped controller only
    /// while the condition holds (e.g. "IsSuperFreeSpins"); otherwise the bet stays as it is.
    /// </summary>
    public class ConditionalAverageBetControllerDecorator : IAverageBetController
    {
        private readonly IAverageBetController _controller;
        private readonly ICondition _condition;

        public ConditionalAverageBetControllerDecorator(IAverageBetController controller, ICondition condition)
        {
            _controller = controller;
            _condition = condition;
        }

        public void SetAverageBet()
        {
            if (_condition.IsSatisfied())
            {
                _controller.SetAverageBet();
            }
        }

        public void SetLastBet()
        {
            if (_condition.IsSatisfied())
            {
                _controller.SetLastBet();
            }
        }
    }
}
