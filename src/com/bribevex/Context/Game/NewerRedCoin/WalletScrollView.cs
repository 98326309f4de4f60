/*
 * Scroll list for the wallet withdrawal rows. Refresh stores the owning wallet view and rebuilds
 * the list. There is one element per walletCashData entry, and each element is passed that view
 * and a one-based index.
 */
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class WalletScrollView : UIScrollElementView
    {
        private WalletUIView walletUIView;

        public WalletScrollView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {

        }

        public void Refresh(WalletUIView _walletUIView)
        {
            // This is stored before InitUIWrapContent because OnInitializeElement passes it to
            // each row.
            this.walletUIView = _walletUIView;
            InitUIWrapContent(null, false);
        }

        public override string GetElementPrefabResourcePath()
        {
            return PathUtils.WalletElementPath;
        }

        public override int ElementCount()
        {
            // The count matches walletCashData, so each row's one-based index minus one is a valid
            // entry.
            return Singleton<NewerRedCoinModel>.Instance.walletCashData.Count;
        }

        public override void OnInitializeElement(GameObject go, int dataIndex)
        {
            base.OnInitializeElement(go, dataIndex);
            AutoInjectUI.TouchAutoInjectUI<WalletElement>(go).Refresh(walletUIView, dataIndex + 1);
        }
    }
}
