/*
 * Scratch card flow steps, with the initial step as 0 and the next step as 1.
 */
namespace ZALVETIA.Common.UI.UserInterface.ScratchCard.Enums
{
    public enum ScratchCardFlowStepType
    {
        InitialFlow = 0,
        NextStepFlow = 1
    }
}
