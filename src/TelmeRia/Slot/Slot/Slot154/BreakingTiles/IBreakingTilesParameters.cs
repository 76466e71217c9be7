/*
 * Declares timing for breaking tiles, level items that restore, reset, or fill with an offset, and
 * a progress bar built from those levels. The bar receives a scene and a sound wrapper at
 * Initialize, restores a count, returns levels by index, and can be shown, hidden, locked or
 * reset.
 */
using Monosyne.Actions.Interval;
using Monosyne;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot154.BreakingTiles
{
    public interface IBreakingTilesParameters
    {
        int Delay { get; }
        int FlyDuration { get; }
    }
    public interface ILevelItem
    {
        GameComponent TargetHolder { get; }
        void Restore();
        AbstractIntervalAction GetFillAction(int offset);
        void Reset();
    }
    public interface IProgressBarItem
    {
        void Initialize(GameComponent gameScene, ISoundPlayerWrapper sound);
        void Restore(int count);
        ILevelItem GetLevel(int index);
        void Hide(bool isFeatureOn);
        void Show();
        void Lock();
        void Unlock();
        void Reset();
        System.Threading.Tasks.Task WinAsync();
    }
}
