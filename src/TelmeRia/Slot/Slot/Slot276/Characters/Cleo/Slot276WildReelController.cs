/*
 * Drives the wild reel overlay nodes in the slot scene. It finds nodes named by the wild_reel_{0}
 * pattern and posts "on", "anim" or "off" state machine events to them by reel index.
 */
using Monosyne;
using TelmeRia.Shared;
using TelmeRia.Slot.Scene;
using System;
using System.Collections.Generic;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Cleo
{
	public class Slot276WildReelController
	{
		private const string WildReelPattern = "wild_reel_{0}";
		
		private readonly Lazy<IList<ContainerNode>> _nodes;

		public Slot276WildReelController(ISlotSceneProvider scene)
		{
			// The scene search is deferred until first use, so the slot scene must be loaded by
			// then. ChangeReel and StartReelAnimation index this list by reel number, so entry i
			// must be reel i's node.
			_nodes = new Lazy<IList<ContainerNode>>(() => 
				scene
					.SlotScene
					.FindAllByPattern<ContainerNode>(WildReelPattern));
		}

		public void ChangeReel(int reel)
		{
			// The reel must be within the number of nodes found, or the indexer throws.
			_nodes.Value[reel].PostStateMachineEvent("on");
		}

		public void StartReelAnimation(int reel)
		{
			_nodes.Value[reel].PostStateMachineEvent("anim");
		}

		public void ResetReels()
		{
			foreach (var node in _nodes.Value)
			{
				node.PostStateMachineEvent("off");
			}
		}
	}
}
