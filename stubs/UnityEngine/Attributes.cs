// Stand-in for Unity's script attributes and SendMessageOptions.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type m_Type0;
		/// <summary>
		/// One type only; Unity's takes up to three.
		/// </summary>
		public RequireComponent(Type t) { m_Type0 = t; }
	}
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
