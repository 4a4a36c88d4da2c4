// Replacement for the Umeng plugin's JSONLazyCreator: what JSONObject returns for a missing key. It
// holds no value; writing through it creates the node and stores it in the parent under that key.
using System.IO;

namespace Umeng
{
    public class JSONLazyCreator : JSONNode
    {
        private readonly JSONNode m_Node;
        private readonly string m_Key;
        private JSONNode m_Created;

        public JSONLazyCreator(JSONNode aNode, string aKey)
        {
            m_Node = aNode;
            m_Key = aKey;
        }

        /// <summary>
        /// Stores aFresh in the parent the first time; later writes go to that same node.
        /// </summary>
        private JSONNode Create(JSONNode aFresh)
        {
            if (m_Created == null)
            {
                m_Created = aFresh;
                if (m_Key == null)
                {
                    m_Node.Add(null, aFresh);
                }
                else
                {
                    m_Node[m_Key] = aFresh;
                }
            }
            return m_Created;
        }

        public override JSONNodeType Tag
        {
            get { return m_Created == null ? JSONNodeType.None : m_Created.Tag; }
        }

        /// <summary>
        /// Reading a key gives another lazy creator below this one; writing one turns this node into
        /// an object in its parent.
        /// </summary>
        public override JSONNode this[string aKey]
        {
            get
            {
                if (m_Created != null)
                {
                    return m_Created[aKey];
                }
                return new JSONLazyCreator(this, aKey);
            }
            set
            {
                Create(new JSONObject())[aKey] = value;
            }
        }

        /// <summary>
        /// Reading an index gives a lazy creator that appends when written; writing one turns this
        /// node into an array in its parent and appends the value.
        /// </summary>
        public override JSONNode this[int aIndex]
        {
            get
            {
                if (m_Created != null)
                {
                    return m_Created[aIndex];
                }
                return new JSONLazyCreator(this, null);
            }
            set
            {
                JSONNode created = Create(new JSONArray());
                if (aIndex >= 0 && aIndex < created.Count)
                {
                    created[aIndex] = value;
                }
                else
                {
                    created.Add(null, value);
                }
            }
        }

        public override int Count
        {
            get { return m_Created == null ? 0 : m_Created.Count; }
        }

        /// <summary>
        /// A null key makes this node an array and appends; any other key makes it an object.
        /// </summary>
        public override void Add(string aKey, JSONNode aItem)
        {
            Create(aKey == null ? (JSONNode)new JSONArray() : new JSONObject()).Add(aKey, aItem);
        }

        public override string ToString()
        {
            return m_Created == null ? "null" : m_Created.ToString();
        }

        internal override string ToString(string aIndent, string aPrefix)
        {
            return m_Created == null ? "null" : m_Created.ToString(aIndent, aPrefix);
        }

        public override void Serialize(BinaryWriter aWriter)
        {
            if (m_Created == null)
            {
                aWriter.Write((byte)JSONBinaryTag.Null);
            }
            else
            {
                m_Created.Serialize(aWriter);
            }
        }
    }
}
