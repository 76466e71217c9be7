/*
 * Adds an epic-streak mode to the footer's border indicator. After the base post-construction, it
 * records the border background's current color and starts creating an indicator control without
 * waiting for it. On the game thread the indicator is then attached to the border indicator and
 * the info text is removed. The public mode switch turns the base scatter mode on or off, paints
 * the background red or back to the recorded color, and shows or hides the indicator, so
 * PostConstruction has to run before it.
 */
using System;
using System.Linq;
using Slots.Common.SlotUi.Footer;
using TelmeRia.Slot.Footer;
using Monosyne;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;


namespace TelmeRia.Slot.Slot.Slot112.Footer
{
    /// <summary>
    /// Класса описывающий поведени футера (всего выигранный, вся нижняя полоска).
    /// </summary>
    class Slot112Footer : FooterWithTotalWinWithoutLines
    {
        private readonly TelmeRia.Shared.Slot.EnvironmentComponents.MachineEnvironment _machineEnvironment;

        private NinePatchNode _borderIndicatorBg;
        private Slot112FooterIndicator _epicStreakIndicator;
        /// <summary>
        /// Color the background goes back to when the mode is off; PostConstruction replaces it
        /// with the node's real color whenever a background node is found.
        /// </summary>
        private Color _originalBgColor = Color.Yellow;
        

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="autoSpinEnabled">Спин запущен автоматически.</param>
        /// <param name="eventAggregator">Ссылка на очередь сообщений.</param>
        public Slot112Footer(bool autoSpinEnabled, Slots.Common.IEventAggregator eventAggregator, TelmeRia.Shared.Slot.EnvironmentComponents.MachineEnvironment machineEnvironment)
            : base(autoSpinEnabled, eventAggregator)
        {
            _machineEnvironment = machineEnvironment;
        }

        public override void PostConstruction(ISlotFooter scene)
        {
            base.PostConstruction(scene);
        
            // Takes the first NinePatchNode under the border indicator; when there is none this
            // stays null and recoloring is skipped.
            _borderIndicatorBg = SlotFooter.BorderIndicator.FindByType<NinePatchNode>().FirstOrDefault();
            if (_borderIndicatorBg != null)
                _originalBgColor = _borderIndicatorBg.TransformModel.Color;
            
            CreateEpicStreakIndicator();
        }

        private async void CreateEpicStreakIndicator()
        {
            _epicStreakIndicator = await _machineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<Slot112FooterIndicator>();
            // The control is created asynchronously, and the scene-tree changes after it are
            // posted to the game thread.
            await _machineEnvironment.Dispatcher.ToGameThreadAsync(() => {
            SlotFooter.BorderIndicator.AddChild(_epicStreakIndicator);
                SlotFooter.InfoText.Parent.RemoveChild(SlotFooter.InfoText);
            });
        }

        public void SetEpicStreakBorderMode(bool enable)
        {
            SetScatterMode(enable); // Base
            
            SetEpicStreakBgColor(enable);
            SetIndicatorState(enable);
        }

        private void SetEpicStreakBgColor(bool enable)
        {
            // A missing background node just skips recoloring, while the indicator show or hide
            // still runs.
            if (_borderIndicatorBg != null)
                _borderIndicatorBg.TransformModel.Color = enable
                    ? Color.Red
                    : _originalBgColor;
        }
        
        private void SetIndicatorState(bool enable)
        {
            if (enable)
                _epicStreakIndicator.Show();
            else
                _epicStreakIndicator.Hide();
        }
    }
}
