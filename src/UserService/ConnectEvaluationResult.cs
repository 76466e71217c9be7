/*
 * Immutable pair returned by connect evaluation: whether connecting is available and which connect
 * type applies, both set once by the constructor.
 */
namespace UserService
{
    public class ConnectEvaluationResult
    {
        public bool ConnectAvailable { get; }
        public ConnectType ConnectType { get; }

        public ConnectEvaluationResult(bool connectAvailable, ConnectType connectType)
        {
                ConnectAvailable = connectAvailable;
            ConnectType = connectType;
        }
    }
}
