/*
 * Turns integer text ids into strings for the current language by reading rows of
 * TableTemplateLanguage through ManagerMediator.DataManager. The language is a static field that
 * SwitchLanguage overwrites, and each ToContent call reads it afresh, so a switch only affects
 * lookups made afterwards. The array, list and id-based SetText helpers all go through ToContent,
 * so its fallbacks for -1 and missing ids reach them too.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Common
{
    public static class LanguageManager
    {
        public static LanguageType LanguageType = LanguageType.SimplifiedChinese;
        /// <summary>
        /// Computed once, when the class is first used, from the number of LanguageType members.
        /// </summary>
        public static int LanguageTypeCount = TypeUtils.GetEnumCount<LanguageType>();

        public static void SwitchLanguage(LanguageType languageType)
        {
            LanguageType = languageType;
        }

        #region ToContent
        /// <summary>
        /// Unlike ToContent, a missing row is both logged as an error and reported as false here.
        /// </summary>
        public static bool IsContainsContent(int id)
        {
            if (!ManagerMediator.DataManager.IsTableContainsRow<TableTemplateLanguage>(id))
            {
                LogManager.LogError("TableTemplateLanguage not id: ", id);
                return false;
            }
            return true;
        }

        public static string ToContent(this int id)
        {
            // -1 means no text and yields an empty string without touching the table.
            if (id == -1)
            {
                return "";
            }
            if (!ManagerMediator.DataManager.IsTableContainsRow<TableTemplateLanguage>(id))
            {
                // A missing row is not logged; the placeholder shows as text instead, e.g. id 42
                // gives "Not 42".
                return "Not " + id;
            }
            return ManagerMediator.DataManager.GetTableData<TableTemplateLanguage>(id).GetContent(LanguageType);
        }

        public static string[] ToContentArray(this int id)
        {
            // Content "a|b" splits into two entries; text without '|', including the "Not"
            // placeholder, gives a one-element array.
            return id.ToContent().Split('|');
        }

        public static string[] ToContentArray(this int[] ids)
        {
            // Output order matches input order; a null array throws when its Length is read.
            string[] value = new string[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                value[i] = ids[i].ToContent();
            }
            return value;
        }

        public static string[] ToContentArray(this List<int> ids)
        {
            string[] value = new string[ids.Count];
            for (int i = 0; i < ids.Count; i++)
            {
                value[i] = ids[i].ToContent();
            }
            return value;
        }

        public static List<string> ToContentList(this List<int> ids)
        {
            List<string> value = new List<string>();
            for (int i = 0; i < ids.Count; i++)
            {
                value.Add(ids[i].ToContent());
            }
            return value;
        }

        public static List<string> ToContentList(this int[] ids)
        {
            List<string> value = new List<string>();
            for (int i = 0; i < ids.Length; i++)
            {
                value.Add(ids[i].ToContent());
            }
            return value;
        }

        public static void SetText(this Text text, int id)
        {
            text.text = StringUtils.TransformString(StringUtils.UITextToUnity(id.ToContent()));
        }

        /// <summary>
        /// Same conversion as the id overload, applied to text that is already resolved.
        /// </summary>
        public static void SetText(this Text text, string str)
        {
            text.text = StringUtils.TransformString(StringUtils.UITextToUnity(str));
        }
        #endregion
    }
}
