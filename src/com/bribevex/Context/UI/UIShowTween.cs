/*
 * Declares no members of its own, so it behaves exactly as TweenBase.
 */
using com.bribevex.SDK;
using DG.Tweening;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    public class UIShowTween : TweenBase
    {
    }
}
