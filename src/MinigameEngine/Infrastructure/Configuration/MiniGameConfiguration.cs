using System.Collections.Generic;

namespace MinigameEngine.Infrastructure.Configuration
{
    /// <summary>
    /// A mini-game as its configuration file describes it: its rounds in file order and the
    /// templates they share.
    /// </summary>
    public class MiniGameConfiguration
    {
        public MiniGameConfiguration(string name, List<RoundConfiguration> rounds, TemplateConfiguration templateConfiguration)
        {
            Name = name;
            Rounds = rounds;
            TemplateConfiguration = templateConfiguration;
        }

        public string Name { get; }

        public List<RoundConfiguration> Rounds { get; }

        public TemplateConfiguration TemplateConfiguration { get; }
    }
}
