/*
 * Schedules, cancels and reads back Android local notifications from Unity by calling Android's
 * AlarmManager, NotificationManager and PendingIntent through JNI. LocalNotification carries the
 * data to schedule. LocalNotificationAgent's static constructor resolves the Java classes and the
 * extra keys once. Schedule gives each alarm a broadcast intent aimed at the Receiver class, with
 * the id taken from a shared counter. CancelAll walks every possible id to cancel those alarms and
 * then resets the counter, so ids are reused only after it runs. Payload data from a triggered
 * notification is read back through a static field on the launcher activity.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace ElneRex {

	public class LocalNotification {
	
		public string alertAction;
		
		public string alertBody;
		
		public string alertLaunchImage;

		public int applicationIconBadgeNumber;

		public DateTime fireDate;
		
		public string soundName;
		
		public IDictionary userInfo;

		/// <summary>
		/// The default fire date is already in the past, so convertFireDate turns it into a time
		/// earlier than the current clock.
		/// </summary>
		public LocalNotification() {
			
			fireDate = new DateTime ( 2001, 1, 1, 0, 0, 0, DateTimeKind.Utc );
			userInfo = new Hashtable ();
			
		}
	
	}

	/// <summary>
	/// Keeps all of its state in static fields, so every caller shares one id counter.
	/// </summary>
	public sealed class LocalNotificationAgent {
		
		private static readonly int FLAG_CANCEL_CURRENT;
		private static readonly int FLAG_NO_CREATE;
		private static readonly int FLAG_ONE_SHOT;
		
		private static readonly int maxNotifications;

		/// <summary>
		/// Next free id, from 0 up to maxNotifications; Schedule increments it and CancelAll resets
		/// it to 0.
		/// </summary>
		private static int nextNotificationId;
		
		private static readonly AndroidJavaClass systemClass;
		private static readonly AndroidJavaClass pendingIntentClass;
		private static readonly AndroidJavaClass uriClass;
		private static readonly AndroidJavaClass receiverClass;
		private static readonly AndroidJavaClass launcherClass;

		private static string ID_EXTRA;
		private static string TITLE_EXTRA;
		private static string TEXT_EXTRA;
		private static string USERINFO_EXTRA;

		static LocalNotificationAgent ( ) {

			FLAG_CANCEL_CURRENT = 268435456; // PendingIntent.FLAG_CANCEL_CURRENT
			FLAG_NO_CREATE = 536870912; // PendingIntent.FLAG_NO_CREATE
			FLAG_ONE_SHOT = 1073741824; // PendingIntent.FLAG_ONE_SHOT
			
			// Bounds both the id range used by Schedule and the number of ids CancelAll probes.
			maxNotifications = 256;

			systemClass = new AndroidJavaClass ( "java.lang.System" );
			pendingIntentClass = new AndroidJavaClass ( "android.app.PendingIntent" );
			uriClass = new AndroidJavaClass ( "android.net.Uri" );
			// The extra keys below are read from this class, so they must match what the Receiver
			// reads.
			receiverClass = FatApp_AndroidJava.NewAndroidJavaClass ( "com.elnerex.notifications.Receiver" );
			// try to get the launcher class
			AndroidJavaObject context = FatApp_AndroidJava.GetCurrentActivity();
			string packageName = context.Call<string> ( "getPackageName" );
			// If the launcher class can't be found, launcherClass stays null and the intentExtras
			// reads and clears do nothing.
			try {
				launcherClass = FatApp_AndroidJava.NewAndroidJavaClass ( packageName + ".LauncherActivity" );
			} catch ( AndroidJavaException e ) {
				Debug.LogException ( e );
			}

			ID_EXTRA = receiverClass.GetStatic<string> ( "ID_EXTRA" );
			TITLE_EXTRA = receiverClass.GetStatic<string> ( "TITLE_EXTRA" );
			TEXT_EXTRA = receiverClass.GetStatic<string> ( "TEXT_EXTRA" );
			USERINFO_EXTRA = receiverClass.GetStatic<string> ( "USERINFO_EXTRA" );

		}

		public static void CancelAll ( ) {
			
			AndroidJavaObject context = FatApp_AndroidJava.GetCurrentActivity();

			AndroidJavaObject alarmManager , notificationManager;
			getServices ( context, out alarmManager, out notificationManager );
			
			if ( alarmManager != null ) {
				
				AndroidJavaObject intent = makeModelIntent ( context );
				// Each id has its own data URI, so its PendingIntent can only be found by
				// rebuilding that URI; all 256 slots are probed.
				for ( int i = 0 ; i < maxNotifications ; i++ ) {
					
					setIntentUri ( intent, i );
					
					// With the cancelling flag, getBroadcast returns null for ids that have no
					// pending alarm, and those are skipped.
					AndroidJavaObject broadcast = getBroadcast ( context, intent, true );
					if ( broadcast != null ) {
						alarmManager.Call ( "cancel", broadcast );
					}
					
				}
				
			}
			
			if ( notificationManager != null ) {
				
				notificationManager.Call ( "cancelAll" );
				
			}
			
			nextNotificationId = 0;
			
		}

		public static void Schedule ( LocalNotification notification ) {
			
			AndroidJavaObject context = FatApp_AndroidJava.GetCurrentActivity();

			AndroidJavaObject alarmManager , notificationManager;
			getServices ( context, out alarmManager, out notificationManager );
			
			// Ids are not reclaimed as alarms fire: after 256 calls, Schedule throws until
			// CancelAll resets the counter.
			if ( nextNotificationId == maxNotifications ) {
				
				throw new Exception ( "More local notifications set up than anticipated" );
				
			}
			
			// If either system service is missing, nothing is scheduled and the counter is left
			// unchanged.
			if ( alarmManager != null && notificationManager != null ) {
				
				AndroidJavaObject intent = makeModelIntent ( context );
				
				setIntentUri ( intent, nextNotificationId );

				intent.Call<AndroidJavaObject> ( "putExtra", ID_EXTRA, nextNotificationId );
				// The notification title is always the app's product name.
				intent.Call<AndroidJavaObject> ( "putExtra", TITLE_EXTRA, Application.productName );
				intent.Call<AndroidJavaObject> ( "putExtra", TEXT_EXTRA, notification.alertBody );
				intent.Call<AndroidJavaObject> ( "putExtra", USERINFO_EXTRA, convertUserInfo ( notification.userInfo ) );
				
				long fireDate = convertFireDate ( notification.fireDate );
				long now = systemClass.CallStatic<long> ( "currentTimeMillis" );
				
				AndroidJavaObject broadcast = getBroadcast ( context, intent, false );

				// fireDate is an absolute time in milliseconds on the Java clock, produced by
				// convertFireDate.
				alarmManager.Call ( "set", 1, fireDate, broadcast );
				
				nextNotificationId++;
				
			}
			
		}

		public static Dictionary<string,string> GetTriggeredNotificationUserInfo ( ) {

			AndroidJavaObject intentReference = getIntentExtrasReference ( );

			AndroidJavaObject intent = null;
			if ( intentReference != null ) {
				intent = FatApp_AndroidJava.CallNullableMethod ( intentReference, "get" );
			}

			AndroidJavaObject bundle = null;
			if ( intent != null ) {
				bundle = FatApp_AndroidJava.CallNullableMethod ( intent, "getBundle", USERINFO_EXTRA );
			}

			if ( bundle != null ) {

				List<string> keys = new List<string> ( );
				AndroidJavaObject keySet = bundle.Call<AndroidJavaObject> ( "keySet" );
				AndroidJavaObject[] keyArray = keySet.Call<AndroidJavaObject[]> ( "toArray" );
				foreach ( AndroidJavaObject key in keyArray ) {
					keys.Add ( key.Call<string> ( "toString" ) );
				}

				// A payload is returned only when its bundle contains a "deepLink" key; otherwise
				// the method returns null.
				if ( keys.Contains ( "deepLink" ) ) {

					Dictionary<string,string> userInfo = new Dictionary<string, string> ( );
					foreach ( string key in keys ) {
						AndroidJavaObject valueRef = bundle.Call<AndroidJavaObject> ( "get", key );
						// Every value is flattened to its Java toString form, whatever its bundle
						// type was.
						userInfo.Add ( key, valueRef.Call<string> ( "toString" ) );
					}
					return userInfo;

				}

			}

			return null;

		}

		public static void ClearAllNotifications ( ) {

			AndroidJavaObject intentReference = getIntentExtrasReference ( );
			if ( intentReference != null ) {
				// Clearing the reference makes later GetTriggeredNotificationUserInfo calls return
				// null until Java code sets it again.
				intentReference.Call ( "set", null );
			}

		}
		
		private static AndroidJavaObject getIntentExtrasReference ( ) {

			if ( launcherClass != null ) {
				return launcherClass.GetStatic<AndroidJavaObject> ( "intentExtras" );
			}

			return null;

		}

		private static void getServices ( AndroidJavaObject context, out AndroidJavaObject alarmManager, out AndroidJavaObject notificationManager ) {
			
			alarmManager  = context.Call<AndroidJavaObject> ( "getSystemService", "alarm" );
			notificationManager = context.Call<AndroidJavaObject> ( "getSystemService", "notification" );
			
		}
		
		private static AndroidJavaObject makeModelIntent ( AndroidJavaObject context ) {
			
			return new AndroidJavaObject ( "android.content.Intent", context, receiverClass );
			
		}
		
		private static void setIntentUri ( AndroidJavaObject intent, int notificationId ) {
			
			// A URI such as "notify:7" makes each id's intent distinct, because PendingIntent
			// matching compares intent data even though the request code is always 0.
			AndroidJavaObject uri = uriClass.CallStatic<AndroidJavaObject> ( "fromParts", "notify" , notificationId.ToString ( ), null );

			intent.Call<AndroidJavaObject> ( "setData", uri );
			
		}
		
		private static AndroidJavaObject getBroadcast ( AndroidJavaObject context, AndroidJavaObject intent, bool cancelling ) {
			
			// Cancelling adds NO_CREATE so a lookup never creates a new PendingIntent; scheduling
			// adds CANCEL_CURRENT to replace any intent already held for the same id.
			int flags = FLAG_ONE_SHOT | ( cancelling ? FLAG_NO_CREATE : FLAG_CANCEL_CURRENT );
			
			AndroidJavaObject broadcast = null;
			
			try {
				
				broadcast = pendingIntentClass.CallStatic<AndroidJavaObject> ( "getBroadcast", context, 0, intent, flags );
				
			} catch(Exception e){
				
				// Java exceptions propagate; any other exception is swallowed and the method
				// returns null.
				if ( e is AndroidJavaException ) {

					throw;

				}
				
			}
			
			return broadcast;
			
		}
		
		private static AndroidJavaObject convertUserInfo ( IDictionary userInfo ) {
			
			AndroidJavaObject bundle = new AndroidJavaObject ( "android.os.Bundle" );
			
			foreach ( DictionaryEntry entry in userInfo ) {
				
				object key = entry.Key;
				object value = entry.Value;
				// A null value throws here, because GetType is called on it.
				Type valueType = value.GetType ( );

				string putMethod;
				if ( valueType.IsArray ) {
					// An array takes its element's method plus "Array", for example int[] becomes
					// putIntArray.
					putMethod = putMethodForType ( valueType.GetElementType ( ) ) + "Array";
				} else {
					putMethod = putMethodForType ( valueType );
				}
				bundle.Call( putMethod, key, value );

			}
			
			return bundle;
			
		}
		
		private static string putMethodForType ( Type type ) {
			
			// Only these eight type codes are mapped; others, such as byte or decimal, throw.
			switch(Type.GetTypeCode(type)){
			case TypeCode.Boolean:
				return "putBoolean";
			case TypeCode.Char:
				return "putChar";
			case TypeCode.Double:
				return "putDouble";
			case TypeCode.Int32:
				return "putInt";
			case TypeCode.Int64:
				return "putLong";
			case TypeCode.SByte:
				return "putByte";
			case TypeCode.Single:
				return "putFloat";
			case TypeCode.String:
				return "putString";
			default:
				throw new NotSupportedException ( "No conversion provided for userInfo of type " + type );
				
			}
			
		}
		
		private static long convertFireDate ( DateTime fireDate ) {
			
			// The delay is measured on the .NET clock and added to the Java clock. For example, a
			// date 90 s ahead with currentTimeMillis at 1,000,000 gives 1,090,000; a past date
			// gives a value below now.
			TimeSpan fireDelay = fireDate.ToUniversalTime ( ) - DateTime.UtcNow;
			
			long now = systemClass.CallStatic<long> ( "currentTimeMillis" );
			long fireDelayMillis = (long)fireDelay.TotalMilliseconds;
			
			return now + fireDelayMillis;
			
		}
		
	}

}
