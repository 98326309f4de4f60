/*
 * Sets a two-part scene background from one SpriteId: the given id goes to the left image and the
 * next enum value goes to the right.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    public class SceneBackgroundElementView : AutoInjectUI
    {
        [AutoUIInject()]
        public Image BackgroundLeft;

        [AutoUIInject()]
        public Image BackgroundRight;

        public void SetBackground(SpriteId spriteId)
        {
            SpriteId leftSpriteId = spriteId;
            // Example: a left id with value n pairs with n+1 on the right. Each half is set only
            // if its value is a defined SpriteId, so an undefined half leaves that image
            // unchanged.
            SpriteId rightSpriteId = spriteId + 1;

            if (leftSpriteId.IsEnumDefined())
            {
                RSpriteLoader.SetSprite(BackgroundLeft, leftSpriteId);
            }

            if (rightSpriteId.IsEnumDefined())
            {
                RSpriteLoader.SetSprite(BackgroundRight, rightSpriteId);
            }
        }
    }
}
