/*
 * Tracks the sticky icon controllers on the reels, keyed by position, along with the sounds for
 * their transitions. SetIconsAsync disposes every current icon and creates the given set directly
 * in idle, for an immediate redraw. UpdateIconsAsync keeps existing icons and adds only positions
 * not yet present, animating them in together. RemoveIconsAsync animates all current icons out in
 * parallel, then disposes and clears them. Sound nodes are looked up lazily on first play.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.StickyIcons;
using TelmeRia.Slot.Scene;
using Monosyne;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot261.StickyIcons
{
    public class Slot261StickyIconsController
    {
        private readonly Slot261StickyIconControllerFactory _factory;
        private readonly IDictionary<Point, Slot261StickyIconController> _stickyIcons = new Dictionary<Point, Slot261StickyIconController>();
        private readonly Lazy<ISoundPlayerWrapper> _transitionInSound;
        private readonly Lazy<ISoundPlayerWrapper> _transitionOutSound;

        public Slot261StickyIconsController(Slot261StickyIconControllerFactory factory, ISlotSceneProvider sceneProvider)
        {
            _factory = factory;
            _transitionInSound = new Lazy<ISoundPlayerWrapper>(() => SoundPlayerWrapperBuilder.ToSoundWrapper(sceneProvider.SoundScene.FindById("transition_scatter_sound")));
            _transitionOutSound = new Lazy<ISoundPlayerWrapper>(() => SoundPlayerWrapperBuilder.ToSoundWrapper(sceneProvider.SoundScene.FindById("transition_wild_sound")));
        }

        public async Task UpdateIconsAsync(IList<IconIndex> stickyIndexes, System.Threading.CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            
            // This filter is lazy and is enumerated inside CreateAsync, before any new icon is
            // added to the dictionary.
            var newIndexes = stickyIndexes.Where(i => !_stickyIcons.ContainsKey(i.AsPoint()));
            var icons = await CreateAsync(newIndexes, token);
            var transitInTasks = new List<Task>();
            foreach (var icon in icons)
            {
                _stickyIcons.Add(icon.Position, icon);
                transitInTasks.Add(icon.TransitInAsync(token));
            }

            // The scatter transition sound plays once per batch, and only if at least one new icon
            // was created.
            if (icons.Length > 0)
                _transitionInSound.Value.Play();

            await Task.WhenAll(transitInTasks);
        }

        public async Task SetIconsAsync(IList<IconIndex> stickyIcons, System.Threading.CancellationToken token)
        {
            // Old icons are removed before the cancellation check, so a cancelled call still
            // leaves no sticky icons.
            RemoveIcons();
            
            token.ThrowIfCancellationRequested();

            var icons = await CreateAsync(stickyIcons, token);
            foreach (var icon in icons)
            {
                _stickyIcons.Add(icon.Position, icon);
                icon.ToIdle();
            }
        }

        private Task<Slot261StickyIconController[]> CreateAsync(IEnumerable<IconIndex> indexes, System.Threading.CancellationToken token)
        {
            return Task.WhenAll(indexes.Select(i => _factory.CreateAsync(i.AsPoint(), token)));
        }

        private void RemoveIcons()
        {
            foreach (var icon in _stickyIcons.Values)
                icon.Dispose();

            _stickyIcons.Clear();
        }

        public async Task RemoveIconsAsync(System.Threading.CancellationToken token)
        {
            // ToList starts every transition at once, and the out sound plays once only when at
            // least one icon exists.
            var transitTasks = _stickyIcons.Values.Select(icon => icon.TransitOutAsync(token)).ToList();
            if (transitTasks.Count > 0)
                _transitionOutSound.Value.Play();

            await Task.WhenAll(transitTasks);
            
            // Disposing unregisters each icon from the movement controller before the dictionary
            // is cleared.
            RemoveIcons();
        }
    }
}
