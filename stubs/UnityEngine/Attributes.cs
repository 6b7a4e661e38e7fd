// Stands in for the UnityEngine attributes HideInInspector and ExecuteInEditMode (markers only).
using System;

namespace UnityEngine
{
	public sealed class HideInInspector : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }
}
