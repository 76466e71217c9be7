using System.Collections.Generic;
using System.Globalization;
using MinigameEngine.Infrastructure.Enums;
using Monosyne.Xml;

namespace MinigameEngine.Infrastructure.Configuration
{
    /// <summary>
    /// One Round of the configuration file: its scene and how it is shown, its components, and its
    /// own Execute and Parameters sections (null when absent).
    /// </summary>
    public class RoundConfiguration
    {
        public RoundConfiguration(string name, string type, string scene, string sceneAlign, bool jump, XmlNode executeSection,
            XmlNode parametersSection, string dimPercent, List<ComponentConfiguration> components, string returns, string isFinalRound)
        {
            Name = name;
            Type = ConfigurationValue.ToEnum<RoundType>(type);
            Scene = scene;
            SceneAlign = ConfigurationValue.ToEnum<SceneAlign>(sceneAlign);
            Jump = jump;
            ExecuteSection = executeSection;
            ParametersSection = parametersSection;
            DimPercent = string.IsNullOrEmpty(dimPercent) ? 0 : double.Parse(dimPercent, CultureInfo.InvariantCulture);
            Components = components;
            // The return attribute may name several values, e.g. "TotalWin, Picks".
            Returns = ConfigurationValue.ToEnum<RoundReturn>(returns);
            IsFinalRound = !string.IsNullOrEmpty(isFinalRound) && bool.Parse(isFinalRound);
        }

        public string Name { get; }

        public RoundType Type { get; }

        public string Scene { get; }

        public SceneAlign SceneAlign { get; }

        public bool Jump { get; }

        public XmlNode ExecuteSection { get; }

        public XmlNode ParametersSection { get; }

        public double DimPercent { get; }

        public List<ComponentConfiguration> Components { get; }

        public RoundReturn Returns { get; }

        public bool IsFinalRound { get; }
    }
}
