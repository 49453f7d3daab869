/*
 * Holds build-wide settings in static fields. Field initializers run before the static
 * constructor, so ApiUrl starts at the development value. With release true, init then replaces
 * the save version, turns debug logging off and switches ApiUrl to the production value.
 */
using UnityEngine;

/*------------------------------------*/
//
// リリースビルドまたはパブリッシャー用メールでProperty.cs取り込み⇒ビルド⇒Property.cs削除すること
//
/*------------------------------------*/
public static class Property
{
	public static string BundleIdentifier = "com.example.chroma";
		
	public static string DEVELOPMENT_API_URL = "https://stg.game-api.example/";
	public static string PRODUCTION_API_URL = "https://game-api.example/";
		 
	public static string SAVE_VERSION = "10011";
		
	public static bool release = true; //メールでは必ずtrueのままリリースすること
	public static bool debugLog = true; //メールではfalseに上書きすること
	
	public static Vector3 screen = new Vector3( 480 , 800 , 0 );

	public static string ApiUrl = DEVELOPMENT_API_URL;
	public static bool WebviewDisable = false;

	static Property()
	{
		init();	
	}
	
	public static string SaveVersion()
	{
		// The save version is always returned with a trailing underscore.
		return SAVE_VERSION + "_";
	}
	
	public static void init()
	{
		if( release )
		{
			SAVE_VERSION = "9999";
			
			debugLog = false;
			
			ApiUrl = PRODUCTION_API_URL;
			WebviewDisable = false;				
		}
	}
}
