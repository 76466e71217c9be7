namespace TelmeRia.Core.Conditions
{
    /// <summary>
    /// A condition on a spin response, given the current response and the previous one, in that
    /// order.
    /// </summary>
    public interface IResponseCondition<in TResponse> : ICondition<TResponse, TResponse>
    {
    }
}
