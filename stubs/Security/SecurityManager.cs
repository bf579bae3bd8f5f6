// Stand-in for the Maldives.Security anti-tamper SDK: SecurityManager and SecurityMessage.
// Nothing here watches the process, so it never reports anything.
using System.Collections.Generic;

namespace Maldives.Security
{
	/// <summary>One finding of the anti-tamper check.</summary>
	public class SecurityMessage
	{
	}

	public class SecurityManager
	{
		public delegate void NotifySecurity(List<SecurityMessage> messages);

		static SecurityManager _instance;

		public static SecurityManager Instance
		{
			get
			{
				if (null == _instance)
					_instance = new SecurityManager();
				return _instance;
			}
		}

		/// <summary>Called with the findings when the check finds tampering (the stand-in finds none).</summary>
		public NotifySecurity NotifySecurityDelegate;

		/// <summary>Starts the check; the stand-in watches nothing, so NotifySecurityDelegate is never called.</summary>
		public void Start()
		{
		}
	}
}
