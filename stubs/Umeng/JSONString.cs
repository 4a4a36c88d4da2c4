// Replacement for the Umeng plugin's JSON string node (built by JSON.Parse for quoted text).
using System.IO;

namespace Umeng
{
    public class JSONString : JSONNode
    {
        private readonly string m_Data;

        public JSONString(string aData)
        {
            m_Data = aData ?? "";
        }

        public override JSONNodeType Tag
        {
            get { return JSONNodeType.String; }
        }

        public override string ToString()
        {
            return "\"" + Escape(m_Data) + "\"";
        }

        internal override string ToString(string aIndent, string aPrefix)
        {
            return ToString();
        }

        /// <summary>
        /// Tag byte, then the length-prefixed text.
        /// </summary>
        public override void Serialize(BinaryWriter aWriter)
        {
            aWriter.Write((byte)JSONBinaryTag.String);
            aWriter.Write(m_Data);
        }
    }
}
