// Replacement for the Umeng plugin's JSONLazyCreator: what JSONObject returns for a missing key. It
// holds no value, so it prints and serializes as null.
namespace Umeng
{
    public class JSONLazyCreator : JSONNull
    {
        public JSONLazyCreator(JSONNode aNode, string aKey)
        {
        }

        public override JSONNodeType Tag
        {
            get { return JSONNodeType.None; }
        }
    }
}
