// Stand-in for UnityEngine.JsonUtility: fills public and [SerializeField] fields from JSON (System.Text.Json parses).
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
	public partial class JsonUtility
	{
		private static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true };

		/// <summary>
		/// As Unity: only fields whose names match keys are set; properties and other keys are ignored.
		/// </summary>
		public static T FromJson<T>(string inJson)
		{
			Type type = typeof(T);
			object result;
			try
			{
				result = Activator.CreateInstance(type, true);
			}
			catch (MissingMethodException)
			{
				result = RuntimeHelpers.GetUninitializedObject(type);
			}
			using (JsonDocument document = JsonDocument.Parse(inJson))
			{
				foreach (JsonProperty property in document.RootElement.EnumerateObject())
				{
					FieldInfo field = FindField(type, property.Name);
					if (field != null)
					{
						field.SetValue(result, property.Value.Deserialize(field.FieldType, _options));
					}
				}
			}
			return (T)result;
		}

		private static FieldInfo FindField(Type inType, string inName)
		{
			for (Type type = inType; type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(inName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (field != null && !field.IsDefined(typeof(NonSerializedAttribute), false) && (field.IsPublic || field.IsDefined(typeof(SerializeField), true)))
				{
					return field;
				}
			}
			return null;
		}
	}
}
