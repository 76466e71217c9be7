namespace TelmeRia.Slot.Slot.Slot237.Progress.Accumulator {
    using Monosyne.Actions.Interval;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;
    using ReelsEngine.V2ToV3Migration;

    /// <summary>
    /// Базовый шаг прогресса
    /// </summary>
    public class Slot237AccumulatorStep {
        private readonly AbstractNode _scene;
        private readonly int _stepIndex;

        /// <summary>
        /// Сцена шага
        /// </summary>
        protected readonly AbstractNode _stepScene;

        /// <summary>
        /// Анимация активации шага
        /// </summary>
        public AbstractIntervalAction ActivateAction { get; private set; }

        /// <summary>
        /// Постоянная анимация сундука
        /// </summary>
        public AbstractIntervalAction AnimAction { get; private set; }

        /// <summary>
        /// Анимация возврата в начальное состояние
        /// </summary>
        public AbstractIntervalAction ResetAction { get; private set; }

        /// <summary>
        /// Анимация возврата в состояние с неактивным прогрессом (при смене приза)
        /// </summary>
        public AbstractIntervalAction UpdateAnimation { get; private set; }

        /// <summary>
        /// Анимация при выигрыше
        /// </summary>
        public AbstractIntervalAction WinAction { get; private set; }

        /// <summary>
        /// Анимация при притухании
        /// </summary>
        public AbstractIntervalAction DimmedAction { get; private set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        public Slot237AccumulatorStep(AbstractNode scene, int stepIndex) {
            // The parent scene is kept so the activation animation can be read from it, not from
            // the step node.
            _scene = scene;
            // Step nodes are named by index, for example index 3 gives "step_3"; the node must
            // exist in the scene.
            _stepScene = scene.FindById($"step_{stepIndex}");
            _stepIndex = stepIndex;
        }

        /// <summary>
        /// Инициализация анимаций сундука
        /// </summary>
        public void Initialize() {
            // Animations are read only here; until Initialize is called, all action properties are
            // null.
            WinAction = GetAnimation(_stepScene, "win");
            AnimAction = GetAnimation(_stepScene, "anim");
            ResetAction = GetAnimation(_stepScene, "static");
            DimmedAction = GetAnimation(_stepScene, "dimmed");
            UpdateAnimation = GetAnimation(_stepScene, "update_coins");
            // Activation is a state of the parent scene named after the step, while the other
            // animations come from the step node itself.
            ActivateAction = GetAnimation(_scene, $"step_{_stepIndex}");
        }

        /// <summary>
        /// Virtual so derived steps can supply animations from somewhere else.
        /// </summary>
        protected virtual AbstractIntervalAction GetAnimation(AbstractNode scene, string state) {
            return scene.GetAnimation(state);
        }
    }
}
