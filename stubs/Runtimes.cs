// Stand-ins for the two script runtimes' collections that the game's scripts use: Boo's Hash and UnityScript's Array.
namespace Boo.Lang
{
	public class Hash : System.Collections.Hashtable
	{
	}
}

namespace UnityScript.Lang
{
	public class Array : System.Collections.ArrayList
	{
		public int length { get { return Count; } }
	}
}
