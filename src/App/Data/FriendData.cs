namespace App.Data
{
    /// <summary>
    /// A viewer as the server describes them: name, face sprite, price, likes and badge.
    /// </summary>
    public class FriendData
    {
        public string Uid;
        public string Face;
        public int Price;
        public int Likes;
        public int Badge;
    }
}
