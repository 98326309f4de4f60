/*
 * Stores world-map building positions as JsonData, copied from RectTransform anchored positions by
 * Init.
 */
using System;
using UnityEngine;

namespace com.bribevex.Common
{
    [Serializable]
    public class WorldMapBuildingPosConfig : JsonData
    {
        public Vector2[] WorldMapBuildingPositions;
        /// <summary>
        /// Skips rects[0], so n rects give n-1 positions; for example, 4 rects fill slots 0 to 2
        /// from rects 1 to 3.
        /// </summary>
        public void Init(RectTransform[] rects)
        {
            WorldMapBuildingPositions = new Vector2[rects.Length - 1];
            for (int i = 1; i < rects.Length; i++)
            {
                WorldMapBuildingPositions[i - 1] = rects[i].anchoredPosition;
            }
        }
    }
}
