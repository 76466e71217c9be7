/*
 * Turns scene containers into transfer records, whether their source is an older scene object, a
 * newer node or the game itself. ConvertTree builds the record tree: it picks a record per
 * container, wraps it as a container record and recurses into the container's children. The flat
 * Convert(container) follows the same steps but returns only one record. Each path first picks a
 * per-kind Convert, which fills the shared fields through FillInFrom and takes its type name from
 * the injected mapping. SceneVisibilityHook then replaces visibility and touchability with
 * on-screen results.
 */
using AutomationApi.API;
using AutomationApi.API.Dto;
using AutomationApi.API.Ext;
using AutomationApi.Navigator.Container;
using AutomationApi.Navigator.Mapping;
using AutomationApi.V2.API.Ext;
using AutomationApi.V3.API.Ext;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AutomationApi.Migration.V3.API {
    partial class SceneDtoConverterMigrationV3 : ISceneDtoConverter {
        /// <summary>
        /// Supplies the type field of every record, including the game record.
        /// </summary>
        private readonly ISceneTypeNameMapping _nameMapping;
        /// <summary>
        /// Open generic definition. A plain is test cannot match subclasses of its closed forms, so
        /// the dispatch checks against it with IsSubclassOfRawGeneric.
        /// </summary>
        private readonly Type _abstractTextEditorNodeType = typeof(AbstractTextEditorNode<,>);

        public SceneDtoConverterMigrationV3(ISceneTypeNameMapping nameMapping) {
            _nameMapping = nameMapping;
        }

        /// <summary>
        /// Gives one flat record per container, in list order, without children. One unconvertible
        /// container makes the whole call throw.
        /// </summary>
        public List<SceneDto> Convert(List<IGameComponentContainer> containerList) {
            return containerList.Select(Convert).ToList();
        }

        /// <summary>
        /// Converts a container and, recursively, all its children into the record tree.
        /// </summary>
        public SceneContainerDto ConvertTree(IGameComponentContainer container) {
            SceneContainerDto containerDto = null;
            // Read once and passed both to the per-kind conversion and to the visibility hook, so
            // both use the same area.
            var coordinateSystem = container.GetCoordinateSystem();
            // The two groups of checks are not exclusive by code; when a later group also matches,
            // its result overwrites the earlier one.
            if (container.Source is AbstractTextRendererSceneObject) {
                containerDto = ToTextContainerDto(
                    (SceneTextDto)SceneVisibilityHook(Convert((AbstractTextRendererSceneObject)container.Source, coordinateSystem), container, coordinateSystem));
            } else if (container.Source is SceneObject) {
                containerDto = ToContainerDto(SceneVisibilityHook(Convert((SceneObject)container.Source, coordinateSystem), container, coordinateSystem));
            }

            // Inside this group the tests run in order, so the catch-all AbstractNode branch
            // applies only when no text kind matched.
            if (container.Source is AbstractTextRendererNode) {
                containerDto = ToTextContainerDto(
                    (SceneTextDto)SceneVisibilityHook(Convert((AbstractTextRendererNode)container.Source, coordinateSystem), container, coordinateSystem));
            } else if (container.Source is AbstractTextEditNode) {
                containerDto = ToTextContainerDto(
                    (SceneTextDto)SceneVisibilityHook(Convert((AbstractTextEditNode)container.Source, coordinateSystem), container, coordinateSystem));
            } else if (container.Source.GetType().IsSubclassOfRawGeneric(_abstractTextEditorNodeType) && container.Source is AbstractNode) {
                containerDto = ToTextContainerDto(
                    (SceneTextDto)SceneVisibilityHook(ConvertAbstractTextEditorNode((AbstractNode)container.Source), container, coordinateSystem));
            } else if (container.Source is AbstractNode) {
                containerDto = ToContainerDto(SceneVisibilityHook(Convert((AbstractNode)container.Source, coordinateSystem), container, coordinateSystem));
            }

            if (container.Source is Monosyne.Game) {
                containerDto = ToContainerDto(SceneVisibilityHook(Convert((Monosyne.Game)container.Source), container, coordinateSystem));
            }

            // Reached only when the source is neither a scene object, a node nor the game.
            if (containerDto == null) {
                throw new ArgumentException("Could not convert " + container.GetType().FullName + " to SceneDto");
            }

            // Recursion is depth-first, and each child reads its own coordinate system. An
            // exception from any descendant aborts the whole tree.
            containerDto.children = container.GetChildren().Select(ConvertTree).ToArray();
            return containerDto;
        }

        /// <summary>
        /// Only the type is set; id, states and the flags keep their defaults until the visibility
        /// hook sets visible and touchable.
        /// </summary>
        public SceneDto Convert(Monosyne.Game game) {
            return new SceneDto {
                type = _nameMapping.GetName(game)
            };
        }

        /// <summary>
        /// The coordinate system is unused here; on-screen visibility is applied later by
        /// SceneVisibilityHook.
        /// </summary>
        public SceneDto Convert(SceneObject scene, RectangleF coordinateSystem) {
            return FillInFrom(new SceneDto(), scene);
        }

        /// <summary>
        /// The text comes from the text renderer's current string.
        /// </summary>
        public SceneTextDto Convert(AbstractTextRendererSceneObject scene, RectangleF coordinateSystem) {
            return (SceneTextDto)FillInFrom(new SceneTextDto {
                text = scene.TextRenderer.Text
            }, scene);
        }

        public SceneDto Convert(AbstractNode node, RectangleF coordinateSystem) {
            return FillInFrom(new SceneDto(), node);
        }

        public SceneTextDto Convert(AbstractTextRendererNode node, RectangleF coordinateSystem) {
            return (SceneTextDto)FillInFrom(new SceneTextDto {
                text = node.TextRenderer.Text
            }, node);
        }

        /// <summary>
        /// Text-edit nodes keep their text in the line renderer instead.
        /// </summary>
        public SceneTextDto Convert(AbstractTextEditNode node, RectangleF coordinateSystem) {
            return (SceneTextDto)FillInFrom(new SceneTextDto {
                text = node.TextLineRenderer.Text
            }, node);
        }

        public SceneTextDto ConvertAbstractTextEditorNode(AbstractNode abstractTextEditorNode) {
            // Text is read through the property map by name, since the node's generic arguments
            // are not known here.
            var text = abstractTextEditorNode.GetPropertyMap().GetPropertyHolder<string>("Text").Get(abstractTextEditorNode);
            // The cast back succeeds because FillInFrom returns the same object it was given.
            return (SceneTextDto)FillInFrom(new SceneTextDto {
                text = text
            }, abstractTextEditorNode);
        }

        /// <summary>
        /// Same dispatch as ConvertTree without children or container records; the first match
        /// returns.
        /// </summary>
        public SceneDto Convert(IGameComponentContainer container) {
            // Unlike ConvertTree, the first match returns, so a source matching both groups gets
            // the result of the earlier group.
            var coordinateSystem = container.GetCoordinateSystem();
            if (container.Source is AbstractTextRendererSceneObject) {
                return SceneVisibilityHook(Convert((AbstractTextRendererSceneObject)container.Source, coordinateSystem), container, coordinateSystem);
            } else if (container.Source is SceneObject) {
                return SceneVisibilityHook(Convert((SceneObject)container.Source, coordinateSystem), container, coordinateSystem);
            }

            if (container.Source is AbstractTextRendererNode) {
                return SceneVisibilityHook(Convert((AbstractTextRendererNode)container.Source, coordinateSystem), container, coordinateSystem);
            } else if (container.Source is AbstractTextEditNode) {
                return SceneVisibilityHook(Convert((AbstractTextEditNode)container.Source, coordinateSystem), container, coordinateSystem);
            } else if (container.Source.GetType().IsSubclassOfRawGeneric(_abstractTextEditorNodeType) && container.Source is AbstractNode) {
                return SceneVisibilityHook(ConvertAbstractTextEditorNode((AbstractNode)container.Source), container, coordinateSystem);
            } else if (container.Source is AbstractNode) {
                return SceneVisibilityHook(Convert((AbstractNode)container.Source, coordinateSystem), container, coordinateSystem);
            }

            if (container.Source is Monosyne.Game) {
                return SceneVisibilityHook(Convert((Monosyne.Game)container.Source), container, coordinateSystem);
            }

            // The message names the container's type, not the type of its source.
            throw new ArgumentException("Could not convert " + container.GetType().FullName + " to SceneDto");
        }

        /// <summary>
        /// Copies the shared fields into a record of another kind; text is not copied and must be
        /// set by the caller.
        /// </summary>
        private SceneDto FillInFrom(SceneDto what, SceneDto dto) {
            // The states array is assigned by reference, so the new record and the old one share
            // it.
            what.id = dto.id;
            what.states = dto.states;
            what.touchable = dto.touchable;
            what.type = dto.type;
            what.visible = dto.visible;
            return what;
        }

        private SceneDto FillInFrom(SceneDto dto, SceneObject scene) {
            // The id, flags and states are read at conversion time; later scene changes do not
            // reach the record.
            dto.id = scene.Id;
            dto.touchable = scene.IsTouchable();
            dto.visible = scene.IsVisible();
            dto.states = CollectStates(scene.StateMachine).ToArray();
            dto.type = _nameMapping.GetName(scene);
            return dto;
        }

        private SceneDto FillInFrom(SceneDto dto, AbstractNode node) {
            dto.id = node.Id;
            dto.touchable = node.IsTouchable();
            dto.visible = node.IsVisible();
            // Only control nodes have a state machine; other nodes pass null.
            dto.states = CollectStates((node as ControlNode)?.StateMachine).ToArray();
            dto.type = _nameMapping.GetName(node);
            return dto;
        }

        /// <summary>
        /// Replaces the element's own visibility with whether its container shows on screen within
        /// the coordinate system.
        /// </summary>
        private SceneDto SceneVisibilityHook(SceneDto dto, IGameComponentContainer container, RectangleF coordinateSystem) {
            // For example, a touchable element lying outside the coordinate system ends up with
            // visible false and touchable false.
            dto.visible = container.IsVisibleOnScreen(coordinateSystem, new RectangleF());
            // An element off screen is reported as not touchable even if it accepts touch.
            dto.touchable = dto.touchable && dto.visible;
            return dto;
        }

        private SceneContainerDto ToTextContainerDto(SceneTextDto dto) {
            // The input must really be a SceneTextDto. ConvertTree meets this because every text
            // branch casts to SceneTextDto before calling here.
            return (SceneTextContainerDto)FillInFrom(new SceneTextContainerDto {
                text = dto.text
            }, dto);
        }

        private SceneContainerDto ToContainerDto(SceneDto dto) {
            // Used for non-text sources. The children array is left unset here and filled by
            // ConvertTree afterwards.
            return (SceneContainerDto)FillInFrom(new SceneContainerDto(), dto);
        }

        /// <summary>
        /// Narrows to BaseState so the BaseState overload handles it. A null state, or a state of
        /// any other kind, arrives there as null.
        /// </summary>
        private IEnumerable<string> CollectStates(AbstractState state) {
            return CollectStates(state as BaseState);
        }
    }
}
