using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 滚动列表里的一个元素：记下它显示的数据序号、元素类型序号、所属的列表和实例化它的加载器
    /// </summary>
    public class UIContentElement : MonoBehaviour
    {
        /// <summary> 当前显示的数据序号 </summary>
        public int DataIndex { get; set; }

        /// <summary> 元素类型序号（多预设列表的预设序号 / 地图列表的位置序号），普通列表为 0 </summary>
        public int ElementIndex { get; set; }

        /// <summary> 所属的列表 </summary>
        public UIScrollViewContent Content { get; set; }

        /// <summary> 实例化本元素的加载器，销毁元素时放下 </summary>
        public RInstancePrefabLoader Loader { get; set; }
    }
}
