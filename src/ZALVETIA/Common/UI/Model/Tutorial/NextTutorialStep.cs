/*
 * Names a tutorial step by number; the generic subclass also carries a payload, which unlike
 * StepNumber can be replaced after construction.
 */
namespace ZALVETIA.Common.UI.Model.Tutorial
{
    public class NextTutorialStep
    {
        public int StepNumber { get; }

        public NextTutorialStep(int stepNumber)
        {
            StepNumber = stepNumber;
        }
    }

    public class NextTutorialStepWithData<T> : NextTutorialStep
    {
        public T Data { get; set; }

        public NextTutorialStepWithData(int stepNumber, T data) : base(stepNumber)
        {
            Data = data;
        }
    }
}
