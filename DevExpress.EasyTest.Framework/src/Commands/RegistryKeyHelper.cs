/*
 * Opens a registry key from a full path whose first segment names a hive. For example,
 * "HKEY_CURRENT_USER\Software\X" opens "Software\X" under Registry.CurrentUser. Any other first
 * segment throws EasyTestException. OpenSubKey opens the key read-only and returns null when it
 * does not exist.
 */
using System;
using System.Text.RegularExpressions;

namespace DevExpress.EasyTest.Framework.Commands {
	public class RegistryKeyHelper {
		public static Microsoft.Win32.RegistryKey GetRegistryKey(string keyPath) {
			Microsoft.Win32.RegistryKey rootKey = null;
			Regex pattern = new Regex(@"(?<Root>[^\\]+)");
			Match m = pattern.Match(keyPath);
			string rootKeyName = "";
			if (m.Success) {
				rootKeyName = m.Groups["Root"].ToString();
				// Removing the hive name and its backslash leaves the path relative to that hive.
				keyPath = keyPath.Replace(rootKeyName + "\\", "");
				switch (rootKeyName) {
					case "HKEY_CLASSES_ROOT":
						rootKey = Microsoft.Win32.Registry.ClassesRoot;
						break;
					case "HKEY_CURRENT_USER":
						rootKey = Microsoft.Win32.Registry.CurrentUser;
						break;
					case "HKEY_LOCAL_MACHINE":
						rootKey = Microsoft.Win32.Registry.LocalMachine;
						break;
					case "HKEY_USERS":
						rootKey = Microsoft.Win32.Registry.Users;
						break;
					case "HKEY_CURRENT_CONFIG":
						rootKey = Microsoft.Win32.Registry.CurrentConfig;
						break;
					default:
						throw new EasyTestException(string.Format("The {0} folder is not found",rootKeyName));
				}
			}
			return rootKey.OpenSubKey(keyPath);
		}
	}
}
