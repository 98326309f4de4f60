/*
 * Draws one guide step over the screen. It reads the current step from GuideManager and passes a
 * rectangle around the step's target to the MaskNormal material. It then places a tap area and a
 * pulsing hand on the target and shows the step's tip. A tap runs the step's callback, advances
 * GuideManager to the next step and asks it to guide again. Hiding the view saves guide progress.
 */
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;
using strange.extensions.mediation.impl;
using DG.Tweening;
using com.bribevex.SDK;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class GuideUIView : NewerRedCoinBaseUIView
    {
        [AutoUIInject("MaskNormal")]
        public Transform MaskNormal;

        [AutoUIInject("MaskSpecial")]
        public Transform MaskSpecial;

        [AutoUIInject("Tip")]
        public GameObject Tip;

        [AutoUIInject("Tip/TipText")]
        public LinkImageText TipText;

        [AutoUIInject("Click")]
        public Transform ClickTrans;
        [AutoUIInject("Click")]
        public EventTriggerListener Click;

        [AutoUIInject("Hand")]
        public Transform Hand;
        [AutoUIInject("JianTou")]
        public Transform JianTou;

        [AutoUIInject("TestPos")]
        public Transform TestPos;

        private Vector4 guidePos;
        private Vector3 contentSize;
        private GuideStep guideData;
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Init();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // curGroupIndex and curGroupStep must name an existing step when the view opens, since
            // guideData is read below without a null check.
            guideData = Singleton<GuideManager>.Instance.GetGuideStepByIndexAndStep(Singleton<GuideManager>.Instance.curGroupIndex, Singleton<GuideManager>.Instance.curGroupStep);

            TipText.text = guideData.tip;
            GameObjectHelper.SetActiveSilent(Tip, true);
            Tip.transform.localPosition = new Vector3(0, 390, 0);

            Vector2 testPos;
            // The target's world position goes to screen space through the UI camera, then to a
            // local point in MaskNormal's rectangle, which is the space of the vector given to the
            // material.
            Vector3 towerPos = Singleton<UIModel>.Instance.UI2DCamera.WorldToScreenPoint(guideData.obj.position);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(MaskNormal.GetComponent<RectTransform>(), towerPos, Singleton<UIModel>.Instance.UI2DCamera, out testPos);
            // The vector packs x plus offset.x, y, width plus 35, and height plus 30 plus
            // offset.y. A 200 by 80 target with zero offsets gives (x, y, 235, 110).
            guidePos = new Vector4(testPos.x+ guideData.offset.x, testPos.y, guideData.obj.transform.GetComponent<RectTransform>().rect.width + 35, guideData.obj.transform.GetComponent<RectTransform>().rect.height + 30+ guideData.offset.y);
            MaskNormal.GetComponent<Image>().material.SetVector("_Origin", guidePos);
            // The tap area is 50 wider than the target and offset.y taller, so the same target
            // gives 250 by 80.
            ClickTrans.GetComponent<RectTransform>().sizeDelta= new Vector2(guideData.obj.transform.GetComponent<RectTransform>().rect.width+50, guideData.obj.transform.GetComponent<RectTransform>().rect.height + guideData.offset.y);

            GameObjectHelper.SetActiveSilent(ClickTrans.gameObject, true);
            GameObjectHelper.SetActiveSilent(MaskSpecial.gameObject, false);
            GameObjectHelper.SetActiveSilent(MaskNormal.gameObject, true);

            Hand.position = guideData.obj.position + guideData.uiOffset;
            // Subtracting uiOffset again puts the tap area on the target itself, while the hand
            // stays offset from it.
            ClickTrans.position = Hand.position - guideData.uiOffset;
            Tip.transform.position = new Vector3(100f, Hand.position.y- guideData.tipYOffset, Hand.position.z);

            // HandBigger and HandSmaller start each other on completion, so the hand pulses
            // between scale 1 and 0.8 once a second with no end condition.
            HandBigger();

        }

        
        private void HandBigger()
        {
            Hand.DOScale(new Vector3(1, 1, 1), 0.5f).OnComplete(() => {
                HandSmaller();
            });
        }

        private void HandSmaller()
        {
            Hand.DOScale(new Vector3(0.8f, 0.8f, 1), 0.5f).OnComplete(() => {
                HandBigger();
            });
        }
        private void HandYMove()
        {
            Hand.DOLocalMoveY(-160f,1).SetLoops(10*60);
        }
        private void JianTouYDownMove()
        {
            JianTou.DOScale(new Vector3(1, 1, 1), 0.5f).OnComplete(() => {
                JianTouYUpMove();
            });
        }

        private void JianTouYUpMove()
        {
            JianTou.DOScale(new Vector3(0.9f, 0.9f,1), 0.5f).OnComplete(() => {
                JianTouYDownMove();
            });
        }

        public void ClickEvent()
        {
            // The callback runs before the step index advances, and steps without a callback only
            // advance.
            if(guideData.callBack!=null)
                guideData.callBack();
            Singleton<GuideManager>.Instance.curGroupStep++;
            Singleton<GuideManager>.Instance.CloseGuideView();
            // DoGuide runs after the current view has been asked to close, with curGroupStep
            // already pointing at the next step.
            Singleton<GuideManager>.Instance.DoGuide();
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Saving on hide stores the curGroupStep that ClickEvent advanced.
            Singleton<GuideManager>.Instance.SaveGuide();
        }
    }

}
