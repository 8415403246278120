using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using UnityEngine;

/// <summary>
/// Keeps a [Serializable] object as JSON text in PlayerPrefs under a key: every field, private ones included.
/// </summary>
public static class SerializeHelper
{
	private static readonly JsonSerializerOptions m_Options = new JsonSerializerOptions {
		TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } }
	};

	//! A serialized object is its fields, as the binary formatter kept them.
	private static void FieldsOnly( JsonTypeInfo info )
	{
		if( info.Kind != JsonTypeInfoKind.Object ) return;
		info.Properties.Clear();
		foreach( FieldInfo f in info.Type.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic ) )
		{
			JsonPropertyInfo p = info.CreateJsonPropertyInfo( f.FieldType, f.Name );
			p.Get = f.GetValue;
			p.Set = f.SetValue;
			info.Properties.Add( p );
		}
	}

	public static void Serialize<T>( string key, T obj )
	{
		PlayerPrefs.SetString( key, JsonSerializer.Serialize<T>( obj, m_Options ) );
	}

	//! default (null) when nothing is saved under the key.
	public static T Deserialize<T>( string key )
	{
		if( !PlayerPrefs.HasKey( key ) ) return default(T);
		return JsonSerializer.Deserialize<T>( PlayerPrefs.GetString( key ), m_Options );
	}
}
