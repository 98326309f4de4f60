/*
 * Turns an unpacked binary table package into per-type row dictionaries, then runs the post-import
 * pass over them. s_TableDefines links each table name in the package to its row class. LoadTables
 * walks the package, builds one row object per valid row by reflection, lets each row map its own
 * columns, and stores each table under its row Type. AllTablePostImportData is a coroutine run
 * afterwards on the same dictionary: it calls PostImportData on every row, then the managers that
 * depend on loaded tables, one step per frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DataPacker;
using UnityEngine;

namespace com.bribevex.Common
{
	public static class TableLoader
	{
		// ReSharper disable once InconsistentNaming
		public static readonly IDictionary<string, Type> s_TableDefines = new Dictionary<string, Type>
		{
			{"animation", typeof(TableTemplateAnimation)},
			{"audio", typeof(TableTemplateAudio)},
			{"chat_emoji", typeof(TableTemplateChatEmoji)},
			{"client_guangbo", typeof(TableTemplateClientGuangbo)},
			{"dian_gu_word", typeof(TableTemplateDianGuWord)},
			{"effect", typeof(TableTemplateEffect)},
			{"god_friends", typeof(TableTemplateGodFriends)},
			{"loading", typeof(TableTemplateLoading)},
			{"loading_text", typeof(TableTemplateLoadingText)},
			{"message_box", typeof(TableTemplateMessageBox)},
			{"model", typeof(TableTemplateModel)},
			{"model_audio", typeof(TableTemplateModelAudio)},
			{"scene", typeof(TableTemplateScene)},
			{"sprite", typeof(TableTemplateSprite)},
			{"text_dict", typeof(TableTemplateTextDict)},
			{"voice", typeof(TableTemplateVoice)},
			{"phone_draw_show", typeof(TableTemplatePhoneDrawShow)},
			{"wrong_text_dict", typeof(TableTemplateWrongTextDict)},
			{"ball_level", typeof(TableTemplateBallLevel)},
			{"battle_item", typeof(TableTemplateBattleItem)},
			{"battle_zhuan_pan", typeof(TableTemplateBattleZhuanPan)},
			{"channel", typeof(TableTemplateChannel)},
			{"chou_jiang", typeof(Activity.TableTemplateNewerAward)},
			{"function", typeof(TableTemplateFunction)},
			{"item", typeof(TableTemplateItem)},
			{"kai_fu_hao_li", typeof(Activity.TableTemplateDailyTask)},
			{"language", typeof(TableTemplateLanguage)},
			{"phone_sign", typeof(TableTemplatePhoneSign)},
			{"ball_reward_level", typeof(TableTemplateBallRewardLevel)},
			{"billiard_reward_level", typeof(TableTemplateBilliardRewardLevel)},
			{"square_reward_level", typeof(TableTemplateSquareRewardLevel)},
			{"square_item", typeof(TableTemplateSquareItem)},
			{"square_zhuan_pan", typeof(TableTemplateSquareZhuanPan)},
			{"zhuan_pan", typeof(TableTemplateZhuanPan)},
			{"my_red_packet_luck", typeof(TableTemplateMyRedPacketLuck)},
			{"rank_list", typeof(TableTemplateRankList)},
			{"piggy_bank_level", typeof(TableTemplatePiggyBankLevel)},
			{"piggy_bank_task", typeof(TableTemplatePiggyBankTask)},
			{"piggy_bank_work", typeof(TableTemplatePiggyBankWork)},
			{"operate_reason", typeof(TableTemplateOperateReason)},
			{"list_pocket_money", typeof(TableTemplateListPocketMoney)},
			{"list_red_coin", typeof(TableTemplateListRedCoin)},
		};

		public static ICollection<string> AllTableNames
		{
			get { return s_TableDefines.Keys; }
		}

		/// <summary>
		/// Looks up the row Type registered for a table name; an unknown name logs an error and
		/// returns null.
		/// </summary>
		public static Type TableTemplate(string keys)
		{
			Type rType = null;
			if (!s_TableDefines.TryGetValue(keys, out rType))
			{
				LogManager.LogError("find table error");
			}

			return rType;
		}

		/// <summary>
		/// 从二进制包里解析出数据表
		/// </summary>
		/// <param name="tableUnPacker">包含了数据表数据的数据结构</param>
		/// <param name="loadedTables">预设的数据表容器</param>
		public static void LoadTables(TableUnPacker tableUnPacker, IDictionary<Type, IDictionary<int, IData>> loadedTables)
		{
			LogManager.Log("Begin Load Tables");
			var self = tableUnPacker;
			// A null package returns before the try block, so IsRegisterComplete is not set on
			// this path.
			if (self == null)
				return;
			try
			{
				self.UnpackAll();
				for (var i = 0; i < self.TableCount; i++)
				{
					var tableName = self.TableNames[i];
					if (s_TableDefines.ContainsKey(tableName))
					{
						var tempDataKey = s_TableDefines[tableName];
						// A Type already in loadedTables is left alone, so a table that appears
						// twice, or a dictionary filled earlier, keeps its first contents.
						if (!loadedTables.ContainsKey(tempDataKey))
						{
							var tableData = self.TableContents[i];
							var tableSerializer = new TableSerializer(tableName, tableData, self.StringCache);
							// A table with no rows is logged and left out of loadedTables
							// entirely.
							if (tableSerializer.RowCount <= 0)
							{
								LogManager.LogError(tableName, ": invalid row count [", tableSerializer.RowCount, "]");
								continue;
							}

							// PowerCollections' OrderedDictionary keeps entries sorted by key, so
							// rows end up ordered by TemplateId rather than by their row in the
							// file.
							var orderedDictionary = new Wintellect.PowerCollections.OrderedDictionary<int, IData>();
							for (int j = 0, n = tableSerializer.RowCount; j < n; ++j)
							{
								if (tableData != null && j >= 0 && tableSerializer.CheckRow(j))
								{
									if (!s_TableDefines.ContainsKey(tableName))
									{
										LogManager.LogError("没有注册表格", tableName);
										continue;
									}

									// The row index j is passed as the lineIndex constructor
									// argument; a type that does not implement ITableTemplateBase
									// yields null here.
									var hRow = ReflectionUtils.New(s_TableDefines[tableName], j) as ITableTemplateBase;
									if (hRow == null)
									{
										LogManager.LogError("没有注册表格", tableName);
										continue;
									}

									hRow.MapData(tableSerializer);
									// TemplateId comes from MapData, so this check must follow it;
									// on a duplicate id the earlier row is kept, e.g. rows 3 and 7
									// both with id 100 leave row 3 only.
									if (orderedDictionary.ContainsKey(hRow.TemplateId))
									{
										LogManager.LogError("表格存在相同Id table :", tableName, "  Id: ", hRow.TemplateId);
										continue;
									}
									var kv = new KeyValuePair<int, IData>(hRow.TemplateId, hRow);
									orderedDictionary.Add(kv);
								}
							}

							loadedTables.Add(tempDataKey, orderedDictionary);
						}
					}
				}
				// Reached once every table in the package has been processed.
				ManagerMediator.DataManager.IsRegisterComplete = true;
			}
			catch (Exception ex)
			{
				// Any exception ends loading of the remaining tables, but tables already added
				// stay in loadedTables and the flag is set just as on success.
				ManagerMediator.DataManager.IsRegisterComplete = true;
				LogManager.LogError(ex);
			}
		}

		// ReSharper disable once InconsistentNaming
		public static IEnumerator AllTablePostImportData(IDictionary<Type, IDictionary<int, IData>> loadedTables)
		{
			// Outside play mode the coroutine ends at once and no post-import work runs.
			if (!Application.isPlaying)
			{
				yield break;
			}

			// PostImportData runs for every row before any of the steps below; CalcSpriteIndex
			// depends on this order.
			foreach (var item_dic_pair in loadedTables)
			{
				foreach (var item_data_pair in item_dic_pair.Value)
				{
					item_data_pair.Value.PostImportData();
				}
			}

			ManagerMediator.TextDict.ReInit();
			// Each yield return null moves the next step to a later frame when this runs as a
			// Unity coroutine.
			yield return null;

			ManagerMediator.DailyRefreshTimeManager.OnLoadTable();
			yield return null;

			ManagerMediator.CentreServerDailyRefreshTimeManager.OnLoadTable();
			yield return null;

			TableTemplateSprite.CalcSpriteIndex();
			// The release-build debug log switch is copied from ClientConfig only after all the
			// table steps above.
			LogManager.Instance.DebugLogInReleaseBuild = ManagerMediator.ConfigManager.ClientConfig
																				.DebugLogInReleaseBuild;

			yield return null;//注意：切勿删除。
		}
	}
}
