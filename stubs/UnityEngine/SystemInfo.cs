// Stand-in for the Unity engine: SystemInfo, describing the machine the player runs on.
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class SystemInfo
	{
		static string s_device_id;

		public static string deviceModel
		{
			get { return "Unity stand-in (" + RuntimeInformation.OSArchitecture + ")"; }
		}

		public static string operatingSystem
		{
			get { return RuntimeInformation.OSDescription; }
		}

		// Memory of the machine in megabytes.
		public static int systemMemorySize
		{
			get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
		}

		// Stable for a machine: a hash of its name (32 hex digits, as on Android).
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (s_device_id == null)
				{
					byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
					s_device_id = Convert.ToHexString(hash).ToLowerInvariant();
				}
				return s_device_id;
			}
		}
	}
}
