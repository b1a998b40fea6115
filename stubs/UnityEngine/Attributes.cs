// Stand-in for the Unity engine: the inspector attributes the code carries (SerializeField, Header, Multiline).
using System;

namespace UnityEngine
{
	// Marks a private field as saved with the object (Instantiate copies it).
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class MultilineAttribute : Attribute
	{
	}
}
