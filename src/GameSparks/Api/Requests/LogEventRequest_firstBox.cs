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
	public class LogEventRequest_firstBox : GSTypedRequest<LogEventRequest_firstBox, LogEventResponse>{
		/// <summary>
		/// "firstBox" sends its amount as a number, unlike the coupon events, which send amounts as
		/// strings.
		/// </summary>
		public LogEventRequest_firstBox() : base("LogEventRequest"){
			request.AddString("eventKey", "firstBox");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// The response is cast with "as" to GSData, so any other object type gives null.
			return new LogEventResponse(response as GSData);
		}

		/// <summary>
		///No optional parameters to this request. See remarks for info on sending custom attributes
		///</summary>
		///		
		
						/// <param name="eventAttribute">
		/// <para>amount of gem</para>
		/// </param>							
		public LogEventRequest_firstBox Set_amount( long value )
		{
			// The amount is a long sent through AddNumber. Negative or zero values are not
			// rejected here.
			request.AddNumber("amount", value);
			return this;
		}
			
	}
}
