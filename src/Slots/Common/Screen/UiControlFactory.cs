using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;

namespace Slots.Common.Screen
{
    /// <summary>
    /// Loads the scene of a control (its root node, of the type the control's constructor takes) and
    /// hands it to the control.
    /// </summary>
    public class UiControlFactory : IUiControlFactory
    {
        private readonly Game _game;

        public UiControlFactory(Game game)
        {
            _game = game;
        }

        public T CreateAndInitialize<T>(params object[] attributeValues) where T : UiControl
        {
            var control = Create<T>(attributeValues);
            control.Initialize();
            return control;
        }

        public Task<T> CreateAndInitializeAsync<T>(params object[] attributeValues) where T : UiControl
        {
            return CreateAndInitializeAsync<T>(CancellationToken.None, attributeValues);
        }

        public Task<T> CreateAndInitializeAsync<T>(CancellationToken token, params object[] attributeValues) where T : UiControl
        {
            token.ThrowIfCancellationRequested();
            return Task.FromResult(CreateAndInitialize<T>(attributeValues));
        }

        /// <summary>
        /// Makes the control without initializing it. A control without a SceneResource attribute
        /// cannot be made.
        /// </summary>
        public T Create<T>(params object[] attributeValues) where T : UiControl
        {
            SceneResourceAttribute resource = null;
            for (var type = typeof(T); resource == null && type != null; type = type.BaseType)
                resource = type.GetCustomAttribute<SceneResourceAttribute>(false);
            if (resource == null)
                throw new InvalidOperationException($"{typeof(T).Name} names no scene resource");
            var constructor = typeof(T).GetConstructors()
                .First(c => c.GetParameters().Length == 1
                            && typeof(AbstractNode).IsAssignableFrom(c.GetParameters()[0].ParameterType));
            var root = LoadScene(resource.GetPath(attributeValues), constructor.GetParameters()[0].ParameterType);
            return (T) constructor.Invoke(new object[] {root});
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

        /// <summary>
        /// The scene's root node; a node of an abstract type is loaded as a control node.
        /// </summary>
        protected virtual AbstractNode LoadScene(string path, Type rootType)
        {
            if (rootType.IsAbstract || rootType.IsAssignableFrom(typeof(ControlNode)))
                rootType = typeof(ControlNode);
            var root = (AbstractNode) Activator.CreateInstance(rootType, _game);
            root.Id = path;
            root.Blank = true;
            return root;
        }
    }
}
