using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using System;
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
	public class LogChallengeEventRequest_checkBalance : GSTypedRequest<LogChallengeEventRequest_checkBalance, LogChallengeEventResponse>{
		/// <summary>
		/// The challenge form of "checkBalance". The event is tied to the instance set through
		/// SetChallengeInstanceId.
		/// </summary>
		public LogChallengeEventRequest_checkBalance() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "checkBalance");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// The response is cast with "as" to GSData, so any other object type yields null here.
			return new LogChallengeEventResponse(response as GSData);
		}

		/// <summary>
		/// <para>The unique ID of a live challenge instance</para>
		/// </summary>									
		public LogChallengeEventRequest_checkBalance SetChallengeInstanceId(string challengeInstanceId)
		{
			// This names the live challenge instance the event is logged under.
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}		
		
		/// <summary>
		///No optional parameters to this request. See remarks for info on sending custom attributes
		///</summary>
		///		
		
						/// <param name="eventAttribute">
		/// <para>App Store Version Name</para>
		/// </param>							
		public LogChallengeEventRequest_checkBalance Set_version( string value )
		{
			// Sent under the same "version" key as the non-challenge checkBalance request.
			request.AddString("version", value);
			return this;
		}
			
	}
}
