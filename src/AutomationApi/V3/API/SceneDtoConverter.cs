/*
 * Builds the data objects sent to clients from game component containers. Each container's Source
 * is matched against text renderers, text edit nodes, generic text editor nodes, plain nodes and
 * the game, in that order. The text checks come first so that text nodes keep their text instead
 * of falling into the plain-node branch. FillInFrom copies id, touch, visibility, states and type
 * name from the node. SceneVisibilityHook then replaces visibility with the container's on-screen
 * test. ConvertTree repeats this recursively over GetChildren to build a tree, while the list
 * overload returns flat entries without children.
 */
using System;
using System.Linq;
using AutomationApi.Navigator.Container;
using AutomationApi.V3.API.Ext;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using AutomationApi.API;
using AutomationApi.API.Dto;
using AutomationApi.API.Ext;
using AutomationApi.Navigator.Mapping;

namespace AutomationApi.V3.API
{
    internal partial class SceneDtoConverter : ISceneDtoConverter
    {
        private readonly ISceneTypeNameMapping _nameMapping;
        /// <summary>
        /// The open generic type cannot be tested with is, so checks go through
        /// IsSubclassOfRawGeneric against this definition.
        /// </summary>
        private readonly Type _abstractTextEditorNodeType = typeof (AbstractTextEditorNode<,>);

        public SceneDtoConverter(ISceneTypeNameMapping nameMapping)
        {
            _nameMapping = nameMapping;
        }

        /// <summary>
        /// Produces one flat entry per container, in list order, with no children attached.
        /// </summary>
        public System.Collections.Generic.List<SceneDto> Convert(
            System.Collections.Generic.List<IGameComponentContainer> containerList)
        {
            return containerList.Select(Convert).ToList();
        }

        public SceneContainerDto ConvertTree(IGameComponentContainer container)
        {
            // dto stays null when no branch matches, which leads to the exception below.
            SceneContainerDto dto = null;
            var coordinateSystem = container.GetCoordinateSystem();
            if (container.Source is AbstractTextRendererNode)
            {
                dto = ToTextContainerDto((SceneTextDto)
                    SceneVisibilityHook(Convert((AbstractTextRendererNode) container.Source, coordinateSystem),
                                        container, coordinateSystem));
            }
            else if (container.Source is AbstractTextEditNode)
            {
                dto = ToTextContainerDto((SceneTextDto)
                    SceneVisibilityHook(Convert((AbstractTextEditNode) container.Source, coordinateSystem),
                                        container, coordinateSystem));
            }
            else if (container.Source.GetType().IsSubclassOfRawGeneric(_abstractTextEditorNodeType) &&
                     container.Source is AbstractNode)
            {
                dto = ToTextContainerDto((SceneTextDto)
                    SceneVisibilityHook(ConvertAbstractTextEditorNode((AbstractNode) container.Source),
                                        container, coordinateSystem));
            }
            else if (container.Source is AbstractNode)
            {
                dto = ToContainerDto(
                    SceneVisibilityHook(Convert((AbstractNode) container.Source, coordinateSystem),
                                        container, coordinateSystem));
            }
            // This is a separate if rather than another else branch, so a game source overwrites
            // whatever an earlier branch produced.
            if (container.Source is Monosyne.Game)
            {
                dto = ToContainerDto(
                    SceneVisibilityHook(Convert((Monosyne.Game) container.Source), container, coordinateSystem));
            }
            if (dto == null)
            {
                // The message names the container's type, not the type of its Source.
                throw new ArgumentException("Could not convert " + container.GetType().FullName + " to SceneDto");
            }
            // Recursion visits every child container, so the whole subtree below this container is
            // converted in one call.
            dto.children = container.GetChildren().Select(ConvertTree).ToArray();
            return dto;
        }

        /// <summary>
        /// Only the type name is set here. Visibility and touch come from SceneVisibilityHook, and
        /// the remaining fields keep their defaults.
        /// </summary>
        private SceneDto Convert(Monosyne.Game game)
        {
            return new SceneDto
                {
                    type = _nameMapping.GetName(game)
                };
        }

        /// <summary>
        /// The coordinate system is applied afterwards by SceneVisibilityHook rather than here.
        /// </summary>
        private SceneDto Convert(AbstractNode node, RectangleF coordinateSystem)
        {
            return FillInFrom(new SceneDto(), node);
        }

        private SceneTextDto Convert(AbstractTextRendererNode node, RectangleF coordinateSystem)
        {
            // FillInFrom returns the same instance it is given, so the as cast gets back the
            // SceneTextDto with its text already set.
            return FillInFrom(new SceneTextDto
                {
                    text = node.TextRenderer.Text
                }, node) as SceneTextDto;
        }

        private SceneTextDto Convert(AbstractTextEditNode node, RectangleF coordinateSystem)
        {
            return FillInFrom(new SceneTextDto
                {
                    text = node.TextLineRenderer.Text
                }, node) as SceneTextDto;
        }

        private SceneTextDto ConvertAbstractTextEditorNode(AbstractNode abstractTextEditorNode)
        {
            // The generic editor type cannot be cast to statically, so the text is read through
            // the node's property map by the name "Text".
            var text = abstractTextEditorNode.GetPropertyMap().GetPropertyHolder<string>("Text").Get(abstractTextEditorNode);
            return FillInFrom(new SceneTextDto
            {
                text = text
            }, abstractTextEditorNode) as SceneTextDto;
        }

        private SceneDto Convert(IGameComponentContainer container)
        {
            var coordinateSystem = container.GetCoordinateSystem();
            if (container.Source is AbstractTextRendererNode)
            {
                return
                    SceneVisibilityHook(Convert((AbstractTextRendererNode) container.Source, coordinateSystem),
                                        container, coordinateSystem);
            }
            if (container.Source is AbstractTextEditNode)
            {
                return
                    SceneVisibilityHook(Convert((AbstractTextEditNode) container.Source, coordinateSystem),
                                        container, coordinateSystem);
            }
            if (container.Source.GetType().IsSubclassOfRawGeneric(_abstractTextEditorNodeType) &&
                container.Source is AbstractNode)
            {
                return
                    SceneVisibilityHook(ConvertAbstractTextEditorNode((AbstractNode) container.Source),
                                        container, coordinateSystem);
            }
            if (container.Source is AbstractNode)
            {
                return
                    SceneVisibilityHook(Convert((AbstractNode) container.Source, coordinateSystem),
                                        container, coordinateSystem);
            }
            if (container.Source is Monosyne.Game)
            {
                return
                    SceneVisibilityHook(Convert((Monosyne.Game) container.Source),
                                        container, coordinateSystem);
            }

            throw new ArgumentException("Could not convert " + container.GetType().FullName + " to SceneDto");
        }

        /// <summary>
        /// Copies only the five shared fields. Text and children are not copied, so callers set
        /// text in the initializer and children afterwards. The states reference is shared rather
        /// than duplicated.
        /// </summary>
        private SceneDto FillInFrom(SceneDto what, SceneDto dto)
        {
            what.id = dto.id;
            what.states = dto.states;
            what.touchable = dto.touchable;
            what.type = dto.type;
            what.visible = dto.visible;
            return what;
        }

        private SceneDto FillInFrom(SceneDto dto, AbstractNode node)
        {
            dto.id = node.Id;
            // These node-level values are provisional; SceneVisibilityHook overwrites visible and
            // narrows touchable.
            dto.touchable = node.IsTouchable();
            dto.visible = node.IsVisible();
            // Only ControlNode has a state machine. For other nodes, null is passed to
            // CollectStates.
            dto.states = CollectStates((node as ControlNode)?.StateMachine).ToArray();
            dto.type = _nameMapping.GetName(node);
            return dto;
        }

        /// <summary>
        /// Replaces visibility with the on-screen test in the container's coordinate system, and
        /// keeps touchable only if the node is also visible. A node that is touchable but
        /// off-screen ends up with visible false and touchable false.
        /// </summary>
        private SceneDto SceneVisibilityHook(SceneDto dto, IGameComponentContainer container,
                                             RectangleF coordinateSystem)
        {
            dto.visible = container.IsVisibleOnScreen(coordinateSystem);
            dto.touchable = dto.touchable && dto.visible;
            return dto;
        }

        /// <summary>
        /// Children are left unset here; ConvertTree fills them in after this returns.
        /// </summary>
        private SceneContainerDto ToTextContainerDto(SceneTextDto dto)
        {
            return FillInFrom(new SceneTextContainerDto { text = dto.text }, dto) as SceneTextContainerDto;
        }

        private SceneContainerDto ToContainerDto(SceneDto dto)
        {
            return FillInFrom(new SceneContainerDto(), dto) as SceneContainerDto;
        }
    };
}
