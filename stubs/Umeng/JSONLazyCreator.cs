// Replacement for the Umeng plugin's JSONLazyCreator: what JSONObject returns for a missing key. It
// holds no value.
using System.IO;

namespace Umeng
{
    public class JSONLazyCreator : JSONNode
    {
        public JSONLazyCreator(JSONNode aNode, string aKey)
        {
        }

        public override JSONNodeType Tag
        {
            get { return JSONNodeType.None; }
        }

        public override string ToString()
        {
            return "null";
        }

        internal override string ToString(string aIndent, string aPrefix)
        {
            return "null";
        }

        public override void Serialize(BinaryWriter aWriter)
        {
            aWriter.Write((byte)JSONBinaryTag.Null);
        }
    }
}
