/*
 * Drives a step-by-step tutorial whose position is a group number and a step number persisted
 * through PlayerPrefsSystem. LoadGuide restores or initialises that position and creates an empty
 * step table. AddGuideData then fills the table with steps keyed by group, so LoadGuide must run
 * first. DoGuide closes the guide view, looks up the step at the current position and, only if one
 * exists, opens the guide UI and saves the position. SetGuideDone marks steps finished in order.
 */
using System;
using System.Collections.Generic;
using com.bribevex;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using UnityEngine;

public class GuideManager : Singleton<GuideManager>
{
    /// <summary>
    /// Created by LoadGuide; steps registered earlier are discarded when LoadGuide runs again.
    /// </summary>
    public Dictionary<int, GuideGroup> guideData;
    public int curGroupIndex;     //当前引导组号
    public int curGroupStep;      //当前组的步骤

    public GameObject guideHand;

    public bool isGuideShowing;

    public void LoadGuide()
    {
        if (Singleton<PlayerPrefsSystem>.Instance.HasPref("curGroupIndex"))
        {
            // The fallback of -1 applies only if the key is reported present but has no readable
            // value.
            curGroupIndex = Singleton<PlayerPrefsSystem>.Instance.GetInt("curGroupIndex", -1);
        }
        else
        {
            // First run: starts at group 1, step 1 and writes that back so later loads find the
            // keys.
            curGroupIndex = 1;
            Singleton<PlayerPrefsSystem>.Instance.SetInt("curGroupIndex", curGroupIndex, true);
        }

        if (Singleton<PlayerPrefsSystem>.Instance.HasPref("curGroupStep"))
        {
            curGroupStep = Singleton<PlayerPrefsSystem>.Instance.GetInt("curGroupStep", -1);
        }
        else
        {
            curGroupStep = 1;
            Singleton<PlayerPrefsSystem>.Instance.SetInt("curGroupStep", curGroupStep, true);
        }

        guideData = new Dictionary<int, GuideGroup>();
    }

    public void SaveGuide()
    {
        Singleton<PlayerPrefsSystem>.Instance.SetInt("curGroupIndex", curGroupIndex, true);
        Singleton<PlayerPrefsSystem>.Instance.SetInt("curGroupStep", curGroupStep, true);
    }

    public void AddGuideData(int _groupIndex, GuideStep _stepData)
    {
        // Creates the group on first use, so IsContainsGuideGroup below never sees a missing key.
        if (!guideData.ContainsKey(_groupIndex))
        {
            guideData.Add(_groupIndex, new GuideGroup());
        }

        // Presence is matched on both the step's group field and its step number; a step whose
        // group field differs from the key is appended even when its step number repeats.
        if (!IsContainsGuideGroup(_groupIndex, _stepData))
        {
            guideData[_groupIndex].guideGroup.Add(_stepData);
        }
        else
        {
            for (int i = 0; i < guideData[_groupIndex].guideGroup.Count; i++)
            {
                if (guideData[_groupIndex].guideGroup[i].step == _stepData.step)
                {
                    // Replaces the first entry with the same step number, so re-registering a step
                    // updates it instead of duplicating it.
                    guideData[_groupIndex].guideGroup[i] = _stepData;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// 根据 第几组引导 和 第几步 返回单个数据
    /// </summary>
    /// <returns></returns>
    public GuideStep GetGuideStepByIndexAndStep(int _groupIndex, int _groupStep)
    {
        GuideGroup g;
        if (guideData.TryGetValue(_groupIndex, out g))
        {
            foreach (var a in g.guideGroup)
            {
                if (a.step == _groupStep)
                {
                    return a;
                }
            }
        }

        // Also returned when the group is unknown or has no entry with that step number.
        return null;
    }

    /// <summary>
    /// 执行这一步引导
    /// </summary>
    public void DoGuide()
    {
        Debug.LogError("curGroupIndex：" + curGroupIndex + "       curGroupStep：" + curGroupStep);
        // Closing first means a step that no longer exists leaves no guide view open.
        CloseGuideView();

        var guideStepData = GetGuideStepByIndexAndStep(curGroupIndex, curGroupStep);
        if (guideStepData != null)
        {
            OpenGuideView();
            // The position is saved only when a step was found and shown.
            SaveGuide();
        }
    }

    public bool IsContainsGuideGroup(int _groupIndex, GuideStep _guideStep)
    {
        // Throws if _groupIndex has no entry in guideData.
        foreach (var data in guideData[_groupIndex].guideGroup)
        {
            if (data.group == _guideStep.group && data.step == _guideStep.step)
            {
                return true;
            }
        }

        return false;
    }

    public void SetGuideDone(int _groupIndex, int _groupStep)
    {
        // A step is marked done only when the previous step is unregistered or already done; e.g.
        // step 3 stays open while a registered step 2 is unfinished. Step 1 looks for step 0.
        var preStepData = GetGuideStepByIndexAndStep(_groupIndex, _groupStep - 1);
        if (preStepData != null)
        {
            if (!preStepData.isDone)
                return;
        }

        // Every entry in the group with this step number is marked, and the group must exist in
        // guideData.
        foreach (var data in guideData[_groupIndex].guideGroup)
        {
            if (data.step == _groupStep)
            {
                data.isDone = true;
            }
        }
    }

    public void OpenGuideView()
    {
        // Any top UI other than these five is closed before the guide opens; those five stay
        // underneath it.
        if (Singleton<UIModel>.Instance.GetTopActiveUI().UIName != UIDefine.Name.MainGame &&
            Singleton<UIModel>.Instance.GetTopActiveUI().UIName != UIDefine.Name.Guide &&
            Singleton<UIModel>.Instance.GetTopActiveUI().UIName != UIDefine.Name.TiXian &&
            Singleton<UIModel>.Instance.GetTopActiveUI().UIName != UIDefine.Name.GetRedCoin &&
            Singleton<UIModel>.Instance.GetTopActiveUI().UIName != UIDefine.Name.GetCoinReward)
        {
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(Singleton<UIModel>.Instance.GetTopActiveUI()
                .UIName);
        }

        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {UIName = UIDefine.Name.Guide});
        isGuideShowing = true;
    }

    public void CloseGuideView()
    {
        Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Guide);
        // The flag is cleared right after the close signal is dispatched.
        isGuideShowing = false;
    }

    #region 几个设定条件的引导

    public void FirstGuideTrigger()
    {
        // Runs only while the player is in group 1 and before step 7; otherwise the first guide
        // counts as passed.
        if (curGroupIndex >= 2 || curGroupStep >= 7)
        {
            return;
        }

        // Restarts the first group from step 1 before showing it.
        curGroupIndex = 1;
        curGroupStep = 1;
        if (curGroupStep == 1 && curGroupIndex == 1)
        {
            DoGuide();
        }
    }

    public void SecondGuideTrigger()
    {
    }

    public void ThirdGuideTrigger()
    {
    }

    public void ForthGuideTrigger()
    {
    }

    #endregion
}

/// <summary>
/// One tutorial step: where it points, what it says, how the hand and text are offset, and whether
/// it is finished.
/// </summary>
public class GuideStep
{
    public int group;                //第几组操作
    public int step;                 //这组操作里的第几个指引
    public int triggerLevel;         //在第几个等级触发
    public bool isMandatory;         //是否可以强制
    public Transform obj;            //指向的物体
    public bool isEnd;               //是否关闭引导UI
    public Vector3 offset;           //引导手偏移的方向
    public Vector3 uiOffset;         //话语偏移的方向
    public string tip;               //话语
    public bool isDone;              //这步是否已经完成
    public Action callBack;          //回调
    public float tipYOffset;         //偏移高度

    public GuideStep(int _group, int _step, int _triggerLevel, bool _isMandatory, Transform _obj, bool _isEnd,
        Vector3 _offset, Vector3 _uioffset, string _tip, Action _callback, float _yoffset)
    {
        group = _group;
        step = _step;
        triggerLevel = _triggerLevel;
        isMandatory = _isMandatory;
        obj = _obj;
        isEnd = _isEnd;
        offset = _offset;
        uiOffset = _uioffset;
        tip = _tip;
        // Every new step starts unfinished regardless of the other arguments.
        isDone = false;
        callBack = _callback;
        tipYOffset = _yoffset;
    }
}

/// <summary>
/// Ordered list of steps for one group, as stored in GuideManager.guideData.
/// </summary>
public class GuideGroup
{
    public List<GuideStep> guideGroup;

    public GuideGroup()
    {
        guideGroup = new List<GuideStep>();
    }
}
