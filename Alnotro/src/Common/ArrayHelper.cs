/*
 * Extension methods on arrays that sort in place, filter, project and pick the largest or smallest
 * element, each by a key or predicate the caller supplies. The sorts are exchange sorts: each
 * index pair i < j is compared once by key and swapped when out of order, so they make O(n²) key
 * calls. Equal keys can change order, e.g. keys [2a,2b,1] end as [1,2b,2a].
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public static class ArrayHelper
    {
        /// <summary>
        /// 进行数组的排序
        /// </summary>
        /// <typeparam name="T">数组的类型</typeparam>
        /// <typeparam name="Q"> 比较类型（排序的依据）</typeparam>
        /// <param name="array">目标数组</param>
        /// <param name="handler">指定数组进行比较的参数并返回</param>
        public static void OrderBy<T, Q>(this T[] array, Func<T, Q> handler) where Q : IComparable
        {
            // Example with keys [3,1,2]: at i=0, 3 and 1 swap, giving [1,3,2]; at i=1, 3 and 2
            // swap, giving [1,2,3]. After pass i, position i holds the smallest remaining key.
            for (int i = 0; i < array.Length - 1; i++)
            {
                for (int j = i + 1; j < array.Length; j++)
                {
                    //比较使用lambda传入的值 使用相应的值进行运算
                    if (handler(array[i]).CompareTo(handler(array[j])) > 0)
                    {
                        T tmp = array[i];
                        array[i] = array[j];
                        array[j] = tmp;
                    }
                }
            }
        }

        //倒序
        public static void OrderByDescending<T, Q>(this T[] array, Func<T, Q> handler) where Q : IComparable
        {
            // Same scheme with the comparison reversed, so after pass i, position i holds the
            // largest remaining key.
            for (int i = 0; i < array.Length - 1; i++)
            {
                for (int j = i + 1; j < array.Length; j++)
                {
                    //比较使用lambda传入的值 使用相应的值进行运算
                    if (handler(array[i]).CompareTo(handler(array[j])) < 0)
                    {
                        T tmp = array[i];
                        array[i] = array[j];
                        array[j] = tmp;
                    }
                }
            }
        }

        public static T[] FindAll<T>(this T[] array, Func<T, bool> condition)
        {
            // The list is sized for the case where every element matches; an empty array gives an
            // empty array.
            List<T> list = new List<T>(array.Length);
            for (int i = 0; i < array.Length; i++)
            {
                if (condition(array[i]))
                {
                    list.Add(array[i]);
                }
            }
            return list.ToArray();
        }

        //选择
        public static Q[] Select<T, Q>(this T[] array, Func<T, Q> handler)
        {
            Q[] temp = new Q[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                temp[i] = handler(array[i]);
            }
            return temp;
        }

        //最大值
        public static T GetMax<T, Q>(this T[] array, Func<T, Q> condition) where Q : IComparable
        {
            // Needs at least one element: an empty array throws IndexOutOfRangeException here. On
            // ties the earlier element is kept, because only a strictly greater key replaces it.
            T temp = array[0];
            for (int i = 1; i < array.Length; i++)
            {
                if (condition(temp).CompareTo(condition(array[i])) < 0)
                {
                    temp = array[i];
                }
            }
            return temp;
        }

        //最小值
        public static T GetMin<T, Q>(this T[] array, Func<T, Q> condition) where Q : IComparable
        {
            // Same as GetMax with the comparison flipped: an empty array throws, and the first of
            // equal smallest keys is returned.
            T temp = array[0];
            for (int i = 1; i < array.Length; i++)
            {
                if (condition(temp).CompareTo(condition(array[i])) > 0)
                {
                    temp = array[i];
                }
            }
            return temp;
        }
    }
}
