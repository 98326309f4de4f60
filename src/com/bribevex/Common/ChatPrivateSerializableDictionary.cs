using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 玩家账号的私聊记录：对方玩家Id → 私聊记录，随角色设置存档
    /// </summary>
    [Serializable]
    public class ChatPrivateSerializableDictionary : QuickSerializableSortedDictionary<string, string>
    {
    }
}
