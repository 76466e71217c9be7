using MinigameEngine.Infrastructure.Enums;

namespace MinigameEngine.Infrastructure.Configuration
{
    /// <summary>
    /// One Component of a round: what kind of component it is, the ids of its buttons, and how its
    /// buttons are made when they are created at run time.
    /// </summary>
    public class ComponentConfiguration
    {
        public ComponentConfiguration(string type, string behaviour, ComponentTemplateConfiguration template, string sendValue,
            string name, ComponentCreateConfiguration creation, ComponentTemplateConfiguration placeHolder, int interval)
        {
            Type = ConfigurationValue.ToEnum<ComponentType>(type);
            Behaviour = ConfigurationValue.ToEnum<BehaviourType>(behaviour);
            Template = template;
            SendValue = ConfigurationValue.ToEnum<SendType>(sendValue);
            Name = name;
            Creation = creation;
            PlaceHolder = placeHolder;
            Interval = interval;
        }

        public ComponentType Type { get; }

        public BehaviourType Behaviour { get; }

        public ComponentTemplateConfiguration Template { get; }

        public SendType SendValue { get; }

        public string Name { get; }

        public ComponentCreateConfiguration Creation { get; }

        public ComponentTemplateConfiguration PlaceHolder { get; }

        public int Interval { get; }
    }
}
