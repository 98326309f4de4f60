/*
 * Day cell in the sign-in panel. SignedState greys the cell and shows its signed mark,
 * NotSignState restores the cell's colour and hides the mark, and Hide deactivates the whole cell.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Ball
{
    public class IdiomQianDaoElementView : UIElementView
    {
        [AutoUIInject("imgSigned")] public Image imgSigned;
        public IdiomQianDaoElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
        }

        public void SignedState()
        {
            RectTransformHelper.MakeGrey(RectTransform, true);
            GameObjectHelper.SetActiveSilent(imgSigned.gameObject, true);
            // Keeps the signed mark in colour while the cell around it is grey, so it must run
            // after the cell is greyed.
            RectTransformHelper.MakeGrey(imgSigned.GetComponent<RectTransform>(), false);
        }

        public void NotSignState()
        {
            RectTransformHelper.MakeGrey(RectTransform,false);
            GameObjectHelper.SetActiveSilent(imgSigned.gameObject, false);
        }

        public void Hide()
        {
            GameObjectHelper.SetActiveSilent(RectTransform.gameObject, false);
        }
    }
}
