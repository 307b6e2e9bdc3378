/*
 * Serializes the dictionary through IXmlSerializable. WriteXml writes each pair as an item element
 * holding a key and a value element, each filled by an XmlSerializer for that type. ReadXml walks
 * the same shape back into the dictionary. The caller's serializer writes the outer element, so
 * WriteXml writes none, but ReadXml must consume the outer element's start and end tags.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace UltraWave_Suite.Base_Classes
{
    /// <summary>
    /// A dictionary that XmlSerializer can write and read (as item elements holding a key and a
    /// value), so that settings holding one can be kept as XML.
    /// </summary>
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader Reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
            bool isEmpty = Reader.IsEmptyElement;
            Reader.ReadStartElement();
            // An empty wrapper such as <dictionary /> has no end tag, so after ReadStartElement
            // there is nothing left to read.
            if (isEmpty)
                return;

            while (Reader.MoveToContent() == XmlNodeType.Element)
            {
                Reader.ReadStartElement("item");
                Reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(Reader);
                Reader.ReadEndElement();
                Reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(Reader);
                Reader.ReadEndElement();
                Reader.ReadEndElement();
                // The indexer, unlike Add, lets a later item with a repeated key replace the
                // earlier one instead of throwing.
                this[key] = value;
            }
            // Consumes the wrapper's end tag, leaving the reader after this dictionary for the
            // enclosing serializer.
            Reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter Writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
            foreach (KeyValuePair<TKey, TValue> pair in this)
            {
                Writer.WriteStartElement("item");
                Writer.WriteStartElement("key");
                keySerializer.Serialize(Writer, pair.Key);
                Writer.WriteEndElement();
                Writer.WriteStartElement("value");
                valueSerializer.Serialize(Writer, pair.Value);
                Writer.WriteEndElement();
                Writer.WriteEndElement();
            }
        }
    }
}
