/*
 * Keeps crop filters in a dictionary keyed by integer id and exposes it through IDictionary, with
 * lookups that return null for absent keys. Serialize writes a CropFilterCollection element
 * holding each filter's own XML, and DeSerialize replaces the contents by reading the child
 * elements back, keying each filter by its Id. ToParameter and FromParameter wrap those two around
 * a string, so a collection can round-trip through a text parameter given the same Version.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using RallaRia.EquipmentInterface;
using System.Collections.Generic;
using RallaRia.Utilities;
using Version = RallaRia.Utilities.Version;

namespace RallaRia.EquipmentInterface
{
	/// <summary>
	/// Represents a library of crop filters
	/// </summary>
	public class CropFilterCollection: IDictionary<int, CropFilter>
	{
		public bool ContainsKey(int key)
		{
			return _cropFilterCollection.ContainsKey(key);
		}

		public void Add(int key, CropFilter value)
		{
			_cropFilterCollection.Add(key, value);
		}

		public bool Remove(int key)
		{
			return _cropFilterCollection.Remove(key);
		}

		public bool TryGetValue(int key, out CropFilter value)
		{
			return _cropFilterCollection.TryGetValue(key, out value);
		}
		
		public CropFilter this[int key]
		{
			get
			{
				CropFilter cropFilter = null;
				// A missing key yields null instead of the KeyNotFoundException a Dictionary
				// indexer throws, because TryGetValue leaves cropFilter null on a miss.
				_cropFilterCollection.TryGetValue(key, out cropFilter);
				return cropFilter;
			}		
			set
			{
				// Adds a new key or replaces the filter already stored under it.
				_cropFilterCollection[key] = value;
			}
		}

		public ICollection<int> Keys
		{
			get
			{
				return _cropFilterCollection.Keys;
			}
		}

		public ICollection<CropFilter> Values
		{
			get
			{
				return _cropFilterCollection.Values;
			}
		}

		public void Add(KeyValuePair<int, CropFilter> item)
		{
			_cropFilterCollection.Add(item.Key, item.Value);
		}

		public void Clear()
		{
			_cropFilterCollection.Clear();
		}

		public bool Contains(KeyValuePair<int, CropFilter> item)
		{
			// Only the key is compared, so a pair with a matching key but a different filter still
			// counts as contained.
			return _cropFilterCollection.ContainsKey(item.Key);
		}

		public void CopyTo(KeyValuePair<int, CropFilter>[] array, int arrayIndex)
		{
			// Entries go into consecutive slots from arrayIndex in enumeration order, e.g. three
			// entries with arrayIndex 2 fill slots 2, 3 and 4.
			int i = arrayIndex;
			foreach(KeyValuePair<int, CropFilter> cropFilter in _cropFilterCollection)
			{
				array[i++] = cropFilter;
			}
		}

		public bool Remove(KeyValuePair<int, CropFilter> item)
		{
			return _cropFilterCollection.Remove(item.Key);
		}

		public int Count
		{
			get
			{
				return _cropFilterCollection.Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		System.Collections.Generic.IEnumerator<KeyValuePair<int, CropFilter>> System.Collections.Generic.IEnumerable<KeyValuePair<int,CropFilter>>.GetEnumerator()
		{
			return _cropFilterCollection.GetEnumerator();
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return _cropFilterCollection.GetEnumerator();
		}
		
		public void Serialize(XmlWriter xmlWriter, Version version)
		{
			xmlWriter.WriteStartElement("CropFilterCollection");
			foreach(CropFilter cropFilter in _cropFilterCollection.Values)
			{
				cropFilter.Serialize(xmlWriter, version);
			}
			xmlWriter.WriteEndElement();
		}

		public void DeSerialize(XPathNavigator xpn, Version version)
		{
			// Clearing first makes the result hold only what the XML contains; the navigator must
			// sit on the collection element, whose children are read in order.
			Clear();
			if(xpn.MoveToFirstChild())
			{
				CropFilter cropFilter = new CropFilter();
				cropFilter.DeSerialize(xpn, version);
				// Add throws ArgumentException if two children deserialize to the same Id.
				Add(cropFilter.Id, cropFilter);
				while(xpn.MoveToNext())
				{
					cropFilter = new CropFilter();
					cropFilter.DeSerialize(xpn, version);
					Add(cropFilter.Id, cropFilter);
				}
			}
		}

		public string ToParameter(Version version)
		{
			string xml;
			using (StringWriter sw = new StringWriter())
			{
				using (XmlWriter xw = new XmlTextWriter(sw))
				{
					Serialize(xw, version);
					// Closing the writer flushes its buffered output into sw before the builder's
					// text is read.
					xw.Close();
					sw.Close();
				}
				xml = sw.GetStringBuilder().ToString();
			}
			return xml;
		}

		public void FromParameter(Version version, string parameter)
		{
			using (StringReader sr = new StringReader(parameter))
			{
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.DtdProcessing = DtdProcessing.Ignore;
				settings.XmlResolver = null;
				using (XmlReader xr = XmlReader.Create(sr, settings))
				{
					XPathDocument xpd = new XPathDocument(xr);
					XPathNavigator xpn = xpd.CreateNavigator();
					// Moves from the document root to the top element, which DeSerialize then
					// descends into.
					xpn.MoveToFirstChild();
					DeSerialize(xpn, version);
				}
				sr.Close();
			}
		}

		Dictionary<int, CropFilter> _cropFilterCollection = new Dictionary<int, CropFilter>();
	}
}
