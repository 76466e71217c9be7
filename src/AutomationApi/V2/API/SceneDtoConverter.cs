/*
 * Turns component containers into DTOs: the list overload maps each container to a flat SceneDto,
 * while ConvertTree builds nested container DTOs by recursing through container.GetChildren. For
 * each source the code picks a branch by runtime type (text scene object, other scene object,
 * game) and copies the shared fields. SceneVisibilityHook then overwrites visible with the
 * container's on-screen check and masks touchable with it. Container DTOs are made by copying
 * those fields from a plain DTO into a new container DTO with FillInFrom.
 */
using System;
using System.Collections.Generic;
using Monosyne.Scene.V2.Widgets;
using System.Linq;
using AutomationApi.API;
using AutomationApi.API.Dto;
using AutomationApi.API.Ext;
using AutomationApi.Navigator.Container;
using AutomationApi.Navigator.Mapping;
using AutomationApi.V2.API.Ext;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V2;
using Monosyne.Utils;

namespace AutomationApi.V2.API
{
    internal partial class SceneDtoConverter : ISceneDtoConverter
    {
        private readonly ISceneTypeNameMapping _nameMapping;

        public SceneDtoConverter(ISceneTypeNameMapping nameMapping)
        {
            _nameMapping = nameMapping;
        }

        public List<SceneDto> Convert(List<IGameComponentContainer> containerList)
        {

            return containerList.Select(Convert).ToList();
        }

        public SceneContainerDto ConvertTree(IGameComponentContainer container)
        {
            SceneContainerDto dto = null;


            var coordinateSystem = container.GetCoordinateSystem();

            // The text check must come first because text renderer objects also pass the
            // SceneObject test. Swapping the order would drop their text.
            if (container.Source is AbstractTextRendererSceneObject)
                dto = ToTextContainerDto((SceneTextDto)SceneVisibilityHook(Convert((AbstractTextRendererSceneObject)container.Source, coordinateSystem), container, coordinateSystem));
            else if (container.Source is SceneObject)
                dto = ToContainerDto(SceneVisibilityHook(Convert((SceneObject)container.Source, coordinateSystem), container, coordinateSystem));
            // A separate if rather than else-if; whatever it sets replaces an earlier result.
            if (container.Source is Game)
                dto = ToContainerDto(SceneVisibilityHook(Convert((Game)container.Source), container, coordinateSystem));

            // The message names the container's type, not the source's type.
            if (dto == null)
                throw new ArgumentException("Could not convert " + container.GetType().FullName + " to SceneDto");

            // Children come from the container rather than from the scene object, and each child
            // is converted recursively with the same rules.
            dto.children = container.GetChildren().Select(ConvertTree).ToArray();
            return dto;

            
        }

        private SceneDto Convert(Game game)
        {
            return new SceneDto
            {
                type = _nameMapping.GetName(game)
            };
        }

        private SceneDto Convert(SceneObject scene, RectangleF coordinateSystem)
        {
            // id, touchable, visible, states and type are all taken from the scene object.
            return FillInFrom(new SceneDto(), scene);
        }

        private SceneTextDto Convert(AbstractTextRendererSceneObject scene, RectangleF coordinateSystem)
        {
            // The text is set in the initializer because FillInFrom copies only the shared fields.
            // The cast back is valid because FillInFrom returns the object it was given.
            return
                (SceneTextDto)FillInFrom(new SceneTextDto()
                {
                    text = scene.TextRenderer.Text
                }, scene);
        }


        private SceneDto Convert(IGameComponentContainer container)
        {
            var coordinateSystem = container.GetCoordinateSystem();

            if (container.Source is AbstractTextRendererSceneObject)
                return SceneVisibilityHook(Convert((AbstractTextRendererSceneObject)container.Source, coordinateSystem), container, coordinateSystem);
            if (container.Source is SceneObject)
                return SceneVisibilityHook(Convert((SceneObject)container.Source, coordinateSystem), container, coordinateSystem);
            if (container.Source is Game)
                return SceneVisibilityHook(Convert((Game)container.Source), container, coordinateSystem);

            throw new ArgumentException("Could not convert " + container.GetType().FullName + " to SceneDto");
        }

        /// <summary>
        /// Copies the five shared fields into a fresh, possibly derived, DTO. children and text are
        /// not copied, so callers set those themselves.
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

        private SceneDto FillInFrom(SceneDto dto, SceneObject scene)
        {
            dto.id = scene.Id;
            // These flags come from the scene's own and parent flags. SceneVisibilityHook later
            // replaces visible for every converted object.
            dto.touchable = scene.IsTouchable();
            dto.visible = scene.IsVisible();
            dto.states = CollectStates(scene.StateMachine).ToArray();
            dto.type = _nameMapping.GetName(scene);

            return dto;
        }

        private SceneDto SceneVisibilityHook(SceneDto dto, IGameComponentContainer container, RectangleF coordinateSystem)
        {
            // Example: a scene flagged touchable but off screen ends up with visible false and
            // touchable false.
            dto.visible = container.IsVisibleOnScreen(coordinateSystem);
            dto.touchable = dto.touchable && dto.visible;

            return dto;
        }

        private SceneContainerDto ToTextContainerDto(SceneTextDto dto)
        {
            // The text is carried over in the initializer, since FillInFrom does not copy it.
            return (SceneTextContainerDto)FillInFrom(new SceneTextContainerDto()
            {
                text = dto.text
            }, dto);
        }

        private SceneContainerDto ToContainerDto(SceneDto dto)
        {
            return (SceneContainerDto)FillInFrom(new SceneContainerDto(), dto);
        }


        private IEnumerable<string> CollectStates(AbstractState state)
        {
            // as yields null when the state is not a BaseState, and that value goes to the
            // BaseState overload of CollectStates.
            return CollectStates(state as BaseState);
        }
    }
}
