/*
 * The reply body for code 1, read from JSON by field name.
 */
namespace tnt.game
{
	public class MessageUploadScoreNoti
	{
		public int percent;
		public int rank;
	}
}
