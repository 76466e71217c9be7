namespace MinigameEngine.Infrastructure.Parameters
{
    /// <summary>
    /// One Parameter of a Parameters section: a round-data name and the value, or value expression,
    /// it takes.
    /// </summary>
    public class ParameterConfiguration
    {
        public ParameterConfiguration(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public string Value { get; }
    }
}
