// Stand-in for UnityEngine.AndroidJavaObject / AndroidJavaClass: a Java class name reaches the C# class of the same full name (stubs' stand-ins of the Java side), by reflection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class AndroidJavaObject : IDisposable {
		internal readonly object target;

		internal AndroidJavaObject(object target) { this.target = target; }

		/// <summary>
		/// Empty here, where Unity's Dispose frees the Java reference it holds.
		/// </summary>
		public void Dispose() {
		}

		internal static object Unwrap(object arg) { AndroidJavaObject o = arg as AndroidJavaObject; return o != null ? o.target : arg; }

		internal static T Wrap<T>(object value) {
			if (typeof(T) == typeof(AndroidJavaObject) && value != null && !(value is AndroidJavaObject)) value = new AndroidJavaObject(value);
			return (T)value;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		static readonly Dictionary<string, Type> found = new Dictionary<string, Type>();
		readonly Type type;

		public AndroidJavaClass(string className) : base(null) {
			type = Find(className);
			// A plain Exception with Java's message, where Unity throws AndroidJavaException.
			if (type == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
		}

		public FieldType GetStatic<FieldType>(string fieldName) {
			FieldInfo field = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
			if (field == null) throw new Exception("java.lang.NoSuchFieldError: " + type.FullName + "." + fieldName);
			return Wrap<FieldType>(field.GetValue(null));
		}

		public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Wrap<ReturnType>(Invoke(methodName, args)); }

		object Invoke(string methodName, object[] args) {
			object[] values = args.Select(Unwrap).ToArray();
			// The first public static method whose name, argument count and parameter types fit is
			// called; null fits any reference parameter.
			foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Static)) {
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name != methodName || ps.Length != values.Length) continue;
				bool fits = true;
				for (int i = 0; i < ps.Length; i++) {
					fits &= values[i] == null ? !ps[i].ParameterType.IsValueType : ps[i].ParameterType.IsInstanceOfType(values[i]);
				}
				if (fits) return m.Invoke(null, values);
			}
			throw new Exception("java.lang.NoSuchMethodError: " + type.FullName + "." + methodName);
		}

		// Loaded assemblies first, then the .dll files beside the program.
		static Type Find(string name) {
			Type t;
			if (found.TryGetValue(name, out t)) return t;
			t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(x => x != null);
			if (t == null) {
				HashSet<string> loaded = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
				foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll")) {
					if (loaded.Contains(Path.GetFileNameWithoutExtension(file))) continue;
					try { t = Assembly.LoadFrom(file).GetType(name); } catch (Exception) { }
					if (t != null) break;
				}
			}
			if (t != null) found[name] = t;
			return t;
		}
	}
}
