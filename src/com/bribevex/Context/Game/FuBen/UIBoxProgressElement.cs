/*
 * A UI element showing a box sprite, a text label and an optional effect, all refreshed together
 * by Refresh.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.FuBen
{
    public class UIBoxProgressElement : AutoInjectUI
    {
        [AutoUIInject()]
        public Image Box;
        [AutoUIInject(nameof(Box))]
        public EventTriggerListener Click;
        [AutoUIInject()]
        public Text Count;

        [AutoUIInject("UIFX_ChouKa_BaoXiang_1")]
        public GameObject ZhaoMuJiFenEffect;


        public void Refresh(SpriteId boxSpriteId, bool isShowEffect, string showText, Action clickBox)
        {
            // Each call replaces the delegate, so only the latest clickBox action runs on a click.
            Click.OnClickDelegate = (GameObject go, UnityEngine.EventSystems.PointerEventData data) => { clickBox(); };
            Box.SetSprite(boxSpriteId);
            Count.text = showText;

            // AutoSet runs only when the effect is shown.
            ZhaoMuJiFenEffect.SetActiveSilent(isShowEffect);
            if (isShowEffect)
            {
                ZhaoMuJiFenEffect.GetComponent<SetOrderInLayerComponent>().AutoSet();
            }
        }
    }
}
