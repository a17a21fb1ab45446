/*
 * The score upload body. GameServers reads its mac and newscore from the JSON.
 */
namespace tnt.game
{
	public class MessageUploadScoreReq
	{
		public string mac;
		public int newscore;
	}
}
