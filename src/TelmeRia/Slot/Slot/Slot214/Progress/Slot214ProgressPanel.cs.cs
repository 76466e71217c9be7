using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.ProgressPanel;
using System.Threading.Tasks;
using System.Collections.Generic;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot214.Progress
{
    internal class Slot214ProgressPanel<TProgressPanelView> : ProgressPanel<TProgressPanelView>
        where TProgressPanelView : Slot214ProgressPanelView
    {
        /// <summary>
        /// Progress value last animated to; Run animates only when Current differs from it.
        /// </summary>
        public int Previous { get; protected set; }
        public Slot214ProgressPanel (TProgressPanelView view, List<int> progressIcons) : base(view, progressIcons) 
        {
            
        }

        public override void Initialize(ProgressiveState progressiveState, MachineEnvironment machineEnvironment)
        {
            base.Initialize(progressiveState, machineEnvironment);
            Previous = Current;
        }

        /// <summary>
        /// Progress arrives scaled to 0..100. Example: Current 90, server 110, next 10; 90 &gt; 10
        /// so the bar fills to 100, reports a bonus, then resets to 10.
        /// </summary>
        public async Task<ProgressResult> Run (List<IconIndex> icons, ProgressiveState state)
        {
            // Менять будем только current так, чтобы состояние нужного сервера было в Current и MachineComponents
            ProgressResult result = new ProgressResult();
            // т.к. состояние сервера может быть большим или нулевым (если были секретки затройное, за 2 спина срабатывание левого и правого), то корректируем его
            var next = state.currentProgress % state.progressiveSize;

            // ставка пришла, но прогресс полный
            if (Current != state.progressiveSize)
            {
                // Next fell below the shown value, so the server wrapped past the full mark on
                // this spin.
                if (Current > next) // вышли за границу прогресса и ставка закончилась бонусом
                {
                    result.IsBonus = true;
                    Current = state.progressiveSize;
                }
                else
                {
                    Current = state.currentProgress;
                }
            }
            else
            {
                // The bar was already full before this spin, so it animates again for the new
                // icons only and is still reported as a bonus.
                icons = GetIconsToAnimate(icons, next);
                result.IsBonus = true;
            }
            
            if (Previous != Current)
            {
                await _view.IncrementProgress(Current, state.progressiveSize, 0, icons);
            }

            // сервер начал новый прогресс, описываем `анимацию` (сбрасываем прогресс)
            if (Current == state.progressiveSize && state.currentProgress < Current)
            {
                _view.ClearProgress();
                // Keeps the remainder of the wrap, e.g. 10, so the next spin animates from there.
                Current = next;
            }

            // Готовимся к дальнейшей анимации
            Previous = Current;
            return result;
        }
        
        public void ResetProgress()
        {
            Previous = Current = 0;
            _view.ClearProgress();
        }
    }
}
