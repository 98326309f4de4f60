/*
 * Holds the injected icon, border, text and join-button fields of a top notice entry; InitUiInfo
 * writes only the content text, and the other fields are left to callers.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    public class TopNoticeElementView : AutoInjectUI
    {
        [AutoUIInject()]
        public Image img_icon;

        [AutoUIInject()]
        public Image img_border;

        [AutoUIInject()]
        public Image img_zhenYing;

        [AutoUIInject()]
        public Text  txt_name;

        [AutoUIInject()]
        public Text  txt_vip;

        [AutoUIInject()]
        public Text  txt_content;

        [AutoUIInject()]
        public EventTriggerListener JionButton;

        public void InitUiInfo(string conent)
        {
            txt_content.text = conent;
        }

    }
}
