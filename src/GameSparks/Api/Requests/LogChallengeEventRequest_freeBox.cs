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
	public class LogChallengeEventRequest_freeBox : GSTypedRequest<LogChallengeEventRequest_freeBox, LogChallengeEventResponse>{
		/// <summary>
		/// The challenge form of "freeBox", tied to the instance set through
		/// SetChallengeInstanceId.
		/// </summary>
		public LogChallengeEventRequest_freeBox() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "freeBox");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// A non-GSData response becomes null through the "as" cast.
			return new LogChallengeEventResponse(response as GSData);
		}

		/// <summary>
		/// <para>The unique ID of a live challenge instance</para>
		/// </summary>									
		public LogChallengeEventRequest_freeBox SetChallengeInstanceId(string challengeInstanceId)
		{
			// This selects the live challenge instance for the event.
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}		
		
		/// <summary>
		///No optional parameters to this request. See remarks for info on sending custom attributes
		///</summary>
		///		
		
						/// <param name="eventAttribute">
		/// <para>amount of gem</para>
		/// </param>							
		public LogChallengeEventRequest_freeBox Set_amount( long value )
		{
			// Sent as a number with no client-side limit.
			request.AddNumber("amount", value);
			return this;
		}
			
	}
}
