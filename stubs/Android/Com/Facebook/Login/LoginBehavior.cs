// Stands in for Com.Facebook.Login.LoginBehavior: how the login dialog is shown, a Java enum.
namespace Com.Facebook.Login
{
    public sealed class LoginBehavior : Java.Lang.Object
    {
        private readonly string _name;

        private LoginBehavior(string name)
        {
            _name = name;
        }

        public static LoginBehavior NativeWithFallback { get; } = new LoginBehavior("NATIVE_WITH_FALLBACK");
        public static LoginBehavior NativeOnly { get; } = new LoginBehavior("NATIVE_ONLY");
        public static LoginBehavior WebOnly { get; } = new LoginBehavior("WEB_ONLY");

        public static LoginBehavior ValueOf(string name)
        {
            // Only three constants exist here, so names the SDK also defines, such as KATANA_ONLY,
            // throw.
            foreach (var value in new[] { NativeWithFallback, NativeOnly, WebOnly })
                if (value._name == name)
                    return value;
            throw new Java.Lang.IllegalArgumentException("No enum constant com.facebook.login.LoginBehavior." + name);
        }

        public override string ToString() => _name;
    }
}
