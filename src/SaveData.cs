using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// オブジェクトをXMLにしてPlayerPrefsに保存する。キーはセーブバージョン＋型名
/// </summary>
public static class SaveData {

	public static void Save( object data ) {
		StringWriter writer = new StringWriter();
		new XmlSerializer( data.GetType() ).Serialize( writer, data );
		// Data is stored under its runtime type. Loading through a base type reads a different
		// key.
		PlayerPrefs.SetString( Key( data.GetType() ), writer.ToString() );
		PlayerPrefs.Save();
	}

	// 保存されていなければnull
	public static T Load<T>() where T : class {
		string key = Key( typeof(T) );
		if( !PlayerPrefs.HasKey( key ) ) {
			return null;
		}
		return (T)new XmlSerializer( typeof(T) ).Deserialize( new StringReader( PlayerPrefs.GetString( key ) ) );
	}

	private static string Key( System.Type type ) {
		// Only the type's name is used, with no namespace, so two types with the same name share a
		// key. A different save version finds nothing, and Load gives null.
		return Property.SaveVersion() + type.Name;
	}
}
