using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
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
	public class LogEventRequest_gameResult : GSTypedRequest<LogEventRequest_gameResult, LogEventResponse>{
		/// <summary>
		/// "gameResult" reports kills as a string, not as a number attribute.
		/// </summary>
		public LogEventRequest_gameResult() : base("LogEventRequest"){
			request.AddString("eventKey", "gameResult");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// The response is cast with "as", so a non-GSData object gives null.
			return new LogEventResponse(response as GSData);
		}

		/// <summary>
		///No optional parameters to this request. See remarks for info on sending custom attributes
		///</summary>
		///		
		
						/// <param name="eventAttribute">
		/// <para>number of kills</para>
		/// </param>							
		public LogEventRequest_gameResult Set_kills( string value )
		{
			// The kill count goes as text, for example "7". Any conversion to a number happens on
			// the server.
			request.AddString("kills", value);
			return this;
		}
			
	}
}
