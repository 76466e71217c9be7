using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.SlotCommon.Slot122.ReferenceObjects
{
    /// <summary>
    /// One flight of Slot122's flying bat: the node drawn, the curve it flies (start, bent toward middle, end)
    /// over MoveDuration milliseconds, and the scale it grows from StartScale to EndScale over ScaleDuration.
    /// </summary>
    public class ReferenceComplexSceneObject
    {
        public AbstractNode SceneObject { get; set; }
        public Vector2D StartPosition { get; set; }
        public Vector2D MiddlePosition { get; set; }
        public Vector2D EndPosition { get; set; }
        public int MoveDuration { get; set; }
        public Vector2D StartScale { get; set; }
        public Vector2D EndScale { get; set; }
        public float ScaleDuration { get; set; }

        /// <summary>
        /// Milliseconds flown so far, counted by the renderer.
        /// </summary>
        public float Elapsed { get; set; }
    }
}
