// Stand-in for Unity's script attributes (Unity engine): SerializeField marks a private field as one a scene or prefab fills in.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
