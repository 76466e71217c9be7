/*
 * Error JSON of a failed reply; ValidateResponse reads its code, message and incidentId.
 */
namespace UserService.API
{
    public class UserServiceErrorResponse
    {
        public int code;
        public string message;
        public string incidentId;
    }
}
