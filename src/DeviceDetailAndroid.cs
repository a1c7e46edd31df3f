/*
 * Fetches one native Android plugin object in the static constructor, from the Java class's static
 * instance method. Each getter forwards to a Java method on it and returns that method's string.
 */
using UnityEngine;

public class DeviceDetailAndroid
{
	static AndroidJavaObject _plugin;
	static DeviceDetailAndroid()
	{
		// On other platforms _plugin stays null. Every getter tests the platform first and returns
		// string.Empty, so _plugin is never called there.
		if (Application.platform != RuntimePlatform.Android)
			return;
		
		// find the plugin instance
		using( var pluginClass = new AndroidJavaClass( "com.ixlavel.nativeproject.AndroidNativePlugin" ) )
			_plugin = pluginClass.CallStatic<AndroidJavaObject>( "instance" );
	}

	public static string getMacAddress()
	{
		if( Application.platform != RuntimePlatform.Android )
			return string.Empty;
		
		return _plugin.Call<string>( "getMacAddress" );
	}

	public static string getIPAdress()
	{
		if( Application.platform != RuntimePlatform.Android )
			return string.Empty;
		
		// The Java method name is getIpAddress, which is spelled differently from this wrapper's
		// name.
		return _plugin.Call<string>( "getIpAddress" );
	}

	public static string getLanguageCode()
	{
		if( Application.platform != RuntimePlatform.Android )
			return string.Empty;
		
		return _plugin.Call<string>( "getLanguageCode" );
	}

	public static string getCountryCodeByTelephone()
	{
		if( Application.platform != RuntimePlatform.Android )
			return string.Empty;
		
		return _plugin.Call<string>( "getCountryCodeByTelephone" );
	}

}
