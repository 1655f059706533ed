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
	public class LogEventRequest_eventPurchasePKG : GSTypedRequest<LogEventRequest_eventPurchasePKG, LogEventResponse>{
		/// <summary>
		/// "eventPurchasePKG" carries purchase proof from the store: os, signature, signData and
		/// receipt, all as strings.
		/// </summary>
		public LogEventRequest_eventPurchasePKG() : base("LogEventRequest"){
			request.AddString("eventKey", "eventPurchasePKG");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// The response is cast with "as", so a non-GSData object gives null.
			return new LogEventResponse(response as GSData);
		}

		/// <summary>
		///No optional parameters to this request. See remarks for info on sending custom attributes
		///</summary>
		///		
		
						/// <param name="eventAttribute">
		/// <para>os</para>
		/// </param>							
		public LogEventRequest_eventPurchasePKG Set_os( string value )
		{
			// Sent as given. The client does not restrict the value to known platform names.
			request.AddString("os", value);
			return this;
		}
			
						/// <param name="eventAttribute">
		/// <para>signature</para>
		/// </param>							
		public LogEventRequest_eventPurchasePKG Set_signature( string value )
		{
			// The signature is passed through unchanged. Any check of it against signData happens
			// on the server, if at all.
			request.AddString("signature", value);
			return this;
		}
			
						/// <param name="eventAttribute">
		/// <para>signData</para>
		/// </param>							
		public LogEventRequest_eventPurchasePKG Set_signData( string value )
		{
			// The signed payload is sent unchanged, as a string, under "signData".
			request.AddString("signData", value);
			return this;
		}
			
						/// <param name="eventAttribute">
		/// <para>receipt</para>
		/// </param>							
		public LogEventRequest_eventPurchasePKG Set_receipt( string value )
		{
			// The receipt is sent unchanged, as a string, under "receipt".
			request.AddString("receipt", value);
			return this;
		}
			
	}
}
