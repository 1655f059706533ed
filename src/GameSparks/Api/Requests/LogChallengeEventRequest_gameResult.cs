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
	public class LogChallengeEventRequest_gameResult : GSTypedRequest<LogChallengeEventRequest_gameResult, LogChallengeEventResponse>{
		/// <summary>
		/// The challenge form of "gameResult", tied to a challenge instance.
		/// </summary>
		public LogChallengeEventRequest_gameResult() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "gameResult");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// A non-GSData response becomes null through the "as" cast.
			return new LogChallengeEventResponse(response as GSData);
		}

		/// <summary>
		/// <para>The unique ID of a live challenge instance</para>
		/// </summary>									
		public LogChallengeEventRequest_gameResult SetChallengeInstanceId(string challengeInstanceId)
		{
			// This names the challenge instance the result is logged against.
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}		
		
		/// <summary>
		///No optional parameters to this request. See remarks for info on sending custom attributes
		///</summary>
		///		
		
						/// <param name="eventAttribute">
		/// <para>number of kills</para>
		/// </param>							
		public LogChallengeEventRequest_gameResult Set_kills( string value )
		{
			// Sent as a string, as in the plain request.
			request.AddString("kills", value);
			return this;
		}
			
	}
}
