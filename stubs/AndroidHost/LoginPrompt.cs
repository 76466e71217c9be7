// Stands in for the user at the app's login screen: while the screen shows its login page (its container's state is
// one of the login pages), the user taps the button of the kind of login they chose.
using System.Collections.Generic;
using System.Linq;
using Monosyne.Platform.Android;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace AndroidHost
{
    public static class LoginPrompt
    {
        public const string ScreenType = "ZALVETIA.Common.UserInterface.LoginScreen";

        /// <summary>The kinds of login the user can choose, each with its button.</summary>
        public static readonly IReadOnlyDictionary<string, string> Buttons =
            new Dictionary<string, string> { ["guest"] = "guestBtn", ["facebook"] = "fbBtn", ["oneconnect"] = "oneConnectBtn" };

        /// <summary>True while a login screen shows its login page.</summary>
        public static bool IsAsking(AndroidActivity activity) => AskingScreen(activity) != null;

        /// <summary>Taps the kind's button when the login screen asks.</summary>
        public static void Answer(AndroidActivity activity, string kind)
        {
            AskingScreen(activity)?.Descendants().OfType<ButtonNode>().FirstOrDefault(b => b.Id == Buttons[kind])?.DoClick();
        }

        private static AbstractNode AskingScreen(AndroidActivity activity)
        {
            return activity.Game?.Children.OfType<AbstractNode>().FirstOrDefault(n =>
                n.GetType().FullName == ScreenType && n.Visible && n.Descendants().OfType<ControlNode>().FirstOrDefault(c => c.Id == "container")
                    ?.StateMachine.GetActiveStates().FirstOrDefault()?.Id.ToLowerInvariant().StartsWith("login") == true);
        }
    }
}
