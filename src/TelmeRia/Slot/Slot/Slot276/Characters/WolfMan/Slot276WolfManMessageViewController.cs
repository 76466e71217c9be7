/*
 * Adds the multiplier shuffle to another character message view controller. ShowMessage starts the
 * wrapped controller's show and then returns the shuffle task, so awaiting it waits for the whole
 * multiplier reveal. HideMessage only forwards to the wrapped controller and completes at once.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot276.Characters.ViewControllers;

namespace TelmeRia.Slot.Slot.Slot276.Characters.WolfMan
{
    public class Slot276WolfManMessageViewController: ISlot276CharacterMessageViewController
    {
        private readonly ISlot276CharacterMessageViewController _characterMessageViewController;
        private readonly Slot276MultiplierShuffleController _multiplierShuffleController;

        public Slot276WolfManMessageViewController(
            ISlot276CharacterMessageViewController characterMessageViewController,
            Slot276MultiplierShuffleController multiplierShuffleController)
        {
            _characterMessageViewController = characterMessageViewController;
            _multiplierShuffleController = multiplierShuffleController;
        }

        public Task ShowMessage(CancellationToken token)
        {
            // This is called first so that the panel's show event is posted before the shuffle
            // begins writing multiplier text.
            _characterMessageViewController.ShowMessage(token);
            return _multiplierShuffleController.ShuffleMultipliersAsync(token);
        }

        public Task HideMessage(CancellationToken token)
        {
            _characterMessageViewController.HideMessage(token);
            return Task.CompletedTask;
        }
    }
}
