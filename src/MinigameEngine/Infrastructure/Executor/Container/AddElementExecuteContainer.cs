/*
 * Loads a component from a separately stored scene and attaches it under a target in the live
 * scene. Load reads the source and new-id attributes on top of the base ones. GetAction returns a
 * deferred action that evaluates them against the message context only when it runs.
 */
using System;
using Monosyne.Components;
using Monosyne.Xml;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Executor.Message;

namespace MinigameEngine.Infrastructure.Executor.Container {
    public class AddElementExecuteContainer : TargetExecuteContainer {
        private const string SourceFileAttribute = "source";
        private const string NewElementIdAttribute = "newElementId";

        public string SourceFile;
        public string NewElementId;

        public AddElementExecuteContainer()
            : base( ExecuteType.AddComponentAction ) {
        }

        public override void Load( XmlNode element ) {
            base.Load( element );

            SourceFile = element.GetAttributeAsString( SourceFileAttribute );
            NewElementId = element.GetAttributeAsString( NewElementIdAttribute );
        }

        protected override Action GetAction( GameComponent scene, string element, string targetId, MessageContext context ) {
            return () => {
                // The fallback is written into the field itself, so after the first run every
                // later run reuses the first element's id.
                if ( string.IsNullOrEmpty( NewElementId ) ) {
                    NewElementId = element;
                }

                GameComponent elementScene = ResourceManager.LoadScene( context.EvalAsString( SourceFile ), element );
                GameComponent elementComponent = elementScene.FindByUniqueId( element );

                // When the loaded scene has no component with that id, the whole loaded scene is
                // attached instead and renamed with the evaluated new id.
                if ( elementComponent == null ) {
                    elementComponent = elementScene;
                    elementComponent.Id = context.EvalAsString( NewElementId );
                }

                // A target id that matches nothing falls back to the scene itself.
                GameComponent parentScene = scene.FindByUniqueId( context.EvalAsString( targetId ) ) ?? scene;
                parentScene.AddSceneAsChild(elementComponent);
            };
        }
    }
}
