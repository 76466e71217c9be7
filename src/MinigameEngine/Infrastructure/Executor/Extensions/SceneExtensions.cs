/*
 * Helpers for addressing components in a scene tree by separator-joined paths of Ids, and for
 * adding or removing children on the game thread. FindByUniqueId and FindAllByUniqueId walk a path
 * one segment at a time from a scene. GetUniqueId builds a path that IsIdUnique accepts by
 * prefixing ancestor Ids. The two mutation helpers route their change through the platform's
 * game-thread synchronization context.
 */
using Monosyne.Components;
using System.Collections.Generic;
using System.Linq;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;

namespace MinigameEngine.Infrastructure.Executor.Extensions
{
    public static class SceneExtensions
    {
        public static string CombineToUniqueId(string firstId, string secondId, char separator = '.')
        {
            return string.Join(separator.ToString(), firstId, secondId);
        }

        public static IEnumerable<GameComponent> FindAllByUniqueId(this GameComponent scene, string uniqueId,
            char separator = '.')
        {
            // Each segment fans out from all matches of the previous one, so "a.b" yields every b
            // found by FindAllById under any a found under the scene.
            string[] hierarchyIds = uniqueId.Split(separator);
            IEnumerable<GameComponent> current = new List<GameComponent> { scene };
            return hierarchyIds.Aggregate(current,
                (current1, id) => current1.SelectMany(x => x.FindAllById<GameComponent>(id)));
        }

        public static GameComponent FindByUniqueId(this GameComponent scene, string uniqueId, char separator = '.')
        {
            string[] hierarchyIds = uniqueId.Split(separator);
            GameComponent current = scene;
            foreach (string id in hierarchyIds)
            {
                // Each segment is searched inside the component found for the previous one.
                current = current.FindById<GameComponent>(id);
            }
            return current;
        }

        public static IEnumerable<GameComponent> FindElementsByStateId(this GameComponent scene, string stateId)
        {
            // Every component found by FindByType whose state machine defines a state with this
            // Id.
            return scene.FindByType<GameComponent>()
                .Where(x => x.GetStateMachine() != null && x.GetStateMachine().FindStateById(stateId) != null);
        }

        public static GameComponent GetRootScene(this GameComponent item)
        {
            // Climbs parents until one has none; a component with no parent is its own root.
            GameComponent parent = item;
            while (parent.GetParent() != null)
            {
                parent = parent.GetParent();
            }
            return parent;
        }

        public static string GetUniqueId(this GameComponent element, GameComponent rootScene)
        {
            if (element.Id == null)
                return null;
            string uniqueId = element.Id;
            GameComponent parent = element.GetParent();

            // Ancestor Ids are prefixed one level at a time until the path resolves to a single
            // component from rootScene. Ancestors with a null Id are skipped, and the climb stops
            // once rootScene itself has been processed. Example: a non-unique "label" under
            // "panel" becomes "panel.label". If nothing makes the path unique, the longest chain
            // built is returned.
            while (!IsIdUnique(rootScene, uniqueId) && parent != null && parent != rootScene.GetParent())
            {
                if (parent.Id != null)
                {
                    uniqueId = CombineToUniqueId(parent.Id, uniqueId);
                }
                parent = parent.GetParent();
            }
            return uniqueId;
        }

        public static bool IsIdUnique(this GameComponent scene, string uniqueId, char separator = '.')
        {
            string[] hierarchyIds = uniqueId.Split(separator);
            GameComponent current = scene;
            foreach (string id in hierarchyIds)
            {
                // More than one match for a segment makes the path ambiguous. A segment with no
                // match makes Single() throw, so the path must exist.
                List<GameComponent> found = current.FindAllById<GameComponent>(id);
                if (found.Count() > 1)
                {
                    return false;
                }
                current = found.Single();
            }

            return true;
        }
        
        public static void AddSceneAsChild(this GameComponent parent, GameComponent child)
        {
            // Send runs the delegate synchronously on the game thread's context and blocks the
            // caller until it completes. The child is added wrapped in an adapter created by the
            // parent.
            parent.Game.Platform.GameThreadEnvironment.SynchronizationContext.Send(
                e =>
                {
                    parent.AddChild(parent.CreateAdapter(child));
                }, null
            );
        }

        public static void RemoveSceneInUiThread(this GameComponent parent, GameComponent child,
            Monosyne.Components.ComponentRemoveMode mode = ComponentRemoveMode.ByReparent)
        {
            parent.Game.Platform.GameThreadEnvironment.SynchronizationContext.Send(
                e =>
                {
                    parent.RemoveChild(child, mode);
                }, null
            );
        }
    }
}
