/*
 * Evaluation answer, which the connect strategy copies field by field into a
 * ConnectEvaluationResult.
 */
namespace UserService.Registration.Apple.Models.Response
{
    public class ConnectEvaluationResponse
    {
        public bool connectAvailable;
        public ConnectType connectType;
    }
}
