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
	public class LogEventRequest_addGoods : GSTypedRequest<LogEventRequest_addGoods, LogEventResponse>{
		/// <summary>
		/// The server picks the handler from the "eventKey" set here. The key "addGoods" must match
		/// the event short code on the backend exactly.
		/// </summary>
		public LogEventRequest_addGoods() : base("LogEventRequest"){
			request.AddString("eventKey", "addGoods");
		}
		
		/// <summary>
		/// The response is cast to GSData with "as". A GSObject that is not GSData reaches
		/// LogEventResponse as null.
		/// </summary>
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}

		/// <summary>
		///No optional parameters to this request. See remarks for info on sending custom attributes
		///</summary>
		///		
		
						/// <param name="eventAttribute">
		/// <para>Name of good ex. gem</para>
		/// </param>							
		public LogEventRequest_addGoods Set_goodsName( string value )
		{
			// The value is sent as a string attribute. Calling this again overwrites or duplicates
			// the key according to how AddString handles an existing key.
			request.AddString("goodsName", value);
			return this;
		}
			
	}
}
