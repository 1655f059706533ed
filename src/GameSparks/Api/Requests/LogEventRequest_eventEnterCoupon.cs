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
	public class LogEventRequest_eventEnterCoupon : GSTypedRequest<LogEventRequest_eventEnterCoupon, LogEventResponse>{
		/// <summary>
		/// "eventEnterCoupon" takes the code under "couponNo", a different key from "couponCode"
		/// used when creating a coupon.
		/// </summary>
		public LogEventRequest_eventEnterCoupon() : base("LogEventRequest"){
			request.AddString("eventKey", "eventEnterCoupon");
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
		/// <para>coupon code</para>
		/// </param>							
		public LogEventRequest_eventEnterCoupon Set_couponNo( string value )
		{
			// The code is sent as entered, with no trimming or case change on the client.
			request.AddString("couponNo", value);
			return this;
		}
			
	}
}
