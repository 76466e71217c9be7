/*
 * Writes multiplier labels ("x" followed by a value) from the response's count-feature points into
 * numbered text nodes, and optionally into named columns plus min and max labels.
 */
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot211
{
    public class Slot211Helper
    {
        private const string TextName = "txt";

        /// <summary>
        /// Point i goes to node number_{i}, so points [2, 5, 10] set "x2", "x5" and "x10" on
        /// number_0 to number_2. A node must exist for every index.
        /// </summary>
        public void UpdateMultipliers(AbstractNode scene, SpinResponse response)
        {
            var points = response.GetCountFeature().points;
            for (int i = 0; i < points.Count; i++)
            {
                var node = scene.FindById<AbstractNode>($"number_{i}");
                var text = node.FindById<BitmapTextNode>(TextName);
                text.TextRenderer.Text = "x" + points[i]; 
            }
        }
        
        /// <summary>
        /// Fills each named column with the full list, then labels the min node with the first
        /// point and the max node with the last. LINQ First throws if points is empty.
        /// </summary>
        public void UpdateMultipliers(AbstractNode scene, SpinResponse response, string minName, string maxName, params string[] columns)
        {
            foreach (var column in columns)
            {
                var container = scene.FindById<AbstractNode>(column);
                UpdateMultipliers(container, response);
            }
            
            var points = response.GetCountFeature().points;

            var minNode = scene.FindById<AbstractNode>(minName).FindById<BitmapTextNode>(TextName);
            var maxNode = scene.FindById<AbstractNode>(maxName).FindById<BitmapTextNode>(TextName);
            
            minNode.TextRenderer.Text = "x" + points.First();
            maxNode.TextRenderer.Text = "x" + points.Last();
        }
    }
}
