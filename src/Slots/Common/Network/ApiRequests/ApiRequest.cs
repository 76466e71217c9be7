namespace Slots.Common.Network.ApiRequests
{
    public class ApiRequest
    {
        /// <summary>
        /// Cheat the test servers apply to a spin or bonus request; None and Off ask for none.
        /// </summary>
        public enum Cheat
        {
            None,
            Off,
            Default,
            Nothing,
            Unused,
            NextBonusStep,
            CustomCheat,
            physics,
        }
    }
}
