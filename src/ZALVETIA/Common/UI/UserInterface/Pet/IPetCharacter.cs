/*
 * Pet character contract. It exposes its UiControl and a sleeping flag, offers awaitable mood and
 * feeding calls that take a PetMood and a token, and shows or hides accessories by id.
 */
using System.Threading;
using System.Threading.Tasks;
using Slots.Common.API.Model.Pet;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Pet
{
    public interface IPetCharacter
    {
        UiControl UiControl { get; }

        bool IsSleeping { get; }

        Task SetMoodStateAsync(PetMood mood, CancellationToken cancellationToken);

        Task FeedPetAsync(PetMood mood, CancellationToken cancellationToken);

        void ShowAccessory(int accessoryId);

        void HideAccessory(int accessoryId);
    }
}
