using System;
using System.Reflection;
using Newtonsoft.Json;

namespace Welnenix.DataAccessLayer
{
	public static class DynamicCall
	{
		/// <summary>
		/// A copy of obj as the type of the same full name in the given assembly.
		/// </summary>
		public static object Convert(Assembly assembly, object obj)
		{
			if (obj == null)
				return null;
			// Throws if the assembly lacks the type; the JSON round trip carries over only what
			// Json.NET serializes.
			Type type = assembly.GetType(obj.GetType().FullName, true);
			return JsonConvert.DeserializeObject(JsonConvert.SerializeObject(obj), type);
		}
	}
}
