using System;
using UnityEngine;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    public static class MathUtils
    {
        public const short ShortInvalid = -1;
        public const int IntOne = 1;
        public const int IntInvalid = -1;
        public const int IntMaxValue = int.MaxValue;
        public const int IntZero = 0;
        public const int IntTen = 10;
        public const long IntThousand = 1000;
        public const uint UIntInvalid = uint.MaxValue;
        public const uint UIntZero = 0;
        public const long LongInvalid = -1L;
        public const long LongZero = 0L;
        public const ulong ULongInvalid = UInt64.MaxValue;
        public const ulong ULongZero = 0;
        public const float FloatOne = 1.0f;
        public const float FloatMinusOne = -1.0f;
        public const float FloatInvalid = -1.0f;
        public const float FloatZero = 0.0f;
        public const float FloatHalf = 0.5f;
        public const float FloatOnePercent = 0.01f;
        public const float FloatOneQianPercent = 0.001f;
        public const float FloatOneWanPercent = 0.0001f;
        public const double DoubleInvalid = -1.0d;
        public const double DoubleZero = 0.0d;
        public const int True = 1;
        public const int False = 0;

        public const long BytesPerKb = 1024;
        public const long KbPerMb = 1024;
        public const long BytesPerMb = BytesPerKb * KbPerMb;// 1024 * 1024;

        public const float KbPerByte = 1.000000f / BytesPerKb;
        public const float MbPerKb = 1.000000f / KbPerMb;
        public const float MbPerByte = 1.000000f / BytesPerMb;
        /// <summary>
        /// 圆周角度数
        /// </summary>
        public const float CircleDegree = 360;

        /// <summary>
        /// 半圆角度数
        /// </summary>
        public const float HalfCircleDegree = 180;

        /// <summary>
        /// 获取某位上的信息
        /// </summary>
        /// <param name="src"></param>
        /// <param name="mask"></param>
        /// <returns></returns>
        public static int GetIntSomeBit(int src, int mask)
        {
            return (src >> mask) & 1;
        }

        /// <summary>
        /// 设置某位的信息
        /// </summary>
        /// <param name="src"></param>
        /// <param name="mask"></param>
        /// <param name="flag"></param>
        /// <returns></returns>
        public static int SetIntSomeBit(ref int src, int mask, bool flag)
        {
            return flag == false ? src = src & ~(1 << mask) : src = src | (1 << mask);
        }

        /// <summary>
        /// 判断两个double值是否相等
        /// </summary>
        /// <param name="sdouble"></param>
        /// <param name="ddouble"></param>
        /// <returns></returns>
        public static bool IsEqual(this double sdouble, double ddouble)
        {
            return sdouble - ddouble <= Mathf.Epsilon && sdouble - ddouble >= -Mathf.Epsilon;
        }
        
        /// <summary>
        /// 判断两个float值是否相等
        /// </summary>
        /// <param name="sfloat"></param>
        /// <param name="dfloat"></param>
        /// <returns></returns>
        public static bool IsEqual(this float sfloat, float dfloat)
        {
            return sfloat - dfloat <= Mathf.Epsilon && sfloat - dfloat >= -Mathf.Epsilon;
        }
        
        /// <summary>
        /// int转bool类型
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IntToBool(this int value)
        {
            return value == MathUtils.True;
        }

        /// <summary>
        /// bool类型转int
        /// </summary>
        /// <param name="value"></param>
        public static int BoolToInt(this bool value)
        {
            return value == true ? MathUtils.True : MathUtils.False;
        }
        
        /// <summary>
        /// string类型转float
        /// </summary>
        /// <param name="value"></param>
        public static float StringToFloat(this string value)
        {
            return Convert.ToSingle(value);
        }

        /// <summary>
        /// 随机返回浮点值
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static float Random(float min, float max)
        {
            return UnityEngine.Random.Range(min, max);
        }

        /// <summary>
        /// 随机返回整数
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static int Random(int min, int max)
        {
            return UnityEngine.Random.Range(min, max);
        }

        /// <summary>
        /// 从一个List中随机返回一个数据
        /// </summary>
        /// <param name="values"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T Random<T>(List<T> values)
        {
            return values == null || values.Count <= 0 ? default(T) : values[Random(0, values.Count)];
        }
        
        /// <summary>
        /// 从一个List中随机返回Count个数据
        /// </summary>
        /// <param name="values"></param>
        /// <param name="count"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static List<T> Random<T>(List<T> values, int count)
        {
            if (values == null || count <= 0 || values.Count <= 0 || values.Count < count)
            {
                return values;
            }

            var list = new List<T>();
            values = new List<T>(values);
            
            while (list.Count < count)
            {
                var index = Random(0, values.Count);
                list.Add(values[index]);
                values.RemoveAt(index);
            }
            
            return list;
        }
        
        /// <summary>
        /// 从参数中随机返回一个数据
        /// </summary>
        /// <param name="values"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T Random<T>(params T[] values)
        {
            return values == null || values.Length == 0 ? default(T) : values[Random(0, values.Length)];
        }

        /// <summary>
        /// 从数组中返回一个随机数
        /// </summary>
        /// <param name="ranges"></param>
        /// <returns></returns>
        public static float Random(Vector2[] ranges)
        {
            if (ranges == null || ranges.Length == 0)
            {
                return 0;
            }

            var index = Random(0, ranges.Length);

            return Random(ranges[index].x, ranges[index].y);
        }

        /// <summary>
        /// 根据两个short值预测加法是否会溢出
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool IsShortAddOverflow(this short a, short b)
        {
            short c = (short)(a + b);
            return (a ^ b) >= 0 && (a ^ c) < 0;
        }

        /// <summary>
        /// 返回一个不会溢出的short值(上限：short.MaxValue， 下限: short.MinValue)
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static short SafeAddShort(this short a, short b)
        {
            return !IsShortAddOverflow(a, b) ? (short)(a + b) : (a < 0 ? short.MinValue : short.MaxValue);
        }

        /// <summary>
        /// 根据两个int值预测加法是否会溢出
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool IsIntAddOverflow(this int a, int b)
        {
            int c = a + b;
            return (a ^ b) >= 0 && (a ^ c) < 0;
        }

        /// <summary>
        /// 返回一个不会溢出的int值(上限：int.MaxValue， 下限: int.MinValue)
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static int SafeAddInt(this int a, int b)
        {
            return !IsIntAddOverflow(a, b) ? (a + b) : (a < 0 ? int.MinValue : IntMaxValue);
        }

        /// <summary>
        /// 根据两个long值预测加法是否会溢出
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool IsLongAddOverflow(this long a, long b)
        {
            long c = a + b;
            return (a ^ b) >= 0 && (a ^ c) < 0;
        }

        /// <summary>
        /// 返回一个不会溢出的long值(上限：long.MaxValue， 下限: long.MinValue)
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static long SafeAddLong(this long a, long b)
        {
            return !IsLongAddOverflow(a, b) ? (a + b) : (a < 0 ? long.MinValue : long.MaxValue);
        }

        /// <summary>
        /// 安全除法，防止除以0的情况
        /// </summary>
        /// <param name="numerator"></param>
        /// <param name="denominator"></param>
        /// <returns></returns>
        public static int SafeDivideInt(this int numerator, int denominator)
        {
            return denominator != IntZero ? numerator / denominator : IntZero;
        }

        /// <summary>
        /// 安全除法，防止除以0的情况
        /// </summary>
        /// <param name="numerator"></param>
        /// <param name="denominator"></param>
        /// <returns></returns>
        public static long SafeDivideLong(this long numerator, long denominator)
        {
            return denominator != LongZero ? numerator / denominator : LongZero;
        }

        /// <summary>
        /// 安全除法，防止除以0的情况
        /// </summary>
        /// <param name="numerator"></param>
        /// <param name="denominator"></param>
        /// <returns></returns>
        public static float SafeDivideFloat(this float numerator, float denominator)
        {
            return !IsEqual(denominator, FloatZero) ? numerator / denominator : FloatZero;
        }

        /// <summary>
        /// 安全除法，防止除以0的情况
        /// </summary>
        /// <param name="numerator"></param>
        /// <param name="denominator"></param>
        /// <returns></returns>
        public static double SafeDivideDouble(this double numerator, double denominator)
        {
            return !IsEqual(denominator, DoubleZero) ? numerator / denominator : DoubleZero;
        }

        /// <summary>
        /// 获取不大于最大值且不小于最小值的数
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="left">左区间</param>
        /// <param name="right">右区间</param>
        /// <returns></returns>
        public static float MinMax(this float value, float left, float right)
        {
            var min = left < right ? left : right;
            var max = left < right ? right : left;

            return Math.Min(Math.Max(value, min), max);
        }

        /// <summary>
        /// 获取不大于最大值且不小于最小值的数
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="left">左区间</param>
        /// <param name="right">右区间</param>
        /// <returns></returns>
        public static long MinMax(this long value, long left, long right)
        {
            var min = left < right ? left : right;
            var max = left < right ? right : left;

            if (value < min)
            {
                value = min;
            }
            if (value > max)
            {
                value = max;
            }

            return value;
        }
        
        /// <summary>
        /// 获取不大于最大值且不小于最小值的数
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="left">左区间</param>
        /// <param name="right">右区间</param>
        /// <returns></returns>
        public static int MinMax(this int value, int left, int right)
        {
            return (int)MinMax((long)value, left, right);
        }

        /// <summary>
        /// 保留具体小数数量
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="precision">保留位数</param>
        /// <returns></returns>
        public static float HoldPrecision(this float value, int precision)
        {
            return (float)Math.Round(value, precision);
        }

        /// <summary>
        /// 保留具体小数数量
        /// </summary>
        /// <param name="value"></param>
        /// <param name="precision"></param>
        /// <returns></returns>
        public static Vector2 HoldPrecision(this Vector2 value, int precision)
        {
            return new Vector2(value.x.HoldPrecision(precision), value.y.HoldPrecision(precision));
        }

        /// <summary>
        /// 保留具体小数数量
        /// </summary>
        /// <param name="value"></param>
        /// <param name="precision"></param>
        /// <returns></returns>
        public static Vector3 HoldPrecision(this Vector3 value, int precision)
        {
            return new Vector3(value.x.HoldPrecision(precision), value.y.HoldPrecision(precision)
                , value.z.HoldPrecision(precision));
        }

        /// <summary>
        /// 保留具体小数数量
        /// </summary>
        /// <param name="value"></param>
        /// <param name="precision"></param>
        /// <returns></returns>
        public static Vector4 HoldPrecision(this Vector4 value, int precision)
        {
            return new Vector4(value.x.HoldPrecision(precision), value.y.HoldPrecision(precision)
                , value.z.HoldPrecision(precision), value.w.HoldPrecision(precision));
        }

        /// <summary>
        /// 指定区间
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="leftValue">左区间</param>
        /// <param name="rightValue">右区间</param>
        /// <returns></returns>
        public static bool IsBetweenTwo(this float value, float leftValue, float rightValue)
        {
            if (IsEqual(value, leftValue) || IsEqual(value, rightValue))
            {
                return true;
            }

            return (value - leftValue) > 0 ^ (value - rightValue) > 0;
        }

        /// <summary>
        /// 用于判断奇偶的函数
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public static bool IsOdd(int n)
        {
            return Convert.ToBoolean(n & 1);
        }

        /// <summary>
        /// 获取一个浮点数在指定角度下的Sin值
        /// </summary>
        /// <param name="value"></param>
        /// <param name="angle"></param>
        /// <returns></returns>
        public static float Sin(this float value, float angle)
        {
            var radian = Math.PI * angle / 180;

            return (float) (value * Math.Sin(radian));
        }

        /// <summary>
        /// 获取一个浮点数在指定角度下的Cos值
        /// </summary>
        /// <param name="value"></param>
        /// <param name="angle"></param>
        /// <returns></returns>
        public static float Cos(this float value, float angle)
        {
            var radian = Math.PI * angle / 180;

            return (float) (value * Math.Cos(radian));
        }

        /// <summary>
        /// 获取起始和结束位置直线的角度
        /// </summary>
        /// <param name="startPos"></param>
        /// <param name="endPos"></param>
        /// <returns></returns>
        public static double AngleOfPoint(this Vector2 startPos, Vector2 endPos)
        {
            double dx = endPos.x - startPos.x;
            double dy = endPos.y - startPos.y;

            return Math.Atan2(dy, dx) * 180 / Math.PI;
        }
    }
}
