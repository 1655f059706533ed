using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using System;
using GameSparks.Api.Messages;

namespace GameSparks.Api.Requests{
	/// <summary>
	///	<para>Use this to log an arbitrary game-specific event.</para>
	///
	///	<para>To see data from this call displayed in the  Portal  under  Analytics &gt; Events , enter a meaningful  shortCode  and  eventAttributes  when you call this. Give the  eventAttributes  names that are meaningful in your game, for example weaponType or levelComplete.</para>
	///</summary>	
	/// <returns>
	/// <c>LogChallengeEventResponse</c> 
	/// </returns>
	/// <remarks>
	/// A LogChallengeEventResponse is returned when no error is present
	/// </remarks>	
	public class LogChallengeEventRequest_CheckVersion : GSTypedRequest<LogChallengeEventRequest_CheckVersion, LogChallengeEventResponse>{
		/// <summary>
		/// The challenge form of "CheckVersion", with the same capitalised key as the plain
		/// request.
		/// </summary>
		public LogChallengeEventRequest_CheckVersion() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "CheckVersion");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// A non-GSData response becomes null through the "as" cast.
			return new LogChallengeEventResponse(response as GSData);
		}

		/// <summary>
		/// <para>The unique ID of a live challenge instance</para>
		/// </summary>									
		public LogChallengeEventRequest_CheckVersion SetChallengeInstanceId(string challengeInstanceId)
		{
			// This ties the event to one running challenge instance.
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}		
		
		/// <summary>
		///No optional parameters to this request. See remarks for info on sending custom attributes
		///</summary>
		///		
		
						/// <param name="eventAttribute">
		/// <para>App Store Version Name</para>
		/// </param>							
		public LogChallengeEventRequest_CheckVersion Set_version( string value )
		{
			// Sent under "version", matching the plain CheckVersion request.
			request.AddString("version", value);
			return this;
		}
			
	}
}
