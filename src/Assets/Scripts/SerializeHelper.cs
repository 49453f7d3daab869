/*
 * Saves objects to PlayerPrefs as JSON through Newtonsoft.Json. Its resolver reads and writes
 * every instance field, private and inherited ones included, in place of properties. Deserialize
 * gives default(T) when the key is absent, or when the stored text fails to parse, and in that
 * second case it also logs a warning.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

/// <summary>
/// セーブデータのシリアライズ. クラスの全フィールド(privateも)をJSONにしてPlayerPrefsに保存する.
/// </summary>
public static class SerializeHelper
{
	/// <summary>
	/// プロパティではなくフィールドを読み書きする.
	/// </summary>
	private class FieldContractResolver : DefaultContractResolver
	{
		protected override List<MemberInfo> GetSerializableMembers( Type objectType )
		{
			List<MemberInfo> members = new List<MemberInfo>();
			// Walks from the type up through its base types, so private fields of base classes are
			// included as well. DeclaredOnly lists each field once, and fields marked
			// [NonSerialized] are skipped.
			for( Type type = objectType; type != null && type != typeof(object); type = type.BaseType )
			{
				foreach( FieldInfo field in type.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					if( !field.IsDefined( typeof(NonSerializedAttribute), false ) )
					{
						members.Add( field );
					}
				}
			}
			return members;
		}

		protected override JsonProperty CreateProperty( MemberInfo member, MemberSerialization memberSerialization )
		{
			JsonProperty property = base.CreateProperty( member, memberSerialization );
			// Forced to true so that private fields can be both read and written.
			property.Readable = true;
			property.Writable = true;
			return property;
		}
	}

	/// <summary>
	/// Replace makes loaded collections and objects take the place of those built by field
	/// initializers, instead of being merged into them.
	/// </summary>
	private static readonly JsonSerializerSettings m_Settings = new JsonSerializerSettings
	{
		ContractResolver = new FieldContractResolver(),
		ObjectCreationHandling = ObjectCreationHandling.Replace,
		DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind,
	};

	/// <summary>
	/// objをkeyで保存する.
	/// </summary>
	public static void Serialize<T>( string key, T obj )
	{
		PlayerPrefs.SetString( key, JsonConvert.SerializeObject( obj, typeof(T), m_Settings ) );
	}

	/// <summary>
	/// keyで保存したデータを読む. 無い・読めない時はdefault(null).
	/// </summary>
	public static T Deserialize<T>( string key )
	{
		if( !PlayerPrefs.HasKey( key ) )
		{
			return default(T);
		}
		try
		{
			return JsonConvert.DeserializeObject<T>( PlayerPrefs.GetString( key ), m_Settings );
		}
		catch( Exception e )
		{
			Debug.LogWarning( "SerializeHelper: " + key + " " + e.Message );
			return default(T);
		}
	}
}
