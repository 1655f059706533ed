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
	/// <c>LogChallengeEventResponse</c> 
	/// </returns>
	/// <remarks>
	/// A LogChallengeEventResponse is returned when no error is present
	/// </remarks>	
	public class LogChallengeEventRequest_eventCreateCoupon : GSTypedRequest<LogChallengeEventRequest_eventCreateCoupon, LogChallengeEventResponse>{
		/// <summary>
		/// The challenge form of "eventCreateCoupon". It sends the same string attributes plus a
		/// challenge instance ID.
		/// </summary>
		public LogChallengeEventRequest_eventCreateCoupon() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "eventCreateCoupon");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// A non-GSData response turns into null through the "as" cast.
			return new LogChallengeEventResponse(response as GSData);
		}

		/// <summary>
		/// <para>The unique ID of a live challenge instance</para>
		/// </summary>									
		public LogChallengeEventRequest_eventCreateCoupon SetChallengeInstanceId(string challengeInstanceId)
		{
			// The instance ID selects the live challenge this coupon event is logged against.
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}		
		
		/// <summary>
		///No optional parameters to this request. See remarks for info on sending custom attributes
		///</summary>
		///		
		
						/// <param name="eventAttribute">
		/// <para>gem, kills, rank</para>
		/// </param>							
		public LogChallengeEventRequest_eventCreateCoupon Set_couponType( string value )
		{
			// The documented values are gem, kills and rank, and they are sent without any client
			// check.
			request.AddString("couponType", value);
			return this;
		}
			
						/// <param name="eventAttribute">
		/// <para>number of coupon</para>
		/// </param>							
		public LogChallengeEventRequest_eventCreateCoupon Set_howManyCoupon( string value )
		{
			// The coupon count is sent as text, for example "10".
			request.AddString("howManyCoupon", value);
			return this;
		}
			
						/// <param name="eventAttribute">
		/// <para>D day</para>
		/// </param>							
		public LogChallengeEventRequest_eventCreateCoupon Set_dDay( string value )
		{
			// Passed through unchanged as a string.
			request.AddString("dDay", value);
			return this;
		}
			
						/// <param name="eventAttribute">
		/// <para>number of coupon, use &quot;,&quot; for set number</para>
		/// </param>							
		public LogChallengeEventRequest_eventCreateCoupon Set_additionalFlag( string value )
		{
			// The values are comma-separated, for example "3,5", and sent without any parsing.
			request.AddString("additionalFlag", value);
			return this;
		}
			
						/// <param name="eventAttribute">
		/// <para>gem amount</para>
		/// </param>							
		public LogChallengeEventRequest_eventCreateCoupon Set_gem( string value )
		{
			// The gem amount is sent as a string, not through AddNumber.
			request.AddString("gem", value);
			return this;
		}
			
						/// <param name="eventAttribute">
		/// <para>optional coupon code</para>
		/// </param>							
		public LogChallengeEventRequest_eventCreateCoupon Set_couponCode( string value )
		{
			// Optional. If it is left unset, no "couponCode" attribute is sent at all.
			request.AddString("couponCode", value);
			return this;
		}
			
	}
}
