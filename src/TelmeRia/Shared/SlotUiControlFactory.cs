using System;
using System.Reflection;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace TelmeRia.Shared
{
    /// <summary>
    /// The control factory of a running slot machine: builds the machine's popups and panels from
    /// their scene resources, the same way as the common factory.
    /// </summary>
    public class SlotUiControlFactory : UiControlFactory
    {
        public SlotUiControlFactory(Game game) : base(game)
        {
        }

        /// <summary>
        /// Makes and initializes a control whose constructor takes more than its scene (the page factory of a
        /// paged popup): the scene its resource attribute names is loaded and handed to <paramref name="create"/>.
        /// </summary>
        public T CreateAndInitialize<T>(Func<ContainerNode, T> create) where T : UiControl
        {
            var path = typeof(T).GetCustomAttribute<SceneResourceAttribute>().GetPath();
            var control = create((ContainerNode) LoadScene(path, typeof(ContainerNode)));
            control.Initialize();
            return control;
        }
    }
}
