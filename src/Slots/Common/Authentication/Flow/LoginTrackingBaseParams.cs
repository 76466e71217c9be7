namespace Slots.Common.Authentication.Flow
{
    public class LoginTrackingBaseParams
    {
        public string AppFlyerId { get; set; }
        public string Carrier { get; set; }
        public long ReloadElapsed { get; set; }
        public long ResumeElapsed { get; set; }
        public string UserAgent { get; set; }
    }
}
