/*
 * Static shortcut that hands a JSON string to JSONNode.Parse.
 */
namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse (string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}
}
