/*
 * Maps rows listing characters grouped by a type string, each with a localized type name,
 * character name, description and a fixed number of spoken lines with matching audio.
 * ProcessingData runs once the table is loaded. It groups rows by Type and flattens them into
 * GodFriendsTemplates, a list of TemplateIds laid out three per line (MaxPerLine). Each group is
 * padded with -1 so the next group starts a new line, and GodFriendsTypeShowTitleIndexDic records
 * where each group starts in that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Common
{
    public class TableTemplateGodFriends : TableTemplateBase
    {
        public string Type; // Type 类型
        public int TypeNameId; // Type 类型名称
        public string TypeName { get { return LanguageManager.ToContent(TypeNameId); } }
        public string RenWu;   // RenWu:人物名
        public int RenWuNameId;    // 人物显示名称
        public string RenWuName { get { return LanguageManager.ToContent(RenWuNameId); } }
        public int RenWuDescId; // 人物描述
        public string RenWuDesc { get { return LanguageManager.ToContent(RenWuDescId); } }

        const int MaxSayCount = 2;
        /// <summary>
        /// Both arrays are sized by MaxSayCount at construction, and MapData fills slot i of each
        /// in the same loop step.
        /// </summary>
        public int[] SaySomemthingId = new int[MaxSayCount];
        public AudioId[] SaySomemthingAudionId = new AudioId[MaxSayCount];
        
        // 每行显示
        const int MaxPerLine = 3;
        public static readonly List<int> GodFriendsTemplates = new List<int>();
        public static readonly Dictionary<string, List<TableTemplateGodFriends>> GodFriendsDic = new Dictionary<string, List<TableTemplateGodFriends>>();
        public static readonly Dictionary<string, int> GodFriendsTypeShowTitleIndexDic = new Dictionary<string, int>();

        public TableTemplateGodFriends(int lineIndex) : base(lineIndex)
        {
		}

		public override void MapData(ITableSerializer s)
		{
			base.MapData(s);
			s.Parse(LineIndex, ref Type);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref TypeNameId);
            s.Parse(LineIndex, ref RenWu);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref RenWuNameId);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref RenWuDescId);
            // Each spoken line uses three columns: a skipped one, the text id, then the audio id.
            for (int i = 0; i < MaxSayCount; ++i)
            {
                s.SkipField(LineIndex);
                s.Parse(LineIndex, ref SaySomemthingId[i]);
                s.Parse(LineIndex, ref SaySomemthingAudionId[i], TypeUtils.GetEnumInvalid<AudioId>());
            }
        }

        /// <summary>
        /// 数据处理
        /// </summary>
        public static void ProcessingData()
        {
            // All three collections are cleared first, so the method can run again after a reload
            // without stacking entries.
            GodFriendsDic.Clear();
            GodFriendsTemplates.Clear();
            GodFriendsTypeShowTitleIndexDic.Clear();
            ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateGodFriends>((TableTemplateGodFriends template) =>
            {
                if (!GodFriendsDic.ContainsKey(template.Type))
                {
                    GodFriendsDic.Add(template.Type, new List<TableTemplateGodFriends>());
                }
                GodFriendsDic[template.Type].Add(template);
            });

            // Groups are laid out in the order GodFriendsDic enumerates them, and a group's start
            // index is the list length before its ids are added.
            foreach (var it in GodFriendsDic)
            {
                if(!GodFriendsTypeShowTitleIndexDic.ContainsKey(it.Key))
                {
                    GodFriendsTypeShowTitleIndexDic.Add(it.Key, GodFriendsTemplates.Count);
                }
                List<TableTemplateGodFriends> templateList = it.Value;
                foreach (var item in templateList)
                {
                    GodFriendsTemplates.Add(item.TemplateId);
                }
                // For a group of 4, 4 % 3 = 1, so addCount = 2 and two -1 slots follow, making 6;
                // for a group of 3, addCount = 3, which fails the check below and adds nothing.
                int addCount = MaxPerLine - templateList.Count % MaxPerLine;
                if (addCount < MaxPerLine)
                {
                    for (int i = 0; i < addCount; ++i)
                    {
                        GodFriendsTemplates.Add(-1);
                    }
                }
            }
        }

        public override void PostImportData()
        {
        }
    }
}
