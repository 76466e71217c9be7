/*
 * Supplies the scene node ids and state names the shared progressive component looks up for this
 * slot's meter, prize labels, spin feedback, promotion object and flying object.
 */
namespace TelmeRia.Slot.Slot.Slot54
{
    internal class Slot54ProgressiveNameConvention : IProgressiveNameConvention
    {
        public string ProgressHolder { get { return "progress_bar_holder"; } }
        public string ProgressBar { get { return "progress"; } }
        public string ProgressSize { get { return "progressSize"; } }

        public string EndProgress { get { return "endProgressHolder"; } }

        public string CurrentProgress { get { return "currentProgress"; } }

        public string PrizeCoins { get { return "prizeCoins"; } }
        public string PrizeKeys { get { return "prizeKey"; } }

        public string SpinFeedBack { get { return "Coin"; } }
        public string SpinFeedBackState { get { return "anim"; } }

        /// <summary>
        /// Moon is the same node that Slot54ProgressiveGameComponent hides during its intro and
        /// shows again when the game ends.
        /// </summary>
        public string PromotionObject { get { return "Moon"; } }
        public string PromotionState { get { return "MoonJump"; } }
        public string PromotionStateReset { get { return "Show"; } }

        public string FlyingObjState { get { return "sound"; } }

        public string WinState { get { return ""; } }
    }
}
