// Replacement for the Umeng plugin's JSON boolean node (built by JSON.Parse for true/false).
using System.IO;

namespace Umeng
{
    public class JSONBool : JSONNode
    {
        private readonly bool m_Data;

        public JSONBool(bool aData)
        {
            m_Data = aData;
        }

        public override JSONNodeType Tag
        {
            get { return JSONNodeType.Boolean; }
        }

        public override string ToString()
        {
            return m_Data ? "true" : "false";
        }

        internal override string ToString(string aIndent, string aPrefix)
        {
            return ToString();
        }

        /// <summary>
        /// Tag byte, then one byte 1 or 0.
        /// </summary>
        public override void Serialize(BinaryWriter aWriter)
        {
            aWriter.Write((byte)JSONBinaryTag.Boolean);
            aWriter.Write(m_Data);
        }
    }
}
