// Replacement for the Umeng plugin's JSON null node (JSON.Parse's null, and what JSONObject stores
// in place of a C# null).
using System.IO;

namespace Umeng
{
    public class JSONNull : JSONNode
    {
        public JSONNull()
        {
        }

        public override JSONNodeType Tag
        {
            get { return JSONNodeType.NullValue; }
        }

        public override string ToString()
        {
            return "null";
        }

        internal override string ToString(string aIndent, string aPrefix)
        {
            return "null";
        }

        /// <summary>
        /// The tag byte alone.
        /// </summary>
        public override void Serialize(BinaryWriter aWriter)
        {
            aWriter.Write((byte)JSONBinaryTag.Null);
        }
    }
}
