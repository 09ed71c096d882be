// Part of the stand-in of Mono.Android: Java.Interop.TypeManager, the table that maps Java
// package names to managed types for the bindings' __TypeRegistrations.
using System;
using System.Collections.Generic;

namespace Java.Interop
{
	public static class TypeManager
	{
		static readonly Dictionary<string, Converter<string, Type>> packages = new Dictionary<string, Converter<string, Type>> ();

		/// <summary>
		/// Registers, for each Java package name, the lookup that turns a Java type of the package
		/// into a managed type.
		/// </summary>
		public static void RegisterPackages (string[] packages, Converter<string, Type>[] lookups)
		{
			if (packages == null || lookups == null)
				return;
			lock (TypeManager.packages) {
				for (int i = 0; i < packages.Length && i < lookups.Length; i++)
					TypeManager.packages [packages [i]] = lookups [i];
			}
		}

		/// <summary>
		/// Finds "javaType:ManagedType" among mappings and returns the managed name, or null.
		/// </summary>
		public static string LookupTypeMapping (string[] mappings, string javaType)
		{
			if (mappings == null || javaType == null)
				return null;
			string prefix = javaType + ":";
			foreach (string mapping in mappings) {
				if (mapping != null && mapping.StartsWith (prefix, StringComparison.Ordinal))
					return mapping.Substring (prefix.Length);
			}
			return null;
		}
	}
}
