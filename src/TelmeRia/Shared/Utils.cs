using System;
using System.Collections.Generic;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Machines;

namespace TelmeRia.Shared
{
    /// <summary>
    /// Helpers the slot code calls as Utils: scenes loaded through a resource factory, nodes found
    /// by a numbered name pattern, visibility, and integer powers.
    /// </summary>
    public static class Utils
    {
        public static GameComponent Load(IResourceFactory resourceFactory, string path)
        {
            return resourceFactory.Load<GameComponent>(path);
        }

        /// <summary>
        /// The nodes named by the pattern with firstIndex, firstIndex + 1, and so on, up to the
        /// first number with no node.
        /// </summary>
        public static IList<T> FindAllByPattern<T>(AbstractNode node, string pattern, int firstIndex = 0)
            where T : AbstractNode
        {
            return node.FindAllByPattern<T>(pattern, firstIndex);
        }

        public static void SetVisibility(GameComponent component, bool visible)
        {
            component.Visible = visible;
        }

        /// <summary>
        /// A popup or node that came back null was cancelled on the way: the caller stops as on a
        /// cancellation.
        /// </summary>
        public static void ThrowCanceledIfNull(object value)
        {
            if (value == null)
                throw new OperationCanceledException();
        }

        /// <summary>
        /// value to the power exponent, in whole numbers; for example the 243 combinations of 3
        /// lines on 5 reels.
        /// </summary>
        public static int Pow(int value, int exponent)
        {
            var result = 1;
            for (var i = 0; i < exponent; i++)
                result *= value;
            return result;
        }
    }
}
