using UnityEngine;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Saves and loads objects as XML files under Application.persistentDataPath.
/// </summary>
public class XMLSerializer {
	
	public static ES2Settings ES2Config = new ES2Settings();
	
	public static void Serialize<T>(string path, T obj){
		using(StreamWriter writer = new StreamWriter(Path.Combine(Application.persistentDataPath, path))){
			new XmlSerializer(typeof(T)).Serialize(writer, obj);
		}
	}
	
	public static T Deserialize<T>(string path){
		using(StreamReader reader = new StreamReader(Path.Combine(Application.persistentDataPath, path))){
			return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
		}
	}
	
	public static T Deserialize2<T>(string xml){
		using(StringReader reader = new StringReader(xml)){
			return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
		}
	}
}
