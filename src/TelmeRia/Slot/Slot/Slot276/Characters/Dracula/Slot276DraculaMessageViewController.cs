/*
 * Wraps another character message view controller and passes show and hide to it. On show it also
 * posts an icon state event to the "wild_transform" node under "feature_info". The icon id is read
 * fresh from the data provider at each show.
 */
using System;
using System.Threading.Tasks;
using System.Threading;
using TelmeRia.Shared.Slot.WorkersInfra;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot276.Characters.ViewControllers;
using ContentSystem;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;
using Slots.Common.API.Model.Machine;
using Slots.Common.Helpers;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Dracula
{
    /// <summary>
    /// Decorator that shows the shared message and sets the wild transform view to the current wild
    /// icon.
    /// </summary>
    public class Slot276DraculaMessageViewController : ISlot276CharacterMessageViewController
    {
        private readonly ISlot276CharacterMessageViewController _characterMessageViewController;
        private readonly Slot276DraculaDataProvider _draculaDataProvider;
        private readonly Lazy<ControlNode> _wildTransform;

        public Slot276DraculaMessageViewController(
            ISlot276CharacterMessageViewController characterMessageViewController,
            Slot276DraculaDataProvider draculaDataProvider,
            ISlotSceneProvider sceneProvider
        )
        {
            _characterMessageViewController = characterMessageViewController;
            _draculaDataProvider = draculaDataProvider;
            // The node is looked up on the first ShowMessage, not here, and is then cached for
            // later shows.
            _wildTransform = new Lazy<ControlNode>(() =>
                sceneProvider.SlotScene.FindById<ControlNode>("feature_info").FindById<ControlNode>("wild_transform"));
        }

        public Task ShowMessage(CancellationToken token)
        {
            // The inner show starts before the state event is posted, so the icon changes while
            // the message animates. The inner task is returned, so callers wait only for the
            // message.
            var showTask = _characterMessageViewController.ShowMessage(token);
            // Posts an "icon_<id>" state, so the scene must define a state for every id GetIconId
            // can return.
            _wildTransform.Value.PostStateMachineEvent($"icon_{_draculaDataProvider.GetIconId()}");
            
            return showTask;
        }

        public Task HideMessage(CancellationToken token)
        {
            // Only the inner message is hidden. The wild_transform state is left as it was.
            return _characterMessageViewController.HideMessage(token);
        }
    }
}
