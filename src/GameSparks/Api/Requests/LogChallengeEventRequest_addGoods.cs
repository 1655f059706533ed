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
	public class LogChallengeEventRequest_addGoods : GSTypedRequest<LogChallengeEventRequest_addGoods, LogChallengeEventResponse>{
		/// <summary>
		/// Same "addGoods" key as the plain request, but sent as a LogChallengeEventRequest. The
		/// server therefore also needs a challenge instance, given through SetChallengeInstanceId.
		/// </summary>
		public LogChallengeEventRequest_addGoods() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "addGoods");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// The response is cast with "as", so a non-GSData object becomes null inside
			// LogChallengeEventResponse.
			return new LogChallengeEventResponse(response as GSData);
		}

		/// <summary>
		/// <para>The unique ID of a live challenge instance</para>
		/// </summary>									
		public LogChallengeEventRequest_addGoods SetChallengeInstanceId(string challengeInstanceId)
		{
			// This ID picks which running challenge the event is logged against. Only
			// SetChallengeInstanceId sets it.
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}		
		
		/// <summary>
		///No optional parameters to this request. See remarks for info on sending custom attributes
		///</summary>
		///		
		
						/// <param name="eventAttribute">
		/// <para>Name of good ex. gem</para>
		/// </param>							
		public LogChallengeEventRequest_addGoods Set_goodsName( string value )
		{
			// The good's name goes as the "goodsName" string attribute, the same key the
			// non-challenge version uses.
			request.AddString("goodsName", value);
			return this;
		}
			
	}
}
