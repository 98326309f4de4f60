/*
 * Holds one ball's number and its X, Y, Z coordinates as a plain record. It is marked Serializable
 * so serializers that use that attribute can store and restore it.
 */
using com.bribevex.Common;
using strange.extensions.pool.api;
using strange.extensions.pool.impl;
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace com.bribevex.Context.Game.Ball
{
	#region 定义
    [Serializable]
    public class BallData
    {
        public int Num;
        public float X;
        public float Y;
        public float Z;
        public BallData(int num, float x, float y, float z)
        {
            Num = num;
            X = x;
            Y = y;
            Z = z;
        }
    }
	#endregion




}
