/*
 * Data shapes for JsonUtility. Each field name must match its JSON key exactly, and every value,
 * scores and ranks included, is read as a string.
 */
using System;

namespace Assets.Script.API.JSON
{
    [Serializable]
    public class LeaderBoard
    {
        public string _id;
        public string userNickName;
        public string score;
    }

    [Serializable]
    public class Score
    {
        public string success;
        public string score;
        public string rank;
    }

    [Serializable]
    public class UserLogin
    {
        public string token;
        public string userNickName;
    }

    [Serializable]
    public class UserRegister
    {
        public string token;
        public string nickName;
    }
}
