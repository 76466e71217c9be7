using System;

namespace Slots.Common.Screen
{
    /// <summary>
    /// The device's screen: its long side over its short side (1.775 for a 16:9 phone), and the scene shape
    /// that ratio is nearest to.
    /// </summary>
    public class DeviceScreen
    {
        private const float Ratio4X3 = 4f / 3f;
        private const float Ratio16X9 = 16f / 9f;

        public DeviceScreen(int width, int height)
        {
            ScreenAspectRatio = (float) Math.Max(width, height) / Math.Min(width, height);
        }

        public float ScreenAspectRatio { get; }

        public AspectRatio SceneAspectRatio =>
            ScreenAspectRatio - Ratio4X3 < Ratio16X9 - ScreenAspectRatio ? AspectRatio.Aspect4X3 : AspectRatio.Aspect16X9;
    }
}
