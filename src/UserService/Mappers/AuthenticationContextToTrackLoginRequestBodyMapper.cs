/*
 * Extension methods that turn an authentication context plus client info into login-tracking
 * request bodies. ToTrackLoginRequestBody builds the shared fields once, and each platform method
 * adds its own device identifiers around that common body.
 */
using System;
using System.Runtime;
using UserService.API.InstallationTrackingService.Models;
using UserService.Authentication;
using UserService.Authentication.Android;
using UserService.Authentication.Ios;
using UserService.Authentication.Windows;

namespace UserService.Mappers
{
    public static class AuthenticationContextToTrackLoginRequestBodyMapper
    {
        public static TrackLoginRequestBody ToTrackLoginRequestBody(this IAuthenticationContext context,
            IClientInfo clientInfo, string clientType, string clientTime)
        {
            // clientInfo.Link must be non-null since both its URL and type are read; clientType
            // and clientTime come from the caller, not the context.
            return new TrackLoginRequestBody
            {
                idForAdvertiser = context.IdForAdvertiser,
                clientType = clientType,
                clientTime = clientTime,
                guid = context.Guid,
                link = clientInfo.Link.Url,
                linkType = clientInfo.Link.Type,
                appsflyerId = clientInfo.AppsflyerId,
                carrier = context.Carrier,
                deviceManufacturerName = context.DeviceManufacturerName,
                deviceModelName = context.DeviceModelName,
                deviceName = context.DeviceName,
                osName = context.OsName,
                osVersion = context.OsVersion,
                ouid = context.OpenUdid,
                wifi = context.Wifi
            };
        }
        public static TrackAndroidLoginRequestBody ToTrackAndroidLoginRequestBody(this IAndroidAuthenticationContext context,
             IClientInfo clientInfo, string clientType, string clientTime)
        {
            // Android adds the context's Android ID, IMEI and serial number to the common body.
            var trackLoginRequestBody = ToTrackLoginRequestBody(context, clientInfo, clientType, clientTime);
            return new TrackAndroidLoginRequestBody(context.AndroidId, context.Imei, context.SerialNumber,
                trackLoginRequestBody);
        }

        public static TrackIOSLoginRequestBody ToTrackIosLoginRequestBody(this IIosAuthenticationContext context,
            IClientInfo clientInfo, string clientType, string clientTime)
        {
            var trackLoginRequestBody = ToTrackLoginRequestBody(context, clientInfo, clientType, clientTime);
            // iOS adds the vendor identifier from the context and the MAC address from client
            // info, the only reader of MacAddress here.
            return new TrackIOSLoginRequestBody(context.IdForVendor, clientInfo.MacAddress, trackLoginRequestBody);
        }

        public static TrackWindowsLoginRequestBody ToTrackWindowsLoginRequestBody(this IWindowsAuthenticationContext context,
          IClientInfo clientInfo, string clientType, string clientTime)
        {
            var trackLoginRequestBody = ToTrackLoginRequestBody(context, clientInfo, clientType, clientTime);
            // Windows adds only the context's Udid.
            return new TrackWindowsLoginRequestBody(context.Udid, trackLoginRequestBody);
        }
    }
}
