/*
 * Scrollable text box whose content is chosen by a MessageTextBoxType. The type is mapped to a
 * language id, and the localized string is split on '|' into segments. Each segment goes into one
 * of a fixed array of Text components, and any unused components are hidden. The content's
 * children are then stacked vertically again, so the layout follows which texts are shown.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    public class MessageTextBoxUIView : UIBaseUIView
    {
        public enum MessageTextBoxType
        {
            CenterCity,
            Warning,
            MingJiang_Warning,
            ZhuangJiaConster_Warning,
            BossMaQiNuo_Warning,
            TankZhiHuan,
            NvShen,
            JiFenDuiHuan,
            World,
            YuanShuai,
            ZhenYing,
            TeJiZhiHuan,
            FanJiZhan,
            BeiSai,
            KuaFuSai,
            ZhanDiRanking,
            TuanXiao,
            JiaLiNingGuiZeShuoMing,
            JiaLiNingChanLiangAdd,
            BattlefieldAdviser,
            QuartetForHegemony,
        }
        [AutoUIInject] public EventTriggerListener Quit;
        [AutoUIInject("Panel/Scroll View/Viewport/Content")] public RectTransform Content;
        [AutoUIInject("Panel/Scroll View/Viewport/Content/WarningTipText?", 0, 2)]
        public Text[] WarningTipTexts;

        /// <summary>
        /// SetText accepts only types that have an entry in this map. CenterCity, YuanShuai and
        /// ZhenYing share 44025, so those three types show the same text.
        /// </summary>
        public static Dictionary<MessageTextBoxType, int> LanguageIds = new Dictionary<MessageTextBoxType, int>()
        {
            {MessageTextBoxType.CenterCity, 44025},
            {MessageTextBoxType.Warning, 44007},
            {MessageTextBoxType.MingJiang_Warning, 44008},
            {MessageTextBoxType.ZhuangJiaConster_Warning, 44010},
            {MessageTextBoxType.BossMaQiNuo_Warning, 44009},
            {MessageTextBoxType.TankZhiHuan, 44011},
            {MessageTextBoxType.NvShen, 44015},
            {MessageTextBoxType.JiFenDuiHuan, 44012},
            {MessageTextBoxType.World, 44013},
            {MessageTextBoxType.YuanShuai, 44025},
            {MessageTextBoxType.ZhenYing, 44025},
            {MessageTextBoxType.TeJiZhiHuan, 44017},
            {MessageTextBoxType.FanJiZhan, 44022},
            {MessageTextBoxType.BeiSai, 44018},
            {MessageTextBoxType.KuaFuSai, 44019},
            { MessageTextBoxType.ZhanDiRanking,44023},
            { MessageTextBoxType.TuanXiao,44024},
            { MessageTextBoxType.JiaLiNingGuiZeShuoMing,44026},
            { MessageTextBoxType.JiaLiNingChanLiangAdd,44027},
            { MessageTextBoxType.BattlefieldAdviser,44028},
            { MessageTextBoxType.QuartetForHegemony,44033},
        };

        protected override void InitAfterShow()
        {
            base.InitAfterShow();

            // Slot 0 holds the type. If it is absent, Warning is used.
            MessageTextBoxType type = ShowParams.GetParam<MessageTextBoxType>(0, MessageTextBoxType.Warning);

            SetText(type);
        }

        public void SetText(MessageTextBoxType type)
        {
            // An unmapped type logs an error and returns before any text or layout is touched.
            if (!LanguageIds.ContainsKey(type))
            {
                LogManager.LogError($"LanguageIds not type: {type}  please add!!");
                return;
            }
            // For example, a localized string "A|B" gives two segments. With three Text slots,
            // slots 0 and 1 get "A" and "B" and stay active, while slot 2 is hidden.
            var contents = LanguageManager.ToContent(LanguageIds[type]).Split(new char[]{'|'});
            // The loop runs over the Text slots, not the segments. Segments beyond the number of
            // bound slots are therefore never shown.
            for (int i = 0; i < WarningTipTexts.Length; ++i)
            {
                if (i < contents.Length)
                    LanguageManager.SetText(WarningTipTexts[i],contents[i]);
                GameObjectHelper.SetActiveSilent(WarningTipTexts[i].gameObject, i < contents.Length);
            }

            // Runs only after every text has been set and shown or hidden.
            RectTransformHelper.SortChildrenPositionVertically(Content, true, 0f, 0f, 0f, 0f, true);
        }
    }
}
