// Stand-in for UnityEngine's old networking, as the scripts read it. No connection is made: the host (or a
// test) sets what the engine's networking would, and sends the network messages.
namespace UnityEngine
{
	public static class Network
	{
		public static bool isServer;
		public static NetworkPlayer player;
	}

	public struct NetworkPlayer
	{
		public int index;

		public override string ToString() => index.ToString();
	}

	public struct NetworkMessageInfo
	{
	}

	public class NetworkView : Behaviour
	{
		public int group;
		public bool isMine;
	}
}
