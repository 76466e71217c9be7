/*
 * Collects every "value_txt" bitmap text node found in both variants of one icon and in the
 * scene's bingo fly object, then writes the same number into all of them. RegisterIcon must run
 * first, because UpdateText only touches the nodes collected there.
 */
using System.Collections.Generic;
using ContentSystem.Scenes;
using Monosyne.Components;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot188
{
    internal class Slot188DynamicIconValueProvider
    {
        private const string ValueTextId = "value_txt";

        private readonly List<BitmapTextNode> _texts = new();
        
        public void RegisterIcon(IIconModel iconModel, int iconId, GameComponent scene)
        {
            // The icon is looked up with false and then with true, and the texts from both
            // variants are kept in one list.
            _texts.AddRange(CollectTexts(iconModel.Icon(iconId, false)));
            _texts.AddRange(CollectTexts(iconModel.Icon(iconId, true)));
            // This lookup is not guarded like CollectTexts, so the fly object and its text node
            // are expected to exist.
            _texts.Add(scene.FindById("bingo_fly_object").FindById<BitmapTextNode>(ValueTextId));
        }

        private List<BitmapTextNode> CollectTexts(GameComponent obj)
        {
            // A missing icon variant adds nothing instead of failing.
            if (obj is null)
            {
                return new List<BitmapTextNode>();
            }
            return obj.FindAllById<BitmapTextNode>(ValueTextId);
        }

        public void UpdateText(int value)
        {
            // Every node gets the decimal string of the value. Registering more than once keeps
            // earlier nodes, and they are updated as well.
            _texts.ForEach(x => x.TextRenderer.Text = value.ToString());
        }
    }
}
