/*
 * Static entry point that forwards JSON text parsing to JSONNode.Parse.
 */
namespace Umeng
{
	public static class JSON
	{
		public static JSONNode Parse (string aJSON)
		{
			return JSONNode.Parse (aJSON);
		}
	}
}
