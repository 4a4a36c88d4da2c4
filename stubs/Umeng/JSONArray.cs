// Replacement for the Umeng plugin's JSON array node (built by JSON.Parse for "[...]").
using System.Collections.Generic;
using System.IO;

namespace Umeng
{
    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> m_List = new List<JSONNode>();

        public override JSONNodeType Tag
        {
            get { return JSONNodeType.Array; }
        }

        /// <summary>
        /// Appends the item; an array has no keys, so aKey is not used.
        /// </summary>
        public override void Add(string aKey, JSONNode aItem)
        {
            m_List.Add(aItem ?? new JSONNull());
        }

        public override string ToString()
        {
            string result = "[";
            for (int i = 0; i < m_List.Count; i++)
            {
                if (i > 0)
                {
                    result += ", ";
                }
                result += m_List[i].ToString();
            }
            return result + "]";
        }

        internal override string ToString(string aIndent, string aPrefix)
        {
            string result = "[ ";
            for (int i = 0; i < m_List.Count; i++)
            {
                if (i > 0)
                {
                    result += ", ";
                }
                result += "\n" + aPrefix + aIndent + m_List[i].ToString(aIndent, aPrefix + aIndent);
            }
            return result + "\n" + aPrefix + "]";
        }

        /// <summary>
        /// Tag byte, int count, then each item's own bytes.
        /// </summary>
        public override void Serialize(BinaryWriter aWriter)
        {
            aWriter.Write((byte)JSONBinaryTag.Array);
            aWriter.Write(m_List.Count);
            foreach (JSONNode n in m_List)
            {
                n.Serialize(aWriter);
            }
        }
    }
}
