// Stand-in for the Unity engine: Resources (missing art and sound: a blank placeholder named after the path).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<(Type, string), Object> s_Loaded = new Dictionary<(Type, string), Object>();

		public static T Load<T>(string path) where T : Object
		{
			if (!s_Loaded.TryGetValue((typeof(T), path), out Object o))
			{
				o = (Object)Activator.CreateInstance(typeof(T), true);
				o.name = path;
				s_Loaded[(typeof(T), path)] = o;
			}
			return (T)o;
		}

		public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }

		public static ResourceRequest LoadAsync(string path)
		{
			var r = new ResourceRequest();
			r.m_Done = true;
			return r;
		}

		internal static void Forget() { s_Loaded.Clear(); }
	}

	public class ResourceRequest : AsyncOperation
	{
	}
}
