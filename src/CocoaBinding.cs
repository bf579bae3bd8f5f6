/*
 * Wraps calls from Unity into Android Java code: the current activity, its files directory, an
 * image picker, a file writer and the purchase calls grouped in SKT. Every entry point checks for
 * Android first; elsewhere it returns early or a fallback value without touching Java. Each
 * activity call goes through the one cached activity object.
 */
using UnityEngine;

public class CocoaBinding
{
	protected static AndroidJavaObject _currentActivity = null;
	protected static AndroidJavaObject currentActivity
	{
		get
		{
			// Fetched lazily from UnityPlayer's static currentActivity field and kept for later
			// calls; off Android it stays null and is retried on each access.
			if (_currentActivity == null)
			{
				if(Application.platform == RuntimePlatform.Android)
				{
					AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					_currentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
				}
			}
			return _currentActivity;
		}
	}

	public static string filesDir
	{
		get {
			// getFilesDir gives the app's internal files directory; if the activity or that
			// directory is missing, persistentDataPath is used instead.
			if(Application.platform == RuntimePlatform.Android && currentActivity != null)
			{
				AndroidJavaObject fileDirObj = currentActivity.Call<AndroidJavaObject>("getFilesDir") ;
				if(fileDirObj != null) return fileDirObj.Call<string>("getAbsolutePath") ;
			}
			
			return Application.persistentDataPath ;
		}
	} 

	public static void SelectImage(string gameObjName, string methodName, int maxSize)
	{
		if(Application.platform != RuntimePlatform.Android)
			return ;

		AndroidJavaClass imagePicker = new AndroidJavaClass("com.bridedex.util.ImagePicker") ;
		imagePicker.CallStatic("Pick", new object[] {currentActivity, gameObjName, methodName, maxSize}) ;
	}
	
	public static bool SafeSave(string fileName, byte[] data)
	{
		if(Application.platform != RuntimePlatform.Android)
			return false ;

		AndroidJavaClass fileWriter = new AndroidJavaClass("com.bridedex.util.SafeFileWriter") ;
		
		// Reports success only when the int returned by Save equals data.Length; off Android it
		// returns false.
		return fileWriter.CallStatic<int>("Save", new object[] {currentActivity, fileName, data}) == data.Length ;
	}

	public class SKT
	{
		public enum ePurchaseResultCode
		{
			Invalid = -1,

			Success = 0
		}

		public static void SetPurchaseMessageHandlerName(string name)
		{
			if(Application.platform != RuntimePlatform.Android)
				return ;
			
			currentActivity.Call("setPurchaseMessageHandler", name) ;
		}
		
		public static void Purchase(string productID, string productName)
		{
			if(Application.platform != RuntimePlatform.Android)
				return ;

			currentActivity.Call("Purchase", new object[]{productID, productName}) ;
		}
		
		public static int GetPurchaseResultCode()
		{
			// Off Android this returns 0, the same value as ePurchaseResultCode.Success.
			if(Application.platform != RuntimePlatform.Android)
				return 0 ;
			
			return currentActivity.Call<int>("getResultCode") ;
		}

		public static int GetPurchaseResultSubCode()
		{
			if(Application.platform != RuntimePlatform.Android)
				return 0 ;
			
			return currentActivity.Call<int>("getSubResultCode") ;
		}
		
		public static string GetPurchaseResultString()
		{
			if(Application.platform != RuntimePlatform.Android)
				return string.Empty ;
			
			return currentActivity.Call<string>("getResultString") ;
		}
	}
}
