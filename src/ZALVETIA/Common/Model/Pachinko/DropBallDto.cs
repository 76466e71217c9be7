namespace ZALVETIA.Common.Model.Pachinko
{
    /// <summary>
    /// A dropped pachinko ball, as ILotteryPachinkoHandlerEventStream reports its win dialog; no part reads
    /// any field of it.
    /// </summary>
    public class DropBallDto
    {
    }
}
