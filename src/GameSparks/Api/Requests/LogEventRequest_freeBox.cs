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
	public class LogEventRequest_freeBox : GSTypedRequest<LogEventRequest_freeBox, LogEventResponse>{
		/// <summary>
		/// "freeBox" has the same shape as "firstBox", a single numeric amount, but uses its own
		/// event key.
		/// </summary>
		public LogEventRequest_freeBox() : base("LogEventRequest"){
			request.AddString("eventKey", "freeBox");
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
		/// <para>amount of gem</para>
		/// </param>							
		public LogEventRequest_freeBox Set_amount( long value )
		{
			// The long is sent as a number without a range check, so 0 or negative values go
			// through.
			request.AddNumber("amount", value);
			return this;
		}
			
	}
}
