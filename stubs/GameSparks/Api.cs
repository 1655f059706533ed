// Stand-in for the GameSparks SDK API classes (GameSparks.Api.*): event/auth responses, device and Google Play auth requests, session-terminated message.
using System;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
    public class LogEventResponse : GSTypedResponse
    {
        public LogEventResponse(GSData data) : base(data) { }
    }

    public class LogChallengeEventResponse : GSTypedResponse
    {
        public LogChallengeEventResponse(GSData data) : base(data) { }
    }

    public class AuthenticationResponse : GSTypedResponse
    {
        public AuthenticationResponse(GSData data) : base(data) { }
        public string AuthToken { get { return response.GetString("authToken"); } }
        public string DisplayName { get { return response.GetString("displayName"); } }
        public bool? NewPlayer { get { return response.GetBoolean("newPlayer"); } }
        public GSData SwitchSummary { get { return response.GetGSData("switchSummary"); } }
        public string UserId { get { return response.GetString("userId"); } }
    }
}

namespace GameSparks.Api.Requests
{
    /// <summary>
    /// Unlike the GameSparks SDK's DeviceAuthenticationRequest, which has setters such as
    /// SetDeviceId and SetDeviceOS, this stub has no setters.
    /// </summary>
    public class DeviceAuthenticationRequest : GSTypedRequest<DeviceAuthenticationRequest, AuthenticationResponse>
    {
        public DeviceAuthenticationRequest() : base("DeviceAuthenticationRequest") { }

        protected override GSTypedResponse BuildResponse(GSObject response) { return new AuthenticationResponse(response); }
    }

    /// <summary>
    /// The SDK's GooglePlayConnectRequest has more setters, such as SetAccessToken; only these
    /// three exist here.
    /// </summary>
    public class GooglePlayConnectRequest : GSTypedRequest<GooglePlayConnectRequest, AuthenticationResponse>
    {
        public GooglePlayConnectRequest() : base("GooglePlayConnectRequest") { }

        protected override GSTypedResponse BuildResponse(GSObject response) { return new AuthenticationResponse(response); }

        public GooglePlayConnectRequest SetCode(string code) { request.AddString("code", code); return this; }
        public GooglePlayConnectRequest SetDisplayName(string displayName) { request.AddString("displayName", displayName); return this; }
        public GooglePlayConnectRequest SetRedirectUri(string redirectUri) { request.AddString("redirectUri", redirectUri); return this; }
    }
}

namespace GameSparks.Api.Messages
{
    public class SessionTerminatedMessage : GSTypedResponse
    {
        public static Action<SessionTerminatedMessage> Listener;
        public SessionTerminatedMessage(GSData data) : base(data) { }
    }
}

namespace GameSparks.Realtime
{
    // The game imports this namespace but uses none of its types.
    internal static class Unused { }
}
