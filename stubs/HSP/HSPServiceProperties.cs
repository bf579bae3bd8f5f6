// Stand-in for the HSP SDK's HSPServiceProperties: the game's launching state and its server addresses.
// The stand-in's service runs (Available); the event service's address is HSPStandIn.eventServerAddress.
public class HSPServiceProperties
{
	public enum HSPLaunchingState
	{
		/// <summary>The service runs: the game may be played and buy.</summary>
		Available,
		/// <summary>The service is closed to this game: it must quit.</summary>
		HardBlock,
	}

	public enum HSPServerName
	{
		EventService,
	}

	public HSPLaunchingState GetLaunchingState()
	{
		return HSPLaunchingState.Available;
	}

	public string GetServerAddress(HSPServerName name)
	{
		switch (name)
		{
		case HSPServerName.EventService:
			return HSPStandIn.eventServerAddress;
		}
		return "";
	}
}
