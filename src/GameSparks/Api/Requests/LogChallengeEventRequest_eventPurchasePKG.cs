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
	public class LogChallengeEventRequest_eventPurchasePKG : GSTypedRequest<LogChallengeEventRequest_eventPurchasePKG, LogChallengeEventResponse>{
		/// <summary>
		/// The challenge form of "eventPurchasePKG", carrying the same four purchase strings plus a
		/// challenge instance ID.
		/// </summary>
		public LogChallengeEventRequest_eventPurchasePKG() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "eventPurchasePKG");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// A non-GSData response becomes null through the "as" cast.
			return new LogChallengeEventResponse(response as GSData);
		}

		/// <summary>
		/// <para>The unique ID of a live challenge instance</para>
		/// </summary>									
		public LogChallengeEventRequest_eventPurchasePKG SetChallengeInstanceId(string challengeInstanceId)
		{
			// This ties the purchase event to one live challenge instance.
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}		
		
		/// <summary>
		///No optional parameters to this request. See remarks for info on sending custom attributes
		///</summary>
		///		
		
						/// <param name="eventAttribute">
		/// <para>os</para>
		/// </param>							
		public LogChallengeEventRequest_eventPurchasePKG Set_os( string value )
		{
			// The platform string is sent without any client check.
			request.AddString("os", value);
			return this;
		}
			
						/// <param name="eventAttribute">
		/// <para>signature</para>
		/// </param>							
		public LogChallengeEventRequest_eventPurchasePKG Set_signature( string value )
		{
			// The signature is passed through unchanged under "signature".
			request.AddString("signature", value);
			return this;
		}
			
						/// <param name="eventAttribute">
		/// <para>signData</para>
		/// </param>							
		public LogChallengeEventRequest_eventPurchasePKG Set_signData( string value )
		{
			// The signed data is passed through unchanged under "signData".
			request.AddString("signData", value);
			return this;
		}
			
						/// <param name="eventAttribute">
		/// <para>receipt</para>
		/// </param>							
		public LogChallengeEventRequest_eventPurchasePKG Set_receipt( string value )
		{
			// The receipt is passed through unchanged under "receipt".
			request.AddString("receipt", value);
			return this;
		}
			
	}
}
