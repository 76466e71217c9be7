namespace MinigameEngine.Infrastructure.Configuration
{
    /// <summary>
    /// How a dynamic button is made: the node SourceId of the scene file SourceScene is copied and
    /// named by the TemplateId format filled with the button's number.
    /// </summary>
    public class ComponentCreateConfiguration
    {
        public ComponentCreateConfiguration(string sourceScene, string sourceId, string templateId)
        {
            SourceScene = sourceScene;
            SourceId = sourceId;
            TemplateId = templateId;
        }

        public string SourceScene { get; }

        public string SourceId { get; }

        public string TemplateId { get; }
    }
}
