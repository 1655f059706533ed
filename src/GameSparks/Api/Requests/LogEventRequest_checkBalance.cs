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
	public class LogEventRequest_checkBalance : GSTypedRequest<LogEventRequest_checkBalance, LogEventResponse>{
		/// <summary>
		/// The event key "checkBalance" must match the backend short code. The only attribute this
		/// class sends is "version".
		/// </summary>
		public LogEventRequest_checkBalance() : base("LogEventRequest"){
			request.AddString("eventKey", "checkBalance");
		}
		
		/// <summary>
		/// The response is cast with "as" to GSData, so any other object type gives a null payload.
		/// </summary>
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}

		/// <summary>
		///No optional parameters to this request. See remarks for info on sending custom attributes
		///</summary>
		///		
		
						/// <param name="eventAttribute">
		/// <para>App Store Version Name</para>
		/// </param>							
		public LogEventRequest_checkBalance Set_version( string value )
		{
			// The version goes as the "version" string, the same attribute name used by the
			// CheckVersion requests.
			request.AddString("version", value);
			return this;
		}
			
	}
}
