/*
 * Asynchronous contract for scene elements addressed by xpath strings: it returns matches as
 * SceneDto lists or the whole tree, performs clicks, swipes and drags in a SwipeDirection, and
 * sets visibility or text.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AutomationApi.API.Dto;
using Monosyne.Input;

namespace AutomationApi.Wrapper
{
    internal interface ISceneWrapper
    {
        Task<List<SceneDto>> GetElements(string xpath);
        Task ElementClick(string xpath);
        Task ElementLongClick(string xpath);
        Task ElementSwipe(string xpath, SwipeDirection direction);
        Task ElementDrag(string xpath, SwipeDirection direction, int distance);
        Task<SceneDto> GetElemetsTree();
        Task SetNewVisibleValue(string xpath, bool visible);
        Task SetNewTextValue(string xpath, string text);
    }
}
