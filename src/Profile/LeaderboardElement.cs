/*
 * Value type holding one leaderboard entry's rank, score and user fields.
 */
namespace Profile {
    public struct LeaderboardElement {
        public int scoreRank;
        public long scoreValue;
        public string UserNick;
        public string UserID;
        public bool isFB;
    }
}
