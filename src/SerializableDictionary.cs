/*
 * Dictionary that IXmlSerializable lets XmlSerializer handle. Each entry is written as item, key
 * and value elements, and each key and value is serialised by its own XmlSerializer for TKey and
 * TValue.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

[XmlRoot("dictionary")]
public class SerializableDictionary<TKey, TValue>
:Dictionary<TKey, TValue>, IXmlSerializable
{
	
	#region IXmlSerializable Members
	
	public System.Xml.Schema.XmlSchema GetSchema()
	{
		return null;
	}
	
	/// <summary>
	/// An empty &lt;dictionary/&gt; is consumed and adds nothing. Otherwise the loop reads items
	/// until the parent end element. Add throws ArgumentException on a duplicate key, leaving
	/// earlier items already added.
	/// </summary>
	public void ReadXml(System.Xml.XmlReader reader)
	{
		XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
		XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
		
		bool wasEmpty = reader.IsEmptyElement;
		reader.Read();
		
		if (wasEmpty)
			return;
		
		while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
		{
			reader.ReadStartElement("item");
			
			reader.ReadStartElement("key");
			TKey key = (TKey)keySerializer.Deserialize(reader);
			reader.ReadEndElement();
			
			reader.ReadStartElement("value");
			TValue value = (TValue)valueSerializer.Deserialize(reader);
			reader.ReadEndElement();
			
			this.Add(key, value);
			
			reader.ReadEndElement();
			reader.MoveToContent();
		}
		reader.ReadEndElement();
	}
	
	/// <summary>
	/// The empty namespace mapping keeps xmlns attributes off each key and value. For example, a
	/// string key "a" with int value 1 is written as
	/// &lt;item&gt;&lt;key&gt;&lt;string&gt;a&lt;/string&gt;&lt;/key&gt;&lt;value&gt;&lt;int&gt;1&lt;/int&gt;&lt;/value&gt;&lt;/item&gt;.
	/// </summary>
	public void WriteXml(System.Xml.XmlWriter writer)
	{
		XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
		ns.Add("", "");
		XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
		XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
		
		foreach (TKey key in this.Keys)
		{
			writer.WriteStartElement("item");
			
			writer.WriteStartElement("key");
			keySerializer.Serialize(writer, key, ns);
			writer.WriteEndElement();
			
			writer.WriteStartElement("value");
			TValue value = this[key];
			valueSerializer.Serialize(writer, value, ns);
			writer.WriteEndElement();
			
			writer.WriteEndElement();
		}
	}
	
	#endregion
}
