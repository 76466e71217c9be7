/*
 * Parses a mini-game configuration XML stream into a MiniGameConfiguration. The document is loaded
 * once in the constructor. Read walks the Root/Rounds/Round elements, collecting each round's
 * attributes, its optional Components list, and its Execute and Parameters nodes, and pairs them
 * with the shared Templates/Execute and Templates/Parameters nodes. Attribute values are passed on
 * as raw strings, except count, interval and jump, which are converted here. Dispose releases the
 * loaded document, so Read must be called before it.
 */
#region Usings

using System.Collections.Generic;
using System.IO;
using System.Linq;

using MinigameEngine.Infrastructure;
using MinigameEngine.Infrastructure.Configuration;

using Monosyne.Xml;

#endregion

namespace MinigameEngine.Core.Configuration
{
    public class XmlMiniGameConfigurationReader : IMiniGameConfigurationReader, System.IDisposable
    {
        #region Fields

        private readonly Xml xDocument;

        #endregion

        #region Constructors

        public XmlMiniGameConfigurationReader(Stream stream)
        {
            // A null stream is rejected before any loading starts.
            if (stream == null)
            {
                throw new System.ArgumentNullException("stream");
            }

            xDocument = Xml.Load(stream);
        }

        #endregion

        #region Methods

        public MiniGameConfiguration Read()
        {
            // ToArray materialises the rounds once, so the count and the loop below use the same
            // set.
            var rounds = xDocument.Root.Elements(MiniGameConfigurationConstrants.RoundsNodeName).Elements(MiniGameConfigurationConstrants.RoundNodeName).ToArray();
            // SingleOrDefault returns null when the node is absent and throws
            // InvalidOperationException when there is more than one.
            var templates = xDocument.Root.Elements(MiniGameConfigurationConstrants.TemplatesNodeName).Elements(MiniGameConfigurationConstrants.TemplatesExecute).SingleOrDefault();
            var parameters = xDocument.Root.Elements(MiniGameConfigurationConstrants.TemplatesNodeName).Elements(MiniGameConfigurationConstrants.ParametersNodeName).SingleOrDefault();
            // Missing Templates nodes reach TemplateConfiguration as null.
            var templateHolder = new TemplateConfiguration(templates, parameters);
            var configRounds = new List<RoundConfiguration>(rounds.Count());

            foreach (var round in rounds)
            {
                var name = GetAttributeValue(round, MiniGameConfigurationConstrants.CommonNameAttributeKey);

                var type = GetAttributeValue(round, MiniGameConfigurationConstrants.RoundType);

                // jump defaults to true when the attribute is absent. Any value that bool.Parse
                // rejects, such as "yes", throws FormatException.
                var jump = GetBoolAttributeValue(round, MiniGameConfigurationConstrants.Jump, true);

                var scene = GetAttributeValue(round, MiniGameConfigurationConstrants.RoundScene);

                var sceneAlign = GetAttributeValue(round, MiniGameConfigurationConstrants.RoundSceneAlign);

                var roundReturn = GetAttributeValue(round, MiniGameConfigurationConstrants.RoundReturns);

                var dimPercent = GetAttributeValue(round, MiniGameConfigurationConstrants.DimPercent);

                // isFinalRound stays a string here; unlike jump, it is not parsed.
                var isFinalRound = GetAttributeValue(round, MiniGameConfigurationConstrants.IsFinalRound);


                var components = new List<ComponentConfiguration>();
                // A round without a Components element gets an empty component list. More than one
                // such element throws.
                var rootComponent = round.Descendants(MiniGameConfigurationConstrants.RoundComponents).SingleOrDefault();
                if (rootComponent != null)
                {
                    foreach (var component in rootComponent.Descendants(MiniGameConfigurationConstrants.RoundComponent))
                    {
                        var componentTemplate = component.Descendants(MiniGameConfigurationConstrants.ComponentTemplate).SingleOrDefault();
                        var ph = component.Descendants(MiniGameConfigurationConstrants.ComponentPlaceholder).SingleOrDefault();
                        var create = component.Descendants(MiniGameConfigurationConstrants.ComponentCreate).SingleOrDefault();

                        // Template, PlaceHolder and Creation are each optional and become null
                        // when absent. Template and PlaceHolder read the same value, count and
                        // sourceScene attributes.
                        var template = componentTemplate == null
                                           ? null
                                           : new ComponentTemplateConfiguration(
                                                 GetAttributeValue(componentTemplate, MiniGameConfigurationConstrants.ComponentTemplateValue),
                                                 GetIntAttributeValue(componentTemplate, MiniGameConfigurationConstrants.ComponentTemplateCount),
                                                 GetAttributeValue(componentTemplate, MiniGameConfigurationConstrants.ComponentTemplateSourceScene));

                        var placeHolder = ph == null
                                              ? null
                                              : new ComponentTemplateConfiguration(
                                                    GetAttributeValue(ph, MiniGameConfigurationConstrants.ComponentTemplateValue),
                                                    GetIntAttributeValue(ph, MiniGameConfigurationConstrants.ComponentTemplateCount),
                                                    GetAttributeValue(ph, MiniGameConfigurationConstrants.ComponentTemplateSourceScene));

                        var disconf = create == null
                                          ? null
                                          : new ComponentCreateConfiguration(
                                                GetAttributeValue(create, MiniGameConfigurationConstrants.ComponentTemplateSourceScene),
                                                GetAttributeValue(create, MiniGameConfigurationConstrants.ComponentSourceId),
                                                GetAttributeValue(create, MiniGameConfigurationConstrants.ComponentCreateTemplate));

                        // Arguments are passed by position, so their order here must match the
                        // ComponentConfiguration constructor.
                        components.Add(
                            new ComponentConfiguration(
                                GetAttributeValue(component, MiniGameConfigurationConstrants.ComponentType),
                                GetAttributeValue(component, MiniGameConfigurationConstrants.ComoponentBehaviour),
                                template,
                                GetAttributeValue(component, MiniGameConfigurationConstrants.SendValue),
                                GetAttributeValue(component, MiniGameConfigurationConstrants.CommonNameAttributeKey),
                                disconf,
                                placeHolder,
                                GetIntAttributeValue(component, MiniGameConfigurationConstrants.ComponentInterval)));
                    }
                }

                // The Execute and Parameters nodes are taken per round, each null when missing.
                var roundExecute = round.Descendants(MiniGameConfigurationConstrants.ComponentExecute).SingleOrDefault();

                var roundParameters = round.Descendants(MiniGameConfigurationConstrants.ParametersNodeName).SingleOrDefault();

                var roundConfig = new RoundConfiguration(name, type, scene, sceneAlign, jump, roundExecute, roundParameters, dimPercent, components, roundReturn, isFinalRound);
                configRounds.Add(roundConfig);
            }

            // The game name comes from the root element's name attribute.
            return new MiniGameConfiguration(
                GetAttributeValue(xDocument.Root, MiniGameConfigurationConstrants.CommonNameAttributeKey),
                configRounds,
                templateHolder);
        }

        /// <summary>
        /// Convert.ToInt32 turns a null string into 0, so a missing count or interval reads as 0.
        /// Non-numeric text throws FormatException.
        /// </summary>
        private static int GetIntAttributeValue(XmlNode element, string name)
        {
            return System.Convert.ToInt32(GetAttributeValue(element, name));
        }

        private static string GetAttributeValue(XmlNode element, string name)
        {
            // Returns whatever the node's Attribute lookup gives. GetBoolAttributeValue treats a
            // null result as a missing attribute.
            return element.Attribute(name);
        }

        private static bool GetBoolAttributeValue(XmlNode element, string name, bool defaultValue)
        {
            var value = element.Attribute(name);

            if (value == null)
            {
                return defaultValue;
            }

            return bool.Parse(value);
        }

        #region Implementation of IDisposable

        /// <summary>
        /// Releases the document loaded in the constructor through Monosyne.Disposable.
        /// </summary>
        public void Dispose()
        {
            ((Monosyne.Disposable)xDocument).Dispose();
        }

        #endregion

        #endregion
    }
}
