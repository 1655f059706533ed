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
	/// <c>LogEventResponse</c> 
	/// </returns>
	/// <remarks>
	/// A LogEventResponse is returned when no error is present
	/// </remarks>	
	public class LogEventRequest_CheckVersion : GSTypedRequest<LogEventRequest_CheckVersion, LogEventResponse>{
		/// <summary>
		/// The key "CheckVersion" starts with a capital C, and event keys are matched as written,
		/// so it differs from a lowercase key.
		/// </summary>
		public LogEventRequest_CheckVersion() : base("LogEventRequest"){
			request.AddString("eventKey", "CheckVersion");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// The response is cast with "as", so a non-GSData response passes null to
			// LogEventResponse.
			return new LogEventResponse(response as GSData);
		}

		/// <summary>
		///No optional parameters to this request. See remarks for info on sending custom attributes
		///</summary>
		///		
		
						/// <param name="eventAttribute">
		/// <para>App Store Version Name</para>
		/// </param>							
		public LogEventRequest_CheckVersion Set_version( string value )
		{
			// The version name goes as a string, with no parsing or comparison done on the client.
			request.AddString("version", value);
			return this;
		}
			
	}
}
