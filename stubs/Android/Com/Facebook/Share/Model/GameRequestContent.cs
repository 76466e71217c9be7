// Stands in for Com.Facebook.Share.Model.GameRequestContent: a game request, to listed friends or to a filter of them.
namespace Com.Facebook.Share.Model
{
    /// <summary>
    /// Keeps only title, message, one recipient string, data and filter, not the SDK's action type,
    /// object or suggestions. Filters are two singletons, not an enum. Build returns the Builder's
    /// one instance, so setters called later change it.
    /// </summary>
    public class GameRequestContent : Java.Lang.Object
    {
        public string Title { get; private set; }
        public string Message { get; private set; }
        public string To { get; private set; }
        public string Data { get; private set; }
        public Filters RequestFilters { get; private set; }

        public sealed class Filters : Java.Lang.Object
        {
            private Filters()
            {
            }

            public static Filters AppUsers { get; } = new Filters();
            public static Filters AppNonUsers { get; } = new Filters();
        }

        public class Builder : Java.Lang.Object
        {
            private readonly GameRequestContent _content = new GameRequestContent();

            public Builder SetTitle(string title) { _content.Title = title; return this; }
            public Builder SetMessage(string message) { _content.Message = message; return this; }
            public Builder SetTo(string to) { _content.To = to; return this; }
            public Builder SetData(string data) { _content.Data = data; return this; }
            public Builder SetFilters(Filters filters) { _content.RequestFilters = filters; return this; }
            public GameRequestContent Build() => _content;
        }
    }
}
