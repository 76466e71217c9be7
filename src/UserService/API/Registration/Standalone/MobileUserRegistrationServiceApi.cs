/*
 * Registers a device with the mobile registration service and deletes such registrations. The
 * three registration methods each fill a platform body and share RegisterAsync, which POSTs it as
 * JSON and parses a RegistrationResponse. The three delete methods put the same identifiers into a
 * query string and share DeleteAsync, which sends a DELETE with the caller's session token in a
 * header. Failures on both paths go through ValidateResponse, which calls this class's
 * CreateUserServiceApiException override to map the service's negative error codes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GartaVan;
using GartaVan.Request;
using GartaVan.Response;
using Telrania.Serialization;
using UserService.API.Exceptions;
using UserService.API.Registration.Models;
using UserService.API.Registration.Standalone.Exceptions;
using UserService.API.Registration.Standalone.Models;

namespace UserService.API.Registration.Standalone
{
    public class MobileUserRegistrationServiceApi : UserServiceApiBase, IMobileUserRegistrationService
    {
        public const string ServiceName = "mobile-user-registration-service";

        public MobileUserRegistrationServiceApi(string baseUrl, IHttpService httpService, IDtoFormatter jsonSerializer)
            : base(baseUrl, httpService, jsonSerializer)
        {
        }
    
        /// <summary>
        /// Registration paths have no /secure segment and carry no session token header, unlike the
        /// delete calls below.
        /// </summary>
        public async Task<RegistrationResponse> RegistrationAppleAsync(string clientTypeName,
            string guid, string idForVendor, string idForAdvertiser, CancellationToken cancellationToken)
        {
            var requestParameters = new AppleUserRegistrationRequestBody
            {
                clientTypeName = clientTypeName,
                guid = guid,
                idForVendor = idForVendor,
                idForAdvertiser = idForAdvertiser
            };

            // Awaited without ConfigureAwait(false), unlike the login and tracking services, so
            // the continuation resumes on the caller's context if there is one.
            return await RegisterAsync($"/{ServiceName}/registration/apple", 
                nameof(RegistrationAppleAsync), requestParameters, cancellationToken);
        }

        public async Task<RegistrationResponse> RegistrationAndroidAsync(string clientTypeName,
            string guid, string androidId, string idForAdvertiser, CancellationToken cancellationToken)
        {
            var requestParameters = new AndroidRegistrationRequestBody
            {
                clientTypeName = clientTypeName,
                guid = guid,
                androidId = androidId,
                idForAdvertiser = idForAdvertiser
            };

            return await RegisterAsync($"/{ServiceName}/registration/android", 
                nameof(RegistrationAndroidAsync), requestParameters, cancellationToken);
        }

        /// <summary>
        /// Note the parameter order: udid comes before guid here, while guid comes first in the
        /// Apple and Android methods.
        /// </summary>
        public async Task<RegistrationResponse> RegistrationWindowsAsync(string clientTypeName,
            string udid, string guid, string idForAdvertiser, CancellationToken cancellationToken)
        {
            var requestParameters = new WindowsRegistrationRequestBody
            {
                clientTypeName = clientTypeName,
                udid = udid,
                guid = guid,
                idForAdvertiser = idForAdvertiser
            };

            return await RegisterAsync($"/{ServiceName}/registration/windows", 
                nameof(RegistrationWindowsAsync), requestParameters, cancellationToken);
        }

        public async Task DeleteAppleCredentialAsync(string clientTypeName, 
            string guid, string idForVendor, string idForAdvertiser, string sessionToken,
            CancellationToken cancellationToken)
        {
            // The same four identifiers used at registration go into the query string, because
            // this DELETE carries no body.
            var url = $"/{ServiceName}/secure/registration/apple?clientTypeName={clientTypeName}" +
                                 $"&guid={guid}&idForVendor={idForVendor}&idForAdvertiser={idForAdvertiser}";
            await DeleteAsync(url, nameof(DeleteAppleCredentialAsync), sessionToken, cancellationToken);
        }

        public async Task DeleteAndroidCredentialAsync(string clientTypeName, 
            string guid, string androidId, string idForAdvertiser, string sessionToken,
            CancellationToken cancellationToken)
        {
            var url = $"/{ServiceName}/secure/registration/android?clientTypeName={clientTypeName}" +
                                 $"&guid={guid}&androidId={androidId}&idForAdvertiser={idForAdvertiser}";
            await DeleteAsync(url, nameof(DeleteAndroidCredentialAsync), sessionToken, cancellationToken);
        }

        public async Task DeleteWindowsCredentialAsync(string clientTypeName, 
            string udid, string guid, string idForAdvertiser, string sessionToken,
            CancellationToken cancellationToken)
        {
            var url = $"/{ServiceName}/secure/registration/windows?clientTypeName={clientTypeName}" +
                                 $"&udid={udid}&guid={guid}&idForAdvertiser={idForAdvertiser}";
            await DeleteAsync(url, nameof(DeleteWindowsCredentialAsync), sessionToken, cancellationToken);
        }

        /// <summary>
        /// Maps the registration service's error codes; for example, -1 becomes
        /// InternalErrorException.
        /// </summary>
        protected override Exception CreateUserServiceApiException(
            string methodName, int errorCode, string errorDescription, string incidentId, HttpResponseWithStringContent response)
        {
            switch (errorCode)
            {
                case -186005:
                    return new CouldNotGenerateDeviceIdException(methodName, errorCode, errorDescription, incidentId, response);
                case -186002:
                    return new UserStatusInactiveException(methodName, errorCode, errorDescription, incidentId, response);
                case -186003:
                    return new UserCredentialDoesNotExist(methodName, errorCode, errorDescription, incidentId, response);
                case -1:
                    return new InternalErrorException(methodName, errorCode, errorDescription, incidentId, response);
            }

            // Codes not listed fall through to the base, which throws a plain
            // UserServiceApiException.
            return base.CreateUserServiceApiException(methodName, errorCode, errorDescription, incidentId, response);
        }

        /// <summary>
        /// ValidateAndParseResponse throws before parsing on a non-2xx status, so a
        /// RegistrationResponse is built only from a successful reply.
        /// </summary>
        private async Task<RegistrationResponse> RegisterAsync(string url, string methodName,
            object requestBody, CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.Post, CompleteUrl(url))
                .WithJsonContent(DtoFormatter.Serialize(requestBody));

            var response = await HttpService.GetStringResponseAsync(request, cancellationToken);

            return ValidateAndParseResponse<RegistrationResponse>(response, methodName);
        }

        /// <summary>
        /// Returns nothing on success; the body is read only when the status signals an error.
        /// </summary>
        private async Task DeleteAsync(string url, string methodName, string sessionToken, CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.Delete, CompleteUrl(url));
            // Sends the caller's session token as given, under the header name defined in
            // UserServiceApiBase, for the /secure path.
            request.AddHeader(SessionTokenHeader, sessionToken);

            var response = await HttpService.GetStringResponseAsync(request, cancellationToken);

            ValidateResponse(response, methodName);
        }
    }
}
