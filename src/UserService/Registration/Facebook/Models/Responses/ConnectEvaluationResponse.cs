/*
 * Mutable pair of fields: whether connecting is possible, and its ConnectType.
 */
namespace UserService.Registration.Facebook.Models.Responses
{
    public class ConnectEvaluationResponse
    {
        public bool connectAvailable;
        public ConnectType connectType;
    }
}
