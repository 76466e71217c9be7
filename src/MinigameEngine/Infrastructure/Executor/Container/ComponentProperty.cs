namespace MinigameEngine.Infrastructure.Executor.Container
{
    /// <summary>
    /// A property a component step sets: its value expression and the optional format its values
    /// are written in.
    /// </summary>
    public class ComponentProperty
    {
        public string Value { get; set; }

        public string DataFormat { get; set; }
    }
}
