/*
 * A JSON object node backed by a string-keyed dictionary, so each key holds one value and adding
 * an existing key replaces it. Reading a missing key returns a JSONLazyCreator bound to this
 * object and key instead of null. Integer indexes reach entries in dictionary enumeration order
 * and return null when out of range. Null values are stored as JSONNull. ToString writes compact
 * text, the indented overload nests through its prefix, and Serialize writes a binary tag, the
 * entry count, then each key followed by its child.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System.IO;
namespace Umeng
{
	public class JSONObject : JSONNode, IEnumerable
	{
		private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode> ();

		public JSONObject ()
		{
		}


		public override JSONNodeType Tag
		{
			get
			{ 
				return JSONNodeType.Object;
			}
		}
		public override bool IsObject
		{
			get { return true;	}
		}

		public override JSONNode this [string aKey]
		{
			get {
				if (m_Dict.ContainsKey (aKey))
					return m_Dict [aKey];
				else
					return new JSONLazyCreator (this, aKey);
			}
			set {
				if (value == null)
					value = new JSONNull ();
				if (m_Dict.ContainsKey (aKey))
					m_Dict [aKey] = value;
				else
					m_Dict.Add (aKey, value);
			}
		}

		public override JSONNode this [int aIndex]
		{
			get {
				if (aIndex < 0 || aIndex >= m_Dict.Count)
					return null;
				// ElementAt walks the dictionary on every call, so index access costs time linear
				// in Count.
				return m_Dict.ElementAt (aIndex).Value;
			}
			set {
				if (value == null)
					value = new JSONNull ();
				// Out-of-range index writes are silently ignored, so the index setter can only
				// replace an existing entry and never adds one.
				if (aIndex < 0 || aIndex >= m_Dict.Count)
					return;
				string key = m_Dict.ElementAt (aIndex).Key;
				m_Dict [key] = value;
			}
		}
		
		public override int Count
		{
			get { return m_Dict.Count; }
		}
		
		public override void Add (string aKey, JSONNode aItem)
		{
			if (aItem == null)
				aItem = new JSONNull ();
			if (!string.IsNullOrEmpty (aKey))
			{
				if (m_Dict.ContainsKey (aKey))
					m_Dict [aKey] = aItem;
				else
					m_Dict.Add (aKey, aItem);
			} else
				m_Dict.Add (Guid.NewGuid ().ToString(), aItem);
		}
		
		public override JSONNode Remove (string aKey)
		{
			if (!m_Dict.ContainsKey (aKey))
				return null;
			JSONNode tmp = m_Dict [aKey];
			m_Dict.Remove (aKey);
			return tmp;
		}
		
		public override JSONNode Remove (int aIndex)
		{
			if (aIndex < 0 || aIndex >= m_Dict.Count)
				return null;
			var item = m_Dict.ElementAt (aIndex);
			m_Dict.Remove (item.Key);
			return item.Value;
		}
		
		public override JSONNode Remove (JSONNode aNode)
		{
			try
			{
				// First throws when no entry matches, and the catch turns that into a null return;
				// only the first matching entry is removed.
				var item = m_Dict.Where (k => k.Value == aNode).First ();
				m_Dict.Remove (item.Key);
				return aNode;
			} catch
			{
				return null;
			}
		}

		public override IEnumerable<JSONNode> Children
		{
			get {
				foreach (KeyValuePair<string, JSONNode> N in m_Dict)
					yield return N.Value;
			}
		}

		/// <summary>
		/// Unlike Children, this yields KeyValuePair entries, so callers get the keys as well as
		/// the values.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			foreach (KeyValuePair<string, JSONNode> N in m_Dict)
				yield return N;
		}

		public override string ToString ()
		{
			string tmp = "{";
			foreach (var item in m_Dict)
			{
				// tmp starts as "{" and is longer than two characters after the first pair, so the
				// separator is skipped only before the first pair, e.g. {"a":1, "b":2}.
				if (tmp.Length > 2)
					tmp += ", ";
				tmp += "\"" + JSONNode.Escape (item.Key) + "\":" + item.Value.ToString ();
			}
			tmp += "}";
			return tmp;
		}
		internal override string ToString (string aIndent, string aPrefix)
		{
			string result = "{ ";
			foreach (var item in m_Dict)
			{
				// result starts as "{ " (two characters), so the separator appears only from the
				// second entry on.
				if (result.Length > 3)
					result += ", ";
				result += "\n" + aPrefix + aIndent + "\"" + JSONNode.Escape (item.Key) + "\" : ";
				// Each child gets the accumulated prefix plus one aIndent, so every nesting level
				// is indented one step further.
				result += item.Value.ToString (aIndent, aPrefix + aIndent);
			}
			result += "\n" + aPrefix + "}";
			return result;
		}

		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			aWriter.Write ((byte)JSONBinaryTag.Object);
			// The count goes before the pairs so a reader knows how many key and child pairs
			// follow; BinaryWriter writes each key as a length-prefixed string.
			aWriter.Write (m_Dict.Count);
			foreach (string N in m_Dict.Keys)
			{
				aWriter.Write (N);
				m_Dict [N].Serialize (aWriter);
			}
		}
	}
}
