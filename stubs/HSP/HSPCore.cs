// Stand-in for the HSP SDK's HSPCore: login (one local member, always succeeds), the service properties,
// account mapping and the device/customer-service codes.
using System;

public class HSPCore
{
	public delegate void LoginCB(HSPResult result, bool isPlayable);
	public delegate void ResultCB(HSPResult result);
	public delegate void ServicePropertiesCB(HSPServiceProperties properties, HSPResult result);

	static HSPCore _instance;
	readonly HSPServiceProperties _properties = new HSPServiceProperties();

	public static HSPCore GetInstance()
	{
		if (null == _instance)
			_instance = new HSPCore();
		return _instance;
	}

	public void Login(LoginCB cb)
	{
		HSPCallbackQueue.Post(delegate
		{
			HSPStandIn.loggedIn = true;
			cb(new HSPResult(HSPResult.SUCCESS), true);
		});
	}

	public bool IsLoggedIn()
	{
		return HSPStandIn.loggedIn;
	}

	/// <summary>The logged-in member's number, 0 before login.</summary>
	public long GetMemberNo()
	{
		return HSPStandIn.loggedIn ? HSPStandIn.LocalMemberNo : 0;
	}

	/// <summary>The logged-in member's profile, null before login.</summary>
	public HSPProfile GetMyProfile()
	{
		return HSPStandIn.loggedIn ? HSPStandIn.FindProfile(HSPStandIn.LocalMemberNo) : null;
	}

	public HSPServiceProperties GetServiceProperties()
	{
		return _properties;
	}

	/// <summary>Asks the platform for the game's current service properties (launching state).</summary>
	public void QueryServiceProperties(ServicePropertiesCB cb)
	{
		HSPCallbackQueue.Post(delegate { cb(_properties, new HSPResult(HSPResult.SUCCESS)); });
	}

	/// <summary>Links the device's guest account to a platform account; the local member is that account.</summary>
	public void RequestMappingToAccount(ResultCB cb)
	{
		HSPCallbackQueue.Post(delegate { cb(new HSPResult(HSPResult.SUCCESS)); });
	}

	public string GetDeviceId()
	{
		return "desktop-" + Environment.MachineName;
	}

	/// <summary>The code a member gives customer service; empty before login.</summary>
	public string GetCSCode()
	{
		return HSPStandIn.loggedIn ? HSPStandIn.LocalMemberNo.ToString("D8") : "";
	}
}
