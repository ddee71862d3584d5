// Stand-in for the game's ranking server (not rebuilt): keeps each name's best value in memory, for each address.
using System.Collections.Generic;
using System.Linq;

public static class RankingServer
{
	private static Dictionary<string, Dictionary<string, int>> s_Boards = new Dictionary<string, Dictionary<string, int>>();

	// Records the value under the name and answers the rows ranked by value, highest first.
	public static List<KeyValuePair<string, int>> Send(string url, string name, int value)
	{
		if (!s_Boards.TryGetValue(url, out Dictionary<string, int> board)) {
			s_Boards[url] = board = new Dictionary<string, int>();
		}
		if (!board.TryGetValue(name, out int best) || value > best) {
			board[name] = value;
		}
		return board.OrderByDescending(row => row.Value).ToList();
	}
}
