/*
 * Converts wrapped scene containers into DTOs, either as a flat list of matches or as a whole
 * subtree rooted at one container.
 */
using System.Collections.Generic;
using AutomationApi.Navigator.Container;
using AutomationApi.API.Dto;

namespace AutomationApi.API
{
    internal interface ISceneDtoConverter
    {
        List<SceneDto> Convert(List<IGameComponentContainer> containerList);
        SceneContainerDto ConvertTree(IGameComponentContainer container);
    }
}
