// Stand-in for UnityEngine.iOS.NotificationServices: once registered, the device's token is there, random
// bytes made once for this device.
using System;
using System.Security.Cryptography;

namespace UnityEngine.iOS
{
	[Flags]
	public enum NotificationType { None = 0, Badge = 1, Sound = 2, Alert = 4 }

	public static class NotificationServices
	{
		static bool registered;
		static byte[] token;

		public static void RegisterForNotifications(NotificationType notificationTypes) { registered = true; }

		public static byte[] deviceToken
		{
			get
			{
				if (registered && token == null)
					token = RandomNumberGenerator.GetBytes(32);
				return registered ? token : null;
			}
		}

		internal static void Reset() { registered = false; }
	}
}
