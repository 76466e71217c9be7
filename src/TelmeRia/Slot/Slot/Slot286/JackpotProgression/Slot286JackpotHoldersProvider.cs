/*
 * Finds the scene nodes used by the icon fly: a base container that hosts flying holders and, for
 * each icon id, the progression letter node it flies to.
 */
using System;
using System.Linq;
using TelmeRia.Slot.Scene;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot286.JackpotProgression
{
    public class Slot286JackpotHoldersProvider
    {
        private readonly Slot286JackpotProgressionConfig _progressionConfig;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly Lazy<ContainerNode> _stickyIconNode;

        public Slot286JackpotHoldersProvider(ISlotSceneProvider slotSceneProvider, Slot286JackpotProgressionConfig progressionConfig)
        {
            _slotSceneProvider = slotSceneProvider;
            _progressionConfig = progressionConfig;
            // The "fly_holder" container is found once, on first use, and then reused.
            _stickyIconNode = new Lazy<ContainerNode>(() => _slotSceneProvider.SlotScene.FindById<ContainerNode>("fly_holder"));
        }
        
        public AbstractNode GetDestinationHolder(int iconId)
        {
            // All group icon lists are flattened in dictionary order, and the id's position names
            // the letter, e.g. with the default config id 27 sits at index 4, giving "letter_4"
            // inside the "letters" holder.
            var result = _progressionConfig.FreeSpinsJackpots.Select(i => i.Value).SelectMany(i => i.Select(j => j)).ToList();
            return _slotSceneProvider.SlotScene.FindById<AbstractNode>(_progressionConfig.JackpotProgressionItemsHolder)
                .FindById<AbstractNode>(string.Format(_progressionConfig.JackpotProgressionItem, result.IndexOf(iconId))); 
        }

        public ContainerNode GetBaseHolder()
        {
            return _stickyIconNode.Value;
        }
    }
}
