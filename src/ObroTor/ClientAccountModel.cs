/*
 * Plain data holder for one player's account: ids, names, two balances, current level and avatar.
 */
namespace ObroTor
{
    public class ClientAccountModel
    {
        public int playerId;
        public string username;
        public string nickName;
        public long outGameBalance;
        public long playerInGameBalance;
        public int currentLevel;
        public int avatarId;
    }
}
