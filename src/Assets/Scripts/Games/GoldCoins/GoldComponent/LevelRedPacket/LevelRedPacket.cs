/*
 * Shows and handles a per-game level red packet button for billiard, square or ball, chosen by the
 * serialized gameType. Start picks the game's reward level table and refresh event, caches the
 * shared ImportedActivityModel, and calls RefreshUI. RefreshUI compares the next reward level
 * above the last claimed one with the current game level, and shows a locked tip, a claimable
 * state, or nothing. ClaimClick checks whether any reward level lies between the claimed level and
 * the current level; if so it records the red packet type and calls
 * RedPacketManager.Instance.GetADHandler(true), otherwise it shows a prompt. The refresh events
 * re-run RefreshUI, and OnDestroy drops all three.
 */
using System.Collections;
using System.Collections.Generic;
using com.bribevex.ChannelSDK;
using System;
using com.bribevex.Common;
using com.bribevex;
using com.bribevex.Activity;
using com.bribevex.Context.UI;
using com.bribevex.Context.Game3D.responder;
using com.bribevex.SDK;
using com.bribevex.SDK.RedPacket;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Scripting;
using UnityEngine.UI;


public class LevelRedPacket : MonoBehaviour
{
    [SerializeField]
    private Button button;
    [SerializeField]
    private GameObject spine;
    [SerializeField]
    private Text tipValue;
    [SerializeField]
    private GameObject redDot;
    [SerializeField]
    private GameType gameType;

    /// <summary>
    /// Shared singleton model, read for claimed levels, game levels and the money total, and
    /// written with OpenRedPacketType on a claim.
    /// </summary>
    private ImportedActivityModel localModel;
    private LevelRedPacketData levelData;
    /// <summary>
    /// Reward levels for this gameType, set in Start; GetNextLevelRedPacket takes the first entry
    /// above a given level in list order.
    /// </summary>
    List<int> rewardTable;

    // Start is called before the first frame update
    void Start()
    {
        // When IsNextVersion is true, the button is hidden and Start returns before any listener,
        // table or model is set up.
        if (ConfigManager.AppInfoConfig.IsNextVersion())
        {
            GameObjectHelper.SetActiveSilent(this.gameObject, false);
            return;
        }
        
        switch (this.gameType)
        {
            case GameType.Billiard:
                rewardTable = TableTemplateBilliardRewardLevel.RedPacketLevelList;
                // The listener is keyed by event name, and OnDestroy removes it by the same name.
                Singleton<NResponder>.Instance.addEventListener("BilliardLevelRedPackRefresh", RefreshUI);
                break;
            case GameType.Square:
                rewardTable = TableTemplateSquareRewardLevel.RedPacketLevelList;
                Singleton<NResponder>.Instance.addEventListener("SquareLevelRedPackRefresh", RefreshUI);
                break;
            case GameType.Ball:
                rewardTable = TableTemplateBallRewardLevel.RedPacketLevelList;
                Singleton<NResponder>.Instance.addEventListener("BallLevelRedPackRefresh", RefreshUI);
                break;
        }

        GameObjectHelper.SetActiveSilent(this.gameObject, true);
        button.onClick.AddListener(ClaimClick);
        localModel = Singleton<ImportedActivityModel>.Instance;
        levelData  = localModel.localActivityData.levelRedPacketData;
        // Needs localModel and rewardTable to be assigned above.
        RefreshUI();

        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnDestroy()
    {
        // Removes all three names whatever the gameType, since only the name is passed.
        Singleton<NResponder>.Instance.removeEventListener("BilliardLevelRedPackRefresh");
        Singleton<NResponder>.Instance.removeEventListener("SquareLevelRedPackRefresh");
        Singleton<NResponder>.Instance.removeEventListener("BallLevelRedPackRefresh");
    }

    private void ClaimClick()
    {
        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
        int levelRedPacketReceivedLevel;
        int level;

        switch (this.gameType)
        {
            case GameType.Billiard:
                levelRedPacketReceivedLevel = Singleton<ImportedActivityModel>.Instance.localActivityData.levelRedPacketData.BilliardReceievedLevel;
                level = Singleton<ImportedActivityModel>.Instance.gameDetailData.BilliardLevel;
                break;
            case GameType.Square:
                levelRedPacketReceivedLevel = Singleton<ImportedActivityModel>.Instance.localActivityData.levelRedPacketData.SquareReceivedLevel;
                level = Singleton<ImportedActivityModel>.Instance.gameDetailData.SquareLevel;
                break;
            case GameType.Ball:
                levelRedPacketReceivedLevel = Singleton<ImportedActivityModel>.Instance.localActivityData.levelRedPacketData.BallReceivedLevel;
                level = Singleton<ImportedActivityModel>.Instance.gameDetailData.BattleLevel;
                break;
            default:
                // For an unknown game type, a received level above the current level keeps the
                // loop below from running, so the claim prompt is shown.
                levelRedPacketReceivedLevel = 9999;
                level = -1;
                break;

        }


        bool hasRewardLevel = false;
        // Scans the levels reached since the last claim. For example, with claimed level 5,
        // current level 12 and table 5, 10, 15, the scan meets 10 and allows a claim.
        for (int i = levelRedPacketReceivedLevel + 1; i <= level; i++)
        {
            if(rewardTable.Contains(i))
            {
                hasRewardLevel = true;
                break;
            }
        }

        if (hasRewardLevel)
        {
            // Kept as the value for game types the switch below does not list.
            localModel.OpenRedPacketType = OpenRedPacketType.BilliardLevelRedPacket;
            switch (this.gameType)
            {
                case GameType.Billiard:
                    localModel.OpenRedPacketType = OpenRedPacketType.BilliardLevelRedPacket;
                    break;
                case GameType.Square:
                    localModel.OpenRedPacketType = OpenRedPacketType.SquareLevelRedPacket;
                    break;
                case GameType.Ball:
                    localModel.OpenRedPacketType = OpenRedPacketType.BallLevelRedPacket;
                    break;
            }
            RedPacketManager.Instance.GetADHandler(true);
        }
        else 
        {
            Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.RedPacketNotReceiveLevelTitle));
        }


    }



    /// <summary>
    /// The ArrayList parameter lets this serve as an NResponder listener and also be called
    /// directly with no arguments.
    /// </summary>
    private void RefreshUI(ArrayList arr = null)
    {
        int moneyMax = ImportedActivityModel.RED_PACKET_CASH_MONEY_MAX;
        int maxLevelRedPacket = ImportedActivityModel.MAX_LEVEL_REDPACKET;
        int receivedLevel;
        int level;
        switch (this.gameType)
        {
            case GameType.Billiard:
                receivedLevel = localModel.localActivityData.levelRedPacketData.BilliardReceievedLevel;
                level = localModel.gameDetailData.BilliardLevel;
                break;
            case GameType.Square:
                receivedLevel = localModel.localActivityData.levelRedPacketData.SquareReceivedLevel;
                level = localModel.gameDetailData.SquareLevel;
                break;
            case GameType.Ball:
                receivedLevel = localModel.localActivityData.levelRedPacketData.BallReceivedLevel;
                level = localModel.gameDetailData.BattleLevel;
                break;
            default:
                receivedLevel = 9999;
                level = -1;
                break;

        }


        // The whole button is hidden when this condition holds, including when RedpacketMoney
        // exceeds RED_PACKET_CASH_MONEY_MAX.
        if (receivedLevel < 0 && receivedLevel >= maxLevelRedPacket || localModel.gameDetailData.RedpacketMoney > moneyMax)
        {
            GameObjectHelper.SetActiveSilent(this.gameObject, false);
            return;
        }

        int nextLevelRedPacket = GetNextAttainableLevelRedPacket();
        // Next reward level not yet reached. For example, claimed level 5, current level 8 and
        // table 5, 10, 15 give 10, so the tip names level 10, the red dot, spine and animation are
        // off, and rotation is reset.
        if (nextLevelRedPacket > level)
        {
            GameObjectHelper.SetActiveSilent(redDot, false);
            tipValue.text = StringUtils.TransformString(ManagerMediator.TextDict.GetString(TextDictType.NumLayerCanReceiveTitle, nextLevelRedPacket));
            GameObjectHelper.SetActiveSilent(spine, false);
            this.transform.GetComponent<Animator>().enabled = false;
            this.transform.localEulerAngles = Vector3.zero;
        }
        else if (nextLevelRedPacket == -1)
        {
            // No reward level lies above the claimed one, so everything down to the button itself
            // is hidden.
            GameObjectHelper.SetActiveSilent(redDot.gameObject, false);
            GameObjectHelper.SetActiveSilent(tipValue.gameObject, false);
            GameObjectHelper.SetActiveSilent(spine, false);
            this.transform.GetComponent<Animator>().enabled = false;
            this.transform.localEulerAngles = Vector3.zero;
            GameObjectHelper.SetActiveSilent(this.gameObject, false);

        }
        else
        {
            // Next reward level reached: the red dot, can-receive text, spine and animation are
            // all on.
            GameObjectHelper.SetActiveSilent(redDot.gameObject, true);
            tipValue.text = ManagerMediator.TextDict.GetString(TextDictType.CanReceiveTitle);
            GameObjectHelper.SetActiveSilent(spine, true);
            this.transform.GetComponent<Animator>().enabled = true;
        }
    }

    /// <summary>
    /// 获取下一个可领取的等级红包档位.
    /// 示例：当前已经领取 5、10级的红包，那么此方法返回15
    /// </summary>
    public int GetNextAttainableLevelRedPacket(bool skipCurrent = false) 
    {
        int levelRedPacketReceivedLevel;
        int level;
        switch (this.gameType)
        {
            case GameType.Billiard:
                levelRedPacketReceivedLevel = localModel.localActivityData.levelRedPacketData.BilliardReceievedLevel;
                level = localModel.gameDetailData.BilliardLevel;
                break;
            case GameType.Square:
                levelRedPacketReceivedLevel = localModel.localActivityData.levelRedPacketData.SquareReceivedLevel;
                level = localModel.gameDetailData.SquareLevel;
                break;
            case GameType.Ball:
                levelRedPacketReceivedLevel = localModel.localActivityData.levelRedPacketData.BallReceivedLevel;
                level = localModel.gameDetailData.BattleLevel;
                break;
            default:
                levelRedPacketReceivedLevel = 9999;
                level = -1;
                break;

        }
        // Example with the table 5, 10, 15: a claimed level of 10 returns 15, and a claimed level
        // of 15 returns -1.
        return GetNextLevelRedPacket(levelRedPacketReceivedLevel);
    }


    /// <summary>
    /// 获取高于preLevel的最小的等级红包档位，如果没有返回 -1
    /// </summary>
    private int GetNextLevelRedPacket(int preLevel)
    {
        // Returns the first entry greater than preLevel in list order, so the result is the
        // smallest such level only when the table is sorted ascending.
        List<int> rewardList = this.rewardTable;
        for (int i = 0; i < rewardList.Count; i++)
        {
            if (preLevel < rewardList[i])
                return rewardList[i];
        }
        // -1 means no entry lies above preLevel, which includes an empty list.
        return -1;

    }
}
