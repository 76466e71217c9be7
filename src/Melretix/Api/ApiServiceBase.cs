/*
 * Base class for API clients: it checks and stores a base URL, an HTTP service and a DTO
 * formatter, and gives subclasses two helpers. CompleteUrl joins paths onto the base URL, and
 * ParseStringResponse turns a string response into a typed result. Any status other than 200
 * becomes an ApiResponseException. A body that fails to deserialize becomes an
 * InvalidApiResponseException.
 */
using System;
using GartaVan;
using GartaVan.Request;
using Telrania.Serialization;
using Melretix.Api.Exceptions;

namespace Melretix.Api
{
    public abstract class ApiServiceBase
    {
        protected readonly string ServiceUrl;
        protected readonly IHttpService HttpService;
        protected readonly IDtoFormatter DtoFormatter;

        protected ApiServiceBase(string serviceUrl, IHttpService httpService, IDtoFormatter dtoFormatter)
        {
            if (string.IsNullOrWhiteSpace(serviceUrl))
                throw new ArgumentException("Service url cannot be empty.", nameof(serviceUrl));

            // Trimming the trailing slashes here lets CompleteUrl add exactly one separator.
            ServiceUrl = serviceUrl.TrimEnd('/');

            HttpService = httpService ?? throw new ArgumentNullException(nameof(httpService));
            DtoFormatter = dtoFormatter ?? throw new ArgumentNullException(nameof(dtoFormatter));
        }

        protected string CompleteUrl(string path)
        {
            // Example: a base of "base/" stored as "base", with path "/items", gives "base/items".
            return $"{ServiceUrl}/{path.TrimStart('/')}";
        }

        /// <summary>
        /// Only status 200 is deserialized, so a 201 or 204 response also throws
        /// ApiResponseException.
        /// </summary>
        protected virtual T ParseStringResponse<T>(GartaVan.Response.HttpResponseWithStringContent response)
        {
            switch (response.StatusCode)
            {
                case 200:
                    try
                    {
                        return DtoFormatter.Deserialize<T>(response.Content);
                    }
                    catch (Exception ex)
                    {
                        // The formatter's exception is kept as the inner exception, and the raw
                        // response stays available to the caller.
                        throw new InvalidApiResponseException(response,
                            "Failed to parse result.",
                            ex);
                    }
                default:
                    throw new ApiResponseException(response);
            }
        }
    }
}
