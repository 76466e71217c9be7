namespace MinigameEngine.Infrastructure.Configuration
{
    /// <summary>
    /// A numbered id pattern: Value is a format such as "btn{0}" filled with 0 to Count - 1.
    /// </summary>
    public class ComponentTemplateConfiguration
    {
        public ComponentTemplateConfiguration(string value, int count, string sourceScene)
        {
            Value = value;
            Count = count;
            SourceScene = sourceScene;
        }

        public string Value { get; }

        public int Count { get; }

        public string SourceScene { get; }
    }
}
