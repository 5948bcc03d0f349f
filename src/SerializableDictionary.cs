/*
 * Adds XML reading and writing to a Dictionary. WriteXml writes one KeyValuePair element for each
 * entry, holding a Key and a Value child. Each child contains the key or value serialized by an
 * XmlSerializer for its type. ReadXml reads the same layout back and adds each pair.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

//----------------------------------------------------------
// XMLセーブ可能なDictionary(XML版は独自仕様のもの)
//	※外から叩くAPIはDictionaryと同じ
//----------------------------------------------------------
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
{
	private const string PairName	= "KeyValuePair";
	private const string KeyName	= "Key";
	private const string ValueName	= "Value";

	//----------------------------------------
	// コンストラクタ
	//----------------------------------------
	public SerializableDictionary()
		: base()
    {}

	//----------------------------------------
	// スキーマ取得
	//----------------------------------------
	public XmlSchema GetSchema()
	{
		// No schema is given for this custom layout.
		return null;
	}

	//----------------------------------------
	// XML読み込み
	//----------------------------------------
	public void ReadXml( XmlReader reader )
	{
		// This has to be read before Read() moves past the element. An empty wrapper such as
		// <Dict/> leaves the dictionary unchanged.
		bool wasEmpty = reader.IsEmptyElement;
		reader.Read();
		
		if ( wasEmpty )
			return;

		XmlSerializer keySeralizer	= new XmlSerializer( typeof( TKey ) );
		XmlSerializer valueSeralizer = new XmlSerializer( typeof( TValue ) );
		
		// The loop continues until the wrapper element's end tag is reached.
		while ( reader.NodeType != XmlNodeType.EndElement )
		{
			reader.ReadStartElement( PairName );
			reader.ReadStartElement( KeyName );
			TKey tKeyInstance = (TKey)keySeralizer.Deserialize( reader );
			reader.ReadEndElement();
			reader.ReadStartElement( ValueName );
			TValue tValueIntance = (TValue)valueSeralizer.Deserialize( reader );
			reader.ReadEndElement();
			reader.ReadEndElement();

			// Add is used, so a duplicate key, or a key already present before reading, throws
			// ArgumentException.
			this.Add( tKeyInstance, tValueIntance );

			// Skips whitespace so that the loop test sees either the next pair or the end tag.
			reader.MoveToContent();
		}
		// Consumes the wrapper's end tag, so the caller's reader carries on after this element.
		reader.ReadEndElement();

		keySeralizer = null;
		valueSeralizer = null;
	}

	//----------------------------------------
	// XML書き込み
	//----------------------------------------
	public void WriteXml( XmlWriter writer )
	{
		// No wrapper element is written here. The calling serializer writes it around these pairs.
		XmlSerializer keySeralizer	= new XmlSerializer(typeof(TKey));
		XmlSerializer valueSeralizer = new XmlSerializer(typeof(TValue));

		foreach (TKey key in this.Keys)
		{
			writer.WriteStartElement( PairName );
			writer.WriteStartElement( KeyName );
			keySeralizer.Serialize( writer, key );
			writer.WriteEndElement();
			writer.WriteStartElement( ValueName );
			valueSeralizer.Serialize( writer, this[ key ] );
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
	}

} // class SerializableDictionary
