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
	public class LogChallengeEventRequest_eventPurchaseItems : GSTypedRequest<LogChallengeEventRequest_eventPurchaseItems, LogChallengeEventResponse>{
		/// <summary>
		/// The challenge form of "eventPurchaseItems", tied to the instance given in
		/// SetChallengeInstanceId.
		/// </summary>
		public LogChallengeEventRequest_eventPurchaseItems() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "eventPurchaseItems");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// A non-GSData response becomes null through the "as" cast.
			return new LogChallengeEventResponse(response as GSData);
		}

		/// <summary>
		/// <para>The unique ID of a live challenge instance</para>
		/// </summary>									
		public LogChallengeEventRequest_eventPurchaseItems SetChallengeInstanceId(string challengeInstanceId)
		{
			// This selects which live challenge the purchase is logged against.
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}		
		
		/// <summary>
		///No optional parameters to this request. See remarks for info on sending custom attributes
		///</summary>
		///		
		
						/// <param name="eventAttribute">
		/// <para>item name use &quot;,&quot; for set number of item and if you want use many item use &quot;|&quot; delimeter</para>
		/// </param>							
		public LogChallengeEventRequest_eventPurchaseItems Set_itemName( string value )
		{
			// Uses the same packed format as the plain request: "," for a count and "|" between
			// items, for example "a,2|b,1".
			request.AddString("itemName", value);
			return this;
		}
			
	}
}
