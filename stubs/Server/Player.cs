// Stand-in for the game's server: the state of one player and the answers to the game's messages (error codes are rows of the game's wrong_text_dict: 1 failed, 2 no more today, 3 condition not met).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Server
{
    public sealed partial class GameServer
    {
        const int PlanTaskCount = 4, TaskCount = 9, FreePaperMoneyPerDay = 3, FreePaperMoneyIntervalMs = 120000, VideoPaperMoneyPerDay = 10, VideoButtonPerDay = 10;
        const long TaskVideoReward = 1500;
        // the game's tables as the server knows them: the plan tasks' goals (piggy_bank_task.taskNum), the tasks' rewards (plan ids 1–4, work ids 5–9),
        // the paper money level targets (piggy_bank_level.targetNum), the red-coin tiers' cost in red coins (list_red_coin, chargeID 101–114) and the pocket money tiers' in fen (list_pocket_money, 201–207)
        static readonly int[] TaskGoal = { 0, 3, 1, 5, 3 };
        static readonly long[] TaskReward = { 0, 100, 200, 300, 200, 200, 300, 500, 800, 1500 };
        static readonly long[] LevelTargets = { 300, 3000, 6000, 10000, 20000 };
        static readonly long[] RedCoinTierCost = { 3000, 3000, 3000, 3000, 3000, 5000, 5000, 5000, 5000, 5000, 6000, 8000, 10000, 500000 };
        static readonly long[] PocketMoneyTierFen = { 30, 500, 1000, 2000, 3000, 5000, 10000 };

        sealed class Task { public int id, count, status; public string time = ""; }
        sealed class Record { public long coin; public string time, reason; }

        sealed class Player
        {
            public string Id, OpenId, Token;
            public long CreateTime, LoginLatest, RedPackCoin, PaperMoney, PaperMoneyFree, RedPackCoinSignTime, CashSignTime, PaperMoneyFreeTime, LegalMoney;
            public int RedPackCoinSignDays, CashSignDays, LoginDays, Grade = 1, PaperMoneyLevel, PaperMoneyFreeCount, PaperMoneyVideoCount, VideoCount, ClockInCount, ClockInStatus;
            public int VideoButtonCount;
            public List<int> Payments = new List<int>();
            public int PhoneSignDay, PhoneChip, RedChip, PhoneDrawCount;
            public long PhoneSignMs;
            public JToken ClientData;
            public List<Task> Tasks = Enumerable.Range(1, TaskCount).Select(i => new Task { id = i }).ToList();
            public List<Record> Records = new List<Record>();
        }

        JToken GameReply(string type, JObject body)
        {
            if (type == "juniorWeixinLogin")
            {
                var p = new Player { Id = (100000 + m_Players.Count + 1).ToString(), OpenId = "wx-" + body.Value<string>("code"), Token = Guid.NewGuid().ToString("N"), CreateTime = Now };
                m_Players[p.Id] = p;
                return new JObject { ["errorCode"] = 0, ["success"] = true, ["userInfoReqSuccess"] = true, ["openid"] = p.OpenId, ["access_token"] = p.Token, ["avatar"] = "", ["nickName"] = "玩家" + p.Id, ["playerId"] = p.Id };
            }
            var playerId = body.Value<string>("playerId") ?? "";
            if (!m_Players.TryGetValue(playerId, out var player))
            {
                // a player the server has not seen (saves from elsewhere) starts with a new player's values
                if (type != "LOGIN" || playerId.Length == 0) return Error(3);
                m_Players[playerId] = player = new Player { Id = playerId, CreateTime = Now };
            }
            var now = Now;
            var reply = new JObject { ["errorCode"] = 0 };
            switch (type)
            {
                case "LOGIN":
                    if (!SameDay(player.LoginLatest, now)) { player.LoginDays++; NewDay(player); }
                    player.LoginLatest = now;
                    return Login(player, now);
                case "SIGN":
                    if (body.Value<int>("signType") == 1)
                    {
                        if (SameDay(player.CashSignTime, now)) return Error(2);
                        player.CashSignDays++; player.CashSignTime = now; reply["signDays"] = player.CashSignDays;
                    }
                    else
                    {
                        if (SameDay(player.RedPackCoinSignTime, now)) return Error(2);
                        player.RedPackCoinSignDays++; player.RedPackCoinSignTime = now; reply["signDays"] = player.RedPackCoinSignDays;
                    }
                    return reply;
                case "SIGN_REWARD":
                    var reward = 100L * Math.Max(1, body.Value<int>("rewardId"));
                    player.RedPackCoin += reward;
                    AddRecord(player, reward, "签到");
                    reply["reward"] = reward; reply["redPackCoin"] = player.RedPackCoin;
                    return reply;
                case "UPGRADE":
                    player.Grade++;
                    Progress(player, 3);
                    reply["taskList"] = Tasks(player);
                    return reply;
                case "CLIENT_DATA":
                    var data = body.Value<string>("data");
                    player.ClientData = string.IsNullOrEmpty(data) ? null : JToken.Parse(data);
                    return reply;
                case "PAPER_MONEY_FREE":
                    if (player.PaperMoneyFreeCount >= FreePaperMoneyPerDay) return Error(2);
                    if (now - player.PaperMoneyFreeTime < FreePaperMoneyIntervalMs) return Error(3);
                    player.PaperMoneyFreeCount++; player.PaperMoneyFreeTime = now; player.PaperMoneyFree = 100; AddPaperMoney(player, 100);
                    reply["paperMoneyFree"] = player.PaperMoneyFree; reply["paperMoney"] = player.PaperMoney; reply["paperMoneyLevel"] = player.PaperMoneyLevel;
                    reply["paperMoneyFreeCount"] = player.PaperMoneyFreeCount; reply["paperMoneyFreeTime"] = player.PaperMoneyFreeTime;
                    return reply;
                case "VIDEO":
                    var videoType = body.Value<int>("type");
                    if (videoType == 0 && !Claim(player, body.Value<int>("taskId"), TaskVideoReward)) return Error(3);
                    if (videoType == 1)
                    {
                        if (player.PaperMoneyVideoCount >= VideoPaperMoneyPerDay) return Error(2);
                        player.PaperMoneyVideoCount++; AddPaperMoney(player, 300); Progress(player, 1);
                    }
                    if (videoType == 2) AddPaperMoney(player, player.PaperMoneyFree * 20);
                    if (videoType == 4)
                    {
                        if (player.VideoButtonCount >= VideoButtonPerDay) return Error(2);
                        player.VideoButtonCount++;
                    }
                    player.VideoCount++;
                    reply["type"] = videoType; reply["videoCount"] = player.VideoCount; reply["paperMoneyLevel"] = player.PaperMoneyLevel;
                    reply["paperMoney"] = player.PaperMoney; reply["paperMoneyVideoCount"] = player.PaperMoneyVideoCount; reply["taskList"] = Tasks(player);
                    return reply;
                case "TASK_WORK":
                    if (player.Tasks.Any(t => t.id > PlanTaskCount && t.time != "")) return Error(1);
                    var work = player.Tasks.FirstOrDefault(t => t.id == body.Value<int>("taskId") && t.id > PlanTaskCount);
                    if (work == null) return Error(3);
                    work.status = 1; work.time = now.ToString();
                    Progress(player, 2);
                    reply["taskList"] = Tasks(player);
                    return reply;
                case "TASK_REWARD":
                    var taskId = body.Value<int>("taskId");
                    if (!Claim(player, taskId, taskId > 0 && taskId <= TaskCount ? TaskReward[taskId] : 0)) return Error(3);
                    reply["taskList"] = Tasks(player); reply["paperMoney"] = player.PaperMoney; reply["paperMoneyLevel"] = player.PaperMoneyLevel;
                    return reply;
                case "RED_PACK_COIN":
                    var coin = body.Value<long>("coin");
                    player.RedPackCoin += coin;
                    AddRecord(player, coin, body.Value<string>("reason") ?? "");
                    reply["redPackCoinRecord"] = Records(player);
                    return reply;
                case "RED_PACK_COIN_RECORD":
                    reply["redPackCoinRecord"] = Records(player);
                    return reply;
                case "USE_WELFARE":
                    Progress(player, 4);
                    reply["taskList"] = Tasks(player);
                    return reply;
                case "LEGAL_MONEY":
                    reply["legalMoney"] = player.LegalMoney;
                    return reply;
                case "CLOCK_IN":
                    if (player.ClockInStatus == 1) return Error(2);
                    player.ClockInCount++; player.ClockInStatus = 1; player.VideoCount++;
                    reply["clockInCount"] = player.ClockInCount; reply["clockInStatus"] = player.ClockInStatus;
                    return reply;
                case "juniorWeixinCash":
                    // tier 1 of the wallet's paper money (level 1), the red-coin tiers (their cost in red coins), the pocket money tiers (in fen)
                    var chargeId = body.Value<int>("chargeId");
                    int red = chargeId - 101, pocket = chargeId - 201;
                    long yuanFen;
                    if (chargeId == 1 && player.PaperMoneyLevel >= 1 && !player.Payments.Contains(1)) yuanFen = 30;
                    else if (red >= 0 && red < RedCoinTierCost.Length && player.RedPackCoin >= RedCoinTierCost[red]) { player.RedPackCoin -= RedCoinTierCost[red]; yuanFen = RedCoinTierCost[red] / 100; AddRecord(player, -RedCoinTierCost[red], "提现"); }
                    else if (pocket >= 0 && pocket < PocketMoneyTierFen.Length && player.LegalMoney >= PocketMoneyTierFen[pocket]) { player.LegalMoney -= PocketMoneyTierFen[pocket]; yuanFen = PocketMoneyTierFen[pocket]; }
                    else return Error(3);
                    player.Payments.Add(chargeId);
                    reply["permit"] = true; reply["success"] = true; reply["platformMoney"] = yuanFen / 100f;
                    return reply;
                case "PHONE_INIT":
                case "PHONE_SIGN":
                    if (type == "PHONE_SIGN")
                    {
                        if (SameDay(player.PhoneSignMs, now)) return Error(2);
                        player.PhoneSignDay++; player.PhoneSignMs = now; player.PhoneChip++;
                    }
                    reply["phoneSignDay"] = player.PhoneSignDay; reply["phoneSignMs"] = player.PhoneSignMs; reply["phoneChip"] = player.PhoneChip;
                    reply["redChip"] = player.RedChip; reply["phoneDrawCount"] = player.PhoneDrawCount;
                    return reply;
                case "PHONE_DRAW":
                    player.PhoneDrawCount++;
                    reply["id"] = 1 + (int)(now % 8); reply["num"] = 1;
                    return reply;
            }
            return null;
        }

        static void NewDay(Player p)
        {
            p.PaperMoneyFreeCount = 0; p.PaperMoneyVideoCount = 0; p.VideoButtonCount = 0; p.ClockInStatus = 0;
            foreach (var t in p.Tasks.Where(t => t.id <= PlanTaskCount)) { t.status = 0; t.count = 0; }
        }

        /// <summary>A plan task's progress (status 1 when it reaches its goal).</summary>
        static void Progress(Player p, int id)
        {
            var t = p.Tasks[id - 1];
            if (t.status == 0 && ++t.count >= TaskGoal[id]) t.status = 1;
        }

        /// <summary>Claims a plan task that reached its goal (then claimed for the day) or a started work (then free again).</summary>
        static bool Claim(Player p, int id, long reward)
        {
            var t = p.Tasks.FirstOrDefault(x => x.id == id);
            if (t == null || (id <= PlanTaskCount ? t.status != 1 : t.time == "")) return false;
            if (id <= PlanTaskCount) t.status = 2;
            else { t.status = 0; t.time = ""; t.count++; }
            AddPaperMoney(p, reward);
            return true;
        }

        static void AddPaperMoney(Player p, long n)
        {
            p.PaperMoney += n;
            p.PaperMoneyLevel = Math.Min(LevelTargets.Length - 1, LevelTargets.Count(t => p.PaperMoney >= t));
        }

        static void AddRecord(Player p, long coin, string reason) =>
            p.Records.Add(new Record { coin = coin, time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), reason = reason });

        static JArray Tasks(Player p) => JArray.FromObject(p.Tasks);
        static JArray Records(Player p) => JArray.FromObject(p.Records);

        static JObject Login(Player p, long now) => new JObject
        {
            ["errorCode"] = 0, ["createTime"] = p.CreateTime, ["serverTime"] = now, ["taskList"] = Tasks(p),
            ["intData"] = new JObject
            {
                ["redPackCoinSignDays"] = p.RedPackCoinSignDays, ["cashSignDays"] = p.CashSignDays,
                ["redPackCoinSignStatus"] = SameDay(p.RedPackCoinSignTime, now) ? 1 : 0, ["cashSignStatus"] = SameDay(p.CashSignTime, now) ? 1 : 0,
                ["loginDays"] = p.LoginDays, ["grade"] = p.Grade, ["paperMoneyLevel"] = p.PaperMoneyLevel, ["paperMoneyFreeCount"] = p.PaperMoneyFreeCount,
                ["paperMoneyVideoCount"] = p.PaperMoneyVideoCount, ["videoCount"] = p.VideoCount, ["clockInCount"] = p.ClockInCount,
                ["videoButtonCount"] = p.VideoButtonCount, ["clockInStatus"] = p.ClockInStatus,
            },
            ["intListData"] = new JObject { ["paymentList"] = new JArray(p.Payments), ["redPackCoinSignReward"] = new JArray() },
            ["longData"] = new JObject { ["redPackCoin"] = p.RedPackCoin, ["paperMoney"] = p.PaperMoney, ["paperMoneyFree"] = p.PaperMoneyFree },
            ["stringData"] = new JObject(),
            ["timeData"] = new JObject { ["loginLatest"] = p.LoginLatest, ["redPackCoinSignTime"] = p.RedPackCoinSignTime, ["cashSignTime"] = p.CashSignTime, ["paperMoneyFreeTime"] = p.PaperMoneyFreeTime },
            ["intKeyValueListData"] = new JObject(),
            ["data"] = new JObject { ["clientData"] = p.ClientData ?? new JObject() },
        };
    }
}
