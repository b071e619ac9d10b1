using JsonFx;
using UnityEngine;
using JsonFx.Json;
using TaldaTix;

namespace TaldaTix
{
	/// <summary>
	/// Each method serializes one event object to JSON, echoes it to the Unity log and forwards it
	/// to the Android layer under a fixed event name.
	/// </summary>
	public static class Log
	{
		public static void User_Info (  user_info info )
		{
			try
			{
				// JsonFx serializes the public fields, so renaming a field renames the JSON key
				// that the native side receives.
				string jsonWriterRes = JsonWriter.Serialize(info);
				Debug.Log ("[ELVOFENLog] : "+jsonWriterRes);
				// "user_info" is the event name passed alongside the JSON; it must stay in step
				// with what the native layer expects.
				AndroidMng.Instance().SendTaldaTixJsonLogEvent("user_info", jsonWriterRes);
			}
			catch (System.Exception ex)
			{
				// Failures are logged and swallowed, so a bad payload or a missing native bridge
				// never interrupts gameplay.
				Debug.LogException (ex);
			}
		}

		public static void Payment_Action ( payment_action info )
		{
			try
			{
				string jsonWriterRes = JsonWriter.Serialize(info);
				Debug.Log ("[ELVOFENLog] : "+jsonWriterRes);
				AndroidMng.Instance().SendTaldaTixJsonLogEvent("payment_action", jsonWriterRes);
			}
			catch (System.Exception ex)
			{
				Debug.LogException (ex);
			}
		}
		
		public static void In_App_Currency_Action ( in_app_currency_action info )
		{
			try
			{
				string jsonWriterRes = JsonWriter.Serialize(info);
				Debug.Log ("[ELVOFENLog] : "+jsonWriterRes);
				AndroidMng.Instance().SendTaldaTixJsonLogEvent("in_app_currency_action", jsonWriterRes);
			}
			catch (System.Exception ex)
			{
				Debug.LogException (ex);
			}
		}
		/// <summary>
		/// This sends under the same "in_app_currency_action" name as In_App_Currency_Action, so
		/// both payload shapes arrive as one event type.
		/// </summary>
		public static void In_App_Currency_Action_Balance_Context ( InAppCurrencyActionWithContextAndBalance info )
		{
			try
			{
				string jsonWriterRes = JsonWriter.Serialize(info);
				Debug.Log ("[ELVOFENLog] : "+jsonWriterRes);
				AndroidMng.Instance().SendTaldaTixJsonLogEvent("in_app_currency_action", jsonWriterRes);
			}
			catch (System.Exception ex)
			{
				Debug.LogException (ex);
			}
		}
		public static void Game_Action ( game_action info )
		{
			try
			{
				string jsonWriterRes = JsonWriter.Serialize(info);
				Debug.Log ("[ELVOFENLog] : "+jsonWriterRes);
				AndroidMng.Instance().SendTaldaTixJsonLogEvent("game_action", jsonWriterRes);
			}
			catch (System.Exception ex)
			{
				Debug.LogException (ex);
			}
		}
	}
	/// <summary>
	/// Every event payload derives from baseHeader, which has no fields, so only each subclass's
	/// public fields reach the JSON.
	/// </summary>
	public class user_info:baseHeader
	{
		public string user_id=string.Empty;
		public string user_id_domain=string.Empty;
	}
	public class payment_action :baseHeader
	{
		public string player_id;//                 The id for the player.
		public string currency;// 	                   The name of currency used in this action. This can only be used if the app is using the ADS system. 
		public string locale;// 	                   The locale for the player. 
		public float amount_paid;// 	               The real-life amount that is paid for purchasing the indicated item. This has to be in the indicated currency (above).
		public itemInfo item;//                      Information regarding what item is bought: id and amount.
		public string type;//                         Event specific category: For example: purchase event for offer, in game currency or direct cash exchange for items, energy, tokens, time or retry cost. 
		public string subtype;// 	               Event-specific subcategory, if any: for example currency purchase, item purchase or valuables purchase. 
	}
	
	public class in_app_currency_action :baseHeader
	{
		public string player_id;//                The id for the player.
		public string currency;// 	                  The name of currency used in this action. This can only be used if the app is using the ADS system. 
		public float amount; //                      The amount of the indicated item that is paid for. Note that this is typically a negative number if payment is made, or a positive number if resources are received. 
		public string type; //                       Event specific category: for example retry cost, time, energy, currency or Tokens.
		public itemInfo item;//                     Information regarding what item is bought: id and amount.
		public string subtype;// 	                  Event-specific subcategory if any: for example level up, main menu or search.
		public int level;                       // the players current level in the game. 
	}
	
	
	/// <summary>
	/// This repeats in_app_currency_action's fields and adds context and balance, so any change to
	/// the shared fields has to be made in both classes.
	/// </summary>
	public class InAppCurrencyActionWithContextAndBalance :baseHeader
	{
		public string player_id;//                The id for the player.
		public string currency;// 	                  The name of currency used in this action. This can only be used if the app is using the ADS system. 
		public float amount; //                      The amount of the indicated item that is paid for. Note that this is typically a negative number if payment is made, or a positive number if resources are received. 
		public string type; //                       Event specific category: for example retry cost, time, energy, currency or Tokens.
		public itemInfo item;//                     Information regarding what item is bought: id and amount.
		public string subtype;// 	                  Event-specific subcategory if any: for example level up, main menu or search.
		public int level;                       // the players current level in the game. 
		public string context; 	                // an identifier for the screen or module that the player is on.
		public float balance;                        // the players balance when this action was performed.
	}
	
	public class game_action :baseHeader
	{
		public string player_id;//               The id for the player.
		public string context;//                 One of the global enumerationsused generally across multiple games and the current version of the event.
		public string action;//                  Event-specific action
		public string type; //                     Event-specific category - currency or array of the network friends id.
		public string message;// 	                 Facebook Post Caption, not used now.
	}
	public class baseHeader
	{
		
	}
	public class itemInfo
	{
		public string item_id = 	string.Empty;// 		               the id or name of the item. 
		/// <summary>
		/// item_count is a string, not a number, so it is written to the JSON as a quoted value; it
		/// defaults to "0".
		/// </summary>
		public string item_count = "0";// 	                  how many of the item. 
		
		/// <summary>
		/// The only constructor takes both values, so the defaults above apply only when the
		/// arguments are null-free.
		/// </summary>
		public itemInfo( string item_id, string item_count)
		{
			this.item_id=item_id;
			this.item_count=item_count;
		}
	}
	
}
