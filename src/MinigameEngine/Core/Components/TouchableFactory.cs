/*
 * Builds round components from a component configuration by resolving a numbered series of buttons
 * in the round scene; for Dynamic behaviour it first creates each one. For each index, the
 * template id is formatted with the index and looked up, first as a V3 button node and then as a
 * V2 button. Ids that resolve to neither are dropped. The collected buttons become a
 * ButtonsComponent or a ShareComponent depending on the configured type. Source scene files for
 * dynamic creation are loaded through the resource manager, and the most recent one is reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MinigameEngine.Infrastructure;
using MinigameEngine.Infrastructure.Configuration;
using MinigameEngine.Infrastructure.Enums;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Interface;

using Monosyne.Components;
using Monosyne.Resource.Scene.V2;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3.Widgets;

using ReelsEngine.V2ToV3Migration;

namespace MinigameEngine.Core.Components
{
    public class TouchableFactory
    {
        #region Fields

        private readonly IResourceManager _resourceManager;

        private readonly GameComponent _rootScene;

        private SceneResource _sceneResource;

        private string _sceneFile;

        #endregion

        #region Constructors

        public TouchableFactory(GameComponent roundScene, IResourceManager resourceManager)
        {
            _rootScene = roundScene;
            _resourceManager = resourceManager;
        }

        #endregion

        #region Public methods

        public IRoundComponent Create(ComponentConfiguration configuration)
        {
            var buttons = new List<GameComponent>();

            for (int i = 0; i < configuration.Template.Count; i++)
            {
                // Creation happens before the lookup below in the same iteration, so a created
                // node is already in the scene when Template.Value is searched. Example:
                // TemplateId "chest_{0}" with i equal to 2 names the new container "chest_2".
                if (configuration.Behaviour == BehaviourType.Dynamic)
                {
                    var resource = configuration.Creation.SourceId;
                    var newId = string.Format(configuration.Creation.TemplateId, i);

                    var placeHolder = String.Format(configuration.PlaceHolder.Value, i);
                    var target = GameComponentExtensions.FindById<SceneObject>(_rootScene, placeHolder);

                    // Create dynamic component
                    CreateDynamic(GetResource(configuration.Creation.SourceScene), target, resource, newId, i);
                }

                string buttonId = string.Format(configuration.Template.Value, i);

                var component = CreateStaticButton(_rootScene, buttonId);

                // Missing buttons are skipped, so the list can be shorter than Count and positions
                // shift. If id 1 of ids 0 to 2 is missing, the button for id 2 sits at position 1.
                if (component != null)
                {
                    buttons.Add(component);
                }
            }

            switch (configuration.Type)
            {
                // Kind of object
                case ComponentType.ButtonSet:
                    return GetButtonComponent(buttons, configuration, _rootScene);
                case ComponentType.Share:
                    // Share uses only the first resolved button, or null when none was found.
                    return new ShareComponent(buttons.FirstOrDefault());
            }
            // Any other ComponentType, such as TotalWin, reaches this throw.
            throw new ArgumentOutOfRangeException();
        }
        #endregion
        #region Private methods
        /// <summary>
        /// Virtual, so a subclass can return its own IButtonsComponent.
        /// </summary>
        protected virtual IButtonsComponent GetButtonComponent(
            List<GameComponent> buttons, ComponentConfiguration configuration, GameComponent rootScene)
        {
            return new ButtonsComponent(buttons, configuration, rootScene);
        }

        private void CreateDynamic(
            SceneResource source, SceneObject target, string containerId, string newId, int index)
        {
            // A fresh scene is built from the resource on each call. Only the node with
            // containerId is renamed and attached under target.
            SceneObject scene = _resourceManager.BuildScene(source).FindById<SceneObject>(containerId);

            scene.Id = newId;

            target.AddSceneAsChild(scene);
        }

        private GameComponent CreateStaticButton(GameComponent rootScene, string btnId)
        {
            // The V3 node type is tried first; if both lookups fail, the result is null.
            var uiElement = rootScene.FindByUniqueId(btnId) as AbstractButtonNode;
            if (uiElement != null)
            {
                return uiElement;
            }

            return rootScene.FindByUniqueId(btnId) as Monosyne.Scene.V2.Widgets.AbstractButton;
        }

        #endregion

        #region Utility methods

        private SceneResource GetResource(string sceneFile)
        {
            // The last scene file loaded is cached. A call with a different file name loads and
            // caches that file instead.
            if (_sceneResource == null || _sceneFile != sceneFile)
            {
                _sceneResource = _resourceManager.LoadResource(sceneFile);
                _sceneFile = sceneFile;
            }

            return _sceneResource;
        }
        #endregion
    }
}
