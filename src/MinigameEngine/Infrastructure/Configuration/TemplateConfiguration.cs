using Monosyne.Xml;

namespace MinigameEngine.Infrastructure.Configuration
{
    /// <summary>
    /// The Execute and Parameters sections under Templates that every round can use; either may be
    /// null when the file has none.
    /// </summary>
    public class TemplateConfiguration
    {
        public TemplateConfiguration(XmlNode templateExecution, XmlNode templateParameters)
        {
            TemplateExecution = templateExecution;
            TemplateParameters = templateParameters;
        }

        public XmlNode TemplateExecution { get; }

        public XmlNode TemplateParameters { get; }
    }
}
