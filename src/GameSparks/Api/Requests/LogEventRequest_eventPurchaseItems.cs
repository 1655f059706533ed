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
	public class LogEventRequest_eventPurchaseItems : GSTypedRequest<LogEventRequest_eventPurchaseItems, LogEventResponse>{
		/// <summary>
		/// The event key "eventPurchaseItems" must match the backend short code, and it carries one
		/// packed string attribute.
		/// </summary>
		public LogEventRequest_eventPurchaseItems() : base("LogEventRequest"){
			request.AddString("eventKey", "eventPurchaseItems");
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
		/// <para>item name use &quot;,&quot; for set number of item and if you want use many item use &quot;|&quot; delimeter</para>
		/// </param>							
		public LogEventRequest_eventPurchaseItems Set_itemName( string value )
		{
			// Format per the doc: "," joins an item name to its count, and "|" separates items,
			// for example "a,2|b,1". The client does no validation.
			request.AddString("itemName", value);
			return this;
		}
			
	}
}
