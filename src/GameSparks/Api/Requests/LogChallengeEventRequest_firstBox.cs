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
	public class LogChallengeEventRequest_firstBox : GSTypedRequest<LogChallengeEventRequest_firstBox, LogChallengeEventResponse>{
		/// <summary>
		/// The challenge form of "firstBox", tied to the instance set through
		/// SetChallengeInstanceId.
		/// </summary>
		public LogChallengeEventRequest_firstBox() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "firstBox");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// A non-GSData response becomes null through the "as" cast.
			return new LogChallengeEventResponse(response as GSData);
		}

		/// <summary>
		/// <para>The unique ID of a live challenge instance</para>
		/// </summary>									
		public LogChallengeEventRequest_firstBox SetChallengeInstanceId(string challengeInstanceId)
		{
			// This names the challenge instance the event is logged under.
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
		public LogChallengeEventRequest_firstBox Set_amount( long value )
		{
			// Sent as a number. The client applies no range check.
			request.AddNumber("amount", value);
			return this;
		}
			
	}
}
