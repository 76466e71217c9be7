// Stand-in for the engine's Monosyne.Ext.Actions.ISkippableAction: marks an action the player may skip.
namespace Monosyne.Ext.Actions
{
    public interface ISkippableAction
    {
    }
}
