/*
 * Maps icon ids to a base coin price from the pay table and to the text components that show it.
 * Registration collects the "coin_txt" texts. Digit icons also get the "coin_txt_update" step
 * texts, which show the next id's price. UpdateTexts writes price times bet into them, and later
 * copies between icons read the price back from the shown text. UpdateTexts therefore has to run
 * before UpdateIconTexts or GetIconPrice return meaningful values.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot124;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Core.CommonMath;
using TelmeRia.Core.GameScheme;
using TelmeRia.Core.Icons;
using TelmeRia.Slot.Slot.Slot155;
using ZALVETIA.Common.Core.Localization;
using ZALVETIA.Common.UI.Tools.Drawers;
using ZALVETIA.Common.UI.Tools;
using TelmeRia.Minigame.Minigame;
using TelmeRia.Minigame.Minigame.MiniGameShow;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.Scene;
using TelmeRia.Shared.Slot.Scene.Background;
using TelmeRia.Shared.Slot.Scene.Base;
using TelmeRia.Shared.Slot.Scene.Prefabs;
using static TelmeRia.Shared.Utils;
using ContentSystem.Bets;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Content;
using Monosyne.Core;
using Monosyne.SceneManager;
using Monosyne.SceneManager.HL;
using Monosyne.Scene.V2;
using Monosyne.Scene.Common;
using Monosyne.Utils;
using Monosyne.Tools;
using Monosyne.Utils.Tweeners;
using Monosyne.Input;
using ReelsEngine.Components;
using ReelsEngine.Icons;
using ReelsEngine.Interfaces;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.Sound;
using ReelsEngine.V2ToV3Migration;
using ReelsEngine;
using Slots.Common.API.Model.Machine;
using Slots.Common.Tools.MathUtils;
using Slots.Common.Tools.Plugins;
using Slots.Common.Utils.Logging;
using Slots.Common.Utils.SafeStructures;
using Slots.Common.Utils.Sequences;
using Slots.Common;
using Slots.Common.Utils;
using System.Collections.Generic;
using System.Linq;
using XLog;

namespace TelmeRia.Slot.Slot.Slot155
{
    internal class Slot155IconsValueProvider
    {
        private const string ConinsText = "coin_txt";

        private readonly List<PaytableItem> _payTable;
        private readonly Dictionary<int, IconElement> _icons = new Dictionary<int, IconElement>();

        public Slot155IconsValueProvider(List<PaytableItem> payTable)
        {
            _payTable = payTable;
        }

        public void RegisterIcon(IIconModel iconModel, int iconId)
        {
            // The first registration wins. Later calls for the same id are ignored, even when they
            // come from another icon model.
            if (_icons.ContainsKey(iconId))
                return;

            int price = 0;

            if (_payTable.Exists(x => x.id == iconId))
            {
                // Takes the first prize of the matching pay table row, truncated to int. Ids
                // without a row get price 0.
                price = (int)_payTable.Find(x => x.id == iconId).prizes.First();
            }

            _icons[iconId] = new IconElement();
            _icons[iconId].Price = price;
            _icons[iconId].Texts.AddRange(CollectTexts(iconModel.Icon(iconId), ConinsText));
        }
        
        public void RegisterTextIcon(IIconModel iconModel, int iconId)
        {
            if (_icons.ContainsKey(iconId))
                return;

            int price = 0;

            // Digit icons use the pay table row of id minus IconsOffest, so 49 reads row 12.
            if (_payTable.Exists(x => x.id == iconId - Slot155Helper.IconsOffest))
            {
                price = (int)_payTable.Find(x => x.id == iconId - Slot155Helper.IconsOffest).prizes.First();
            }

            _icons[iconId] = new IconElement();
            _icons[iconId].Price = price;
            _icons[iconId].Texts.AddRange(CollectTexts(iconModel.Icon(iconId), ConinsText));
            // Main texts come from both the plain icon and its second variant. Step texts come
            // from the second variant only.
            _icons[iconId].Texts.AddRange(CollectTexts(iconModel.Icon(iconId, true), ConinsText));
            _icons[iconId].StepTexts.AddRange(CollectTexts(iconModel.Icon(iconId, true), "coin_txt_update"));
        }

        private List<GameComponent> CollectTexts(GameComponent scene, string textId)
        {
            // A missing icon yields an empty list instead of failing.
            if (scene == null)
                return new List<GameComponent>();
            
            return scene.FindAllById<GameComponent>(textId);
        }

        public void UpdateTexts(long bet)
        {
            foreach (KeyValuePair<int, IconElement> icon in _icons)
            {
                // For example, price 5 with bet 200 gives 1000, which is then formatted with
                // ToShortenedStringEx.
                double price = (icon.Value.Price * bet);
                icon.Value.Texts.ForEach(x => x.GetFormattedTextLine().Text = price.ToShortenedStringEx());
            }
            
            
            // This runs as a second pass because it reads the texts the first pass wrote. Each
            // icon's step texts show the price of the id one above, so 49 shows 50's price.
            foreach (KeyValuePair<int, IconElement> icon in _icons)
            {
                if (_icons.ContainsKey(icon.Key + 1))
                {
                    string prize = GetIconPrice(icon.Key + 1);
                    icon.Value.StepTexts.ForEach(x => x.GetFormattedTextLine().Text = prize);
                }
            }
        }
        
        public void UpdateIconTexts(int iconIdToSet, int iconIdFrom)
        {
            // The price is read before anything is written, so iconIdToSet may equal iconIdFrom.
            string prize = GetIconPrice(iconIdFrom);
            _icons[iconIdToSet].Texts.ForEach(x => x.GetFormattedTextLine().Text = prize);

            // Setting 49 from 52 shows 52's price, and, if 53 is registered and 49 has step texts,
            // 53's price in the step texts.
            if (_icons.ContainsKey(iconIdFrom + 1) && _icons[iconIdToSet].StepTexts.Any())
            {
                string nextPrize = GetIconPrice(iconIdFrom + 1);
                _icons[iconIdToSet].StepTexts.ForEach(x => x.GetFormattedTextLine().Text = nextPrize);
            }
        }
        
        public void SetIconNextStepDefaultText(int iconId, int iconIdFrom)
        {
            // Only the main texts of iconId are written, never its step texts. Nothing happens
            // when iconIdFrom is unregistered, but iconId must be registered.
            if (_icons.ContainsKey(iconIdFrom))
            {
                string prize = GetIconPrice(iconIdFrom);
                _icons[iconId].Texts.ForEach(x => x.GetFormattedTextLine().Text = prize);
            }
        }

        public string GetIconPrice(int iconId)
        {
            // Returns the shown string, not the numeric price. It throws KeyNotFoundException for
            // unregistered ids and ArgumentOutOfRangeException when the icon has no coin_txt
            // component.
            return _icons[iconId].Texts[0].GetFormattedTextLine().Text;
        }

        private class IconElement
        {
            /// <summary>
            /// Base price before it is multiplied by the bet; it holds the int read from the pay
            /// table.
            /// </summary>
            public double Price;
            public readonly List<GameComponent> Texts = new List<GameComponent>();
            public readonly List<GameComponent> StepTexts = new List<GameComponent>();
        }
    }
}
