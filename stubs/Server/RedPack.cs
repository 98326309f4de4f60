// Stand-in for the game's server: the red-packet service (redPack.htm?action=…), one account per device id, amounts in fen (a draw's amount in yuan); a gain takes the waiting packet, a check (redPackRand) puts a new one.
using System;
using Newtonsoft.Json.Linq;

namespace Server
{
    public sealed partial class GameServer
    {
        const int RedPackMinFen = 10, RedPackMaxFen = 100;

        sealed class RedPack { public bool Exists = true; public long Total; public long LastAmount; public string LastOrder; public long LastDrawTime; }

        JToken RedPackReply(string action, JObject body)
        {
            var id = body.Value<string>("id") ?? "";
            if (!m_RedPacks.TryGetValue(id, out var pack)) m_RedPacks[id] = pack = new RedPack();
            var reply = new JObject();
            switch (action)
            {
                case "redPackInfo":
                    reply["id"] = id; reply["redPackExist"] = pack.Exists; reply["redPackTotal"] = pack.Total;
                    return reply;
                case "redPackRand":
                    pack.Exists = true;
                    reply["redPackExist"] = pack.Exists;
                    return reply;
                case "redPackGain":
                    long amount = pack.Exists ? RedPackMinFen + (Now / 7) % (RedPackMaxFen - RedPackMinFen + 1) : 0;
                    pack.Total += amount; pack.Exists = false;
                    reply["redPackExist"] = pack.Exists; reply["amount"] = amount; reply["redPackTotal"] = pack.Total;
                    return reply;
                case "redPackDraw":
                    var draw = (long)Math.Round(body.Value<double>("amount") * 100);
                    var ok = draw > 0 && draw <= pack.Total;
                    if (ok)
                    {
                        pack.Total -= draw; pack.LastAmount = draw; pack.LastDrawTime = Now;
                        pack.LastOrder = "RP" + Guid.NewGuid().ToString("N").Substring(0, 12).ToUpperInvariant();
                    }
                    reply["success"] = ok; reply["orderId"] = ok ? pack.LastOrder : ""; reply["redPackTotal"] = pack.Total;
                    return reply;
                case "redPackDrawRecord":
                    reply["recordExist"] = pack.LastOrder != null; reply["createTime"] = pack.LastDrawTime; reply["amount"] = pack.LastAmount;
                    reply["orderId"] = pack.LastOrder ?? ""; reply["completed"] = false;
                    return reply;
            }
            return null;
        }
    }
}
