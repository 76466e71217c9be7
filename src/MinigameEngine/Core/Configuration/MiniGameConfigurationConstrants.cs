/*
 * Holds the element and attribute names that the XML configuration reader looks up. Values that
 * start with a capital letter are used as element names, and lower-case ones as attribute names.
 */
namespace MinigameEngine.Core.Configuration
{
    public class MiniGameConfigurationConstrants
    {
        public const string RoundsNodeName = "Rounds";

        public const string RoundNodeName = "Round";

        public const string CommonNameAttributeKey = "name";

        /// <summary>
        /// Same string as RoundType. The reader looks up this one on Component elements and
        /// RoundType on Round elements.
        /// </summary>
        public const string ComponentType = "type";

        public const string RoundType = "type";

        public const string Jump = "jump";

        public const string RoundScene = "scene";

        public const string RoundSceneAlign = "sceneAlign";

        public const string RoundReturns = "return";

        public const string RoundComponents = "Components";

        public const string RoundComponent = "Component";

        public const string ComponentPlaceholder = "PlaceHolder";

        public const string ComponentTemplate = "Template";

        public const string ComponentCreate = "Creation";

        public const string ComponentTemplateValue = "value";

        public const string ComponentCreateTemplate = "template";

        public const string ComponentTemplateCount = "count";

        public const string ComponentTemplateSourceScene = "sourceScene";

        public const string ComoponentBehaviour = "behaviour";

        public const string ComponentInterval = "interval";

        /// <summary>
        /// Same text as TemplatesExecute. This one is looked for inside a Round, the other under
        /// the root Templates element.
        /// </summary>
        public const string ComponentExecute = "Execute";

        public const string ComponentSourceId = "sourceId";

        public const string SendValue = "sendValue";

        public const string DimPercent = "dimPercent";

        public const string TemplatesNodeName = "Templates";

        public const string TemplatesExecute = "Execute";

        public const string ParametersNodeName = "Parameters";

        public const string ParameterNodeName = "Parameter";

        public const string IsFinalRound = "isFinalRound";
    }
}
