/*
 * Works out, from the current screen size against a 1080x1920 design, the screen's aspect ratio,
 * the UI camera viewport, the canvas match value and whether the screen counts as notched. Every
 * property calls Refresh first. Refresh recomputes only when Screen.width or Screen.height has
 * changed since the last call, so reads are cheap and still follow resolution or orientation
 * changes.
 */
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 屏幕设备：按当前屏幕与设计分辨率（竖屏1080x1920）计算UI相机区域、画布匹配方式和刘海屏适配参数
    /// </summary>
    public class ScreenDevice
    {
        /// <summary>
        /// 设计分辨率的短边、长边
        /// </summary>
        public const float DesignShortSide = 1080f;
        public const float DesignLongSide = 1920f;

        /// <summary>
        /// 长宽比超过18:9的屏幕视为刘海屏
        /// </summary>
        public const float NotchScreenRatio = 2f;

        /// <summary>
        /// -1 never matches a real size, so the first Refresh always computes.
        /// </summary>
        private int _width = -1;
        private int _height = -1;

        private float _screenRatio;
        private Rect _cameraRect;
        private float _matchWidthOrHeight;
        private bool _isNotchInScreen;

        /// <summary>
        /// 当前屏幕分辨率（像素）
        /// </summary>
        public Vector2 CurrentResolution
        {
            get
            {
                Refresh();
                return new Vector2(_width, _height);
            }
        }

        /// <summary>
        /// 是否横屏
        /// </summary>
        public bool IsLandscape
        {
            get
            {
                Refresh();
                return _width > _height;
            }
        }

        /// <summary>
        /// 设计分辨率的长宽比（长边/短边）
        /// </summary>
        public float DesignRatio
        {
            // 1920 / 1080 ≈ 1.778.
            get { return DesignLongSide / DesignShortSide; }
        }

        /// <summary>
        /// 屏幕的长宽比（长边/短边）
        /// </summary>
        public float ScreenRatio
        {
            get
            {
                Refresh();
                return _screenRatio;
            }
        }

        /// <summary>
        /// 屏幕长宽比与设计长宽比之差：屏幕越狭长越大，比设计更宽时为负
        /// </summary>
        public float ScreenRatioDiff
        {
            // Example: a 1080x2400 screen gives 2.222 - 1.778 ≈ 0.444.
            get { return ScreenRatio - DesignRatio; }
        }

        /// <summary>
        /// 屏幕比设计分辨率更宽（如平板），超出了设计的比例
        /// </summary>
        public bool IsOverScale
        {
            get { return ScreenRatio < DesignRatio; }
        }

        /// <summary>
        /// 是否刘海屏：安全区小于整个屏幕，或屏幕比18:9更狭长
        /// </summary>
        public bool IsNotchInScreen
        {
            get
            {
                Refresh();
                return _isNotchInScreen;
            }
        }

        /// <summary>
        /// UI相机的视口：比设计更宽的屏幕左右留黑边，保持设计比例；否则铺满
        /// </summary>
        public Rect CameraRect
        {
            get
            {
                Refresh();
                return _cameraRect;
            }
        }

        /// <summary>
        /// 画布缩放的匹配方式：0按宽度匹配（狭长屏），1按高度匹配（宽屏）
        /// </summary>
        public float MatchWidthOrHeight
        {
            get
            {
                Refresh();
                return _matchWidthOrHeight;
            }
        }

        /// <summary>
        /// 屏幕尺寸改变时重新计算
        /// </summary>
        public void Refresh()
        {
            int width = Screen.width;
            int height = Screen.height;
            if (width == _width && height == _height)
            {
                return;
            }
            _width = width;
            _height = height;

            float longSide = Mathf.Max(width, height);
            // The short side is at least 1, so a screen reporting a zero side cannot cause a
            // division by zero.
            float shortSide = Mathf.Max(1, Mathf.Min(width, height));
            _screenRatio = longSide / shortSide;

            bool isLandscape = width > height;
            bool isOverScale = _screenRatio < DesignRatio;

            if (isOverScale)
            {
                // 屏幕更宽：沿宽边方向裁到设计比例，居中
                if (isLandscape)
                {
                    // Example, landscape 2048x1536: the ratio 1.333 is below 1.778, and heightRate
                    // = (2048 / 1.778) / 1536 = 0.75. The viewport is full width and 75% high,
                    // starting at y = 0.125.
                    float heightRate = (width / DesignRatio) / height;
                    _cameraRect = new Rect(0f, (1f - heightRate) * 0.5f, 1f, heightRate);
                }
                else
                {
                    // Example, portrait 1536x2048: widthRate = (2048 / 1.778) / 1536 = 0.75. The
                    // viewport is 75% wide starting at x = 0.125, at full height.
                    float widthRate = (height / DesignRatio) / width;
                    _cameraRect = new Rect((1f - widthRate) * 0.5f, 0f, widthRate, 1f);
                }
            }
            else
            {
                _cameraRect = new Rect(0f, 0f, 1f, 1f);
            }

            // 竖屏时狭长屏按宽度匹配；横屏时狭长屏按高度匹配
            bool isNarrow = !isOverScale;
            // In landscape the values flip: narrow screens get 1 and wide screens get 0.
            if (isLandscape)
            {
                _matchWidthOrHeight = isNarrow ? 1f : 0f;
            }
            else
            {
                _matchWidthOrHeight = isNarrow ? 0f : 1f;
            }

            Rect safeArea = Screen.safeArea;
            bool isSafeAreaSmaller = safeArea.width < width || safeArea.height < height;
            // Example: a 1080x2400 screen with a full safe area has a ratio of 2.222 > 2, so it
            // still counts as notched.
            _isNotchInScreen = isSafeAreaSmaller || _screenRatio > NotchScreenRatio;
        }
    }
}
