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
	public class LogEventRequest_eventCreateCoupon : GSTypedRequest<LogEventRequest_eventCreateCoupon, LogEventResponse>{
		/// <summary>
		/// Every attribute of "eventCreateCoupon" is sent as a string, including counts and
		/// amounts, so any number parsing happens on the server.
		/// </summary>
		public LogEventRequest_eventCreateCoupon() : base("LogEventRequest"){
			request.AddString("eventKey", "eventCreateCoupon");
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
		/// <para>gem, kills, rank</para>
		/// </param>							
		public LogEventRequest_eventCreateCoupon Set_couponType( string value )
		{
			// The documented values are gem, kills and rank. The client does not check them.
			request.AddString("couponType", value);
			return this;
		}
			
						/// <param name="eventAttribute">
		/// <para>number of coupon</para>
		/// </param>							
		public LogEventRequest_eventCreateCoupon Set_howManyCoupon( string value )
		{
			// The count goes as a string, for example "10", not as a number attribute.
			request.AddString("howManyCoupon", value);
			return this;
		}
			
						/// <param name="eventAttribute">
		/// <para>D day</para>
		/// </param>							
		public LogEventRequest_eventCreateCoupon Set_dDay( string value )
		{
			// Sent unchanged as a string; the client imposes no date format.
			request.AddString("dDay", value);
			return this;
		}
			
						/// <param name="eventAttribute">
		/// <para>number of coupon, use &quot;,&quot; for set number</para>
		/// </param>							
		public LogEventRequest_eventCreateCoupon Set_additionalFlag( string value )
		{
			// The doc asks for values separated by ",", for example "3,5". The client does not
			// split or check them.
			request.AddString("additionalFlag", value);
			return this;
		}
			
						/// <param name="eventAttribute">
		/// <para>gem amount</para>
		/// </param>							
		public LogEventRequest_eventCreateCoupon Set_gem( string value )
		{
			// The gem amount is a string here, unlike the box events, which send amount as a
			// number.
			request.AddString("gem", value);
			return this;
		}
			
						/// <param name="eventAttribute">
		/// <para>optional coupon code</para>
		/// </param>							
		public LogEventRequest_eventCreateCoupon Set_couponCode( string value )
		{
			// Described as optional. If this setter is not called, the "couponCode" key is simply
			// left out of the request.
			request.AddString("couponCode", value);
			return this;
		}
			
	}
}
