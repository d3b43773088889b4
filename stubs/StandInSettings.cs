// Stand-in settings, read once from the environment: where this instance keeps its PlayerPrefs,
// the folder that the master-server and Steam stand-ins share between the instances on this
// machine, and the Steam persona name of this instance.
using System;
using System.IO;

namespace UnityEngine
{
	public static class StandInSettings
	{
		public static string PrefsFile = Setting("STANDIN_PREFS", Path.Combine(Path.GetTempPath(), "standin", "PlayerPrefs.txt"));
		public static string SharedFolder = Setting("STANDIN_SHARED", Path.Combine(Path.GetTempPath(), "standin", "shared"));
		public static string PersonaName = Setting("STANDIN_PERSONA", Environment.UserName);

		static string Setting(string name, string fallback)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? fallback : value;
		}
	}
}
