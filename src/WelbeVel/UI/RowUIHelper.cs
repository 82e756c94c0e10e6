using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using UnityEngine.Events;

namespace WelbeVel.UI
{
    [Serializable]
    public class IndexChangedEvent : UnityEvent<int> { }

    [Serializable]
    public class SelectionChangedEvent : UnityEvent<object> { }

    /// <summary>
    /// Stacks row prefabs vertically inside a ScrollRect's content. Every row is assumed to be as
    /// tall as the template.
    /// </summary>
    public static class RowHelper
    {
        /// <summary>
        /// Creates new rows and fill then in the list you must override and return this list for othe referencies
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rowObject"></param>
        /// <param name="totalRows"></param>
        /// <param name="scrollRect"></param>
        /// <param name="rowBackGroundColors"></param>
        /// <param name="setActive"></param>
        /// <returns></returns>
        public static List<T> CreateRows<T>(T rowObject, int totalRows, ScrollRect scrollRect, Color[] rowBackGroundColors = null, bool setActive = true) where T : RowItem
        {
            List<T> newList = new List<T>();
            // Row height comes from the template's RectTransform and is used as the spacing
            // between rows.
            float objHeight = rowObject.GetComponent<RectTransform>().rect.height;

            // Content height fits all rows, e.g. 5 rows of 40 units gives 200.
            scrollRect.content.GetComponent<RectTransform>().sizeDelta = new Vector2(0, objHeight * totalRows);

            for (int i = 0; i < totalRows; i++)
            {
                T row = CreateRow(rowObject, objHeight, i, scrollRect, rowBackGroundColors);
                row.gameObject.SetActive(setActive);

                newList.Add(row);
            }

            return newList;
        }

        /// <summary>
        /// Creates new row and fill then in the list you must override and return this list for othe referencies
        /// from 01 10 2016
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rowObject"></param>
        /// <param name="rowlist"></param>
        /// <param name="index"></param>
        /// <param name="scrollRect"></param>
        /// <param name="rowBackGroundColors"></param>
        /// <returns></returns>
        public static T CreateRowsIfNotExist<T>(T rowObject, ref List<T> rowlist, int index, ScrollRect scrollRect, Color[] rowBackGroundColors = null) where T : RowItem
        {
            if (rowlist == null)
            {
                rowlist = new List<T>();
            }

            // Reuses an existing row and reactivates it, without resizing the content.
            if (index < rowlist.Count)
            {
                rowlist[index].gameObject.SetActive(true);
                return rowlist[index];
            }

            float objHeight = rowObject.GetComponent<RectTransform>().rect.height;
            // Content grows to hold index+1 rows. Missing rows are filled in so the list stays
            // contiguous, e.g. with count 2 and index 4, rows 2, 3 and 4 are created.
            scrollRect.content.GetComponent<RectTransform>().sizeDelta = new Vector2(0, objHeight * (index + 1));

            for (int i = rowlist.Count; i < index + 1; i++)
            {
                T newRow = CreateRow(rowObject, objHeight, i, scrollRect, rowBackGroundColors);
                rowlist.Add(newRow);
            }

            return rowlist[index];
        }

        /// <summary>
        /// Creating row
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rowObject"></param>
        /// <param name="offset"></param>
        /// <param name="index"></param>
        /// <param name="scrollRect"></param>
        /// <param name="rowBackGroundColors"></param>
        /// <returns></returns>
        public static T CreateRow<T>(T rowObject, float offset, int index, ScrollRect scrollRect, Color[] rowBackGroundColors) where T : RowItem
        {
            var newRow = UnityEngine.Object.Instantiate(rowObject);
            newRow.transform.SetParent(scrollRect.content);

            // Each row's centre sits half a row below its slot top, e.g. offset 40 and index 2
            // gives y = -100.
            newRow.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -offset * index - (offset / 2));
            // SetParent keeps the world transform by default, which can alter local scale, so
            // scale is reset to one.
            newRow.transform.localScale = Vector3.one;

            if (newRow.backGround != null && rowBackGroundColors != null && rowBackGroundColors.Length > 0)
            {
                // Colors cycle by index, e.g. two colors alternate between even and odd rows.
                newRow.backGround.color = rowBackGroundColors[index % rowBackGroundColors.Length];
            }
            return newRow;
        }

        /// <summary>
        /// A null list and null entries are skipped.
        /// </summary>
        public static void SetRowsActive<T>(List<T> rowlist, bool value) where T : RowItem
        {
            if (rowlist == null)
            {
                return;
            }

            foreach (T row in rowlist)
            {
                if (row != null)
                {
                    row.gameObject.SetActive(value);
                }
            }
        }
    }
}
