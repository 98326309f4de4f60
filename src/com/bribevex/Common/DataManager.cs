/*
 * Loads the packed data tables into a map from row type to an id-keyed row dictionary and answers
 * lookups against it. RegisterAsync is a coroutine that clears the map, loads an update-table file
 * if present, then the public, client and language tables, waiting after each step, and finally
 * reinitialises ConfigManager and runs the post-import pass. Every query goes through GetTable, so
 * a table that is not loaded logs an error and the caller receives null, 0, -1 or default. Row
 * position ("line") means the order in which the table's keys enumerate, and positional lookups
 * share one cached key list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Wintellect.PowerCollections;
using DataPacker;
using com.bribevex.SDK;

namespace com.bribevex.Common {
    public sealed class DataManager
    {
        public TextDict TextDict { get; private set; }
        public ConfigManager ConfigManager { get; private set; }
        public bool IsRegisterComplete { get; set; } = false;

        /// <summary>
        /// Keyed by the exact row class, so GetTable&lt;T&gt; finds a table only when T is the type
        /// it was registered under.
        /// </summary>
        private readonly IDictionary<Type, IDictionary<int, IData>> _loadedDatas = new Dictionary<Type, IDictionary<int, IData>>(TableLoader.AllTableNames.Count);

        public DataManager() {
            TextDict = new TextDict();
            ConfigManager = new ConfigManager();
        }

        /// <summary>
        /// Cache of one table's key list for line lookups; First is the table type the list belongs
        /// to.
        /// </summary>
        private Pair<Type,List<int>> _tempTemplateIds=new Pair<Type, List<int>>(null,new List<int>());

	    public IEnumerator RegisterAsync()
	    {
		    yield return null;
		    Singleton<LogManager>.Instance.PrintWatch("ConfigManager.ReInit");
		    
		    // The id cache is reset with the data, so positional lookups after a reload rebuild
		    // their key list from the new tables.
		    _loadedDatas.Clear();
		    _tempTemplateIds.First = null;
		    _tempTemplateIds.Second.Clear();

		    //1. 优先加载小包内带的更新表格
		    if (File.Exists(PathUtils.UpdateTableDataPath))
		    {
			    RTextAssetLoader.LoadToBytesAnyPath(PathUtils.UpdateTableDataPath,
				    (isOK, assetByte) =>
				    {
					    if (!isOK || assetByte == null)
					    {
						    LogManager.LogError("读取表格文件失败", PathUtils.UpdateTableDataPath);
						    return;
					    }

					    var tableUnPacker = new TableUnPacker(assetByte);
					    Singleton<LogManager>.Instance.PrintWatch("UnpackUpdateTable");


					    // Each step sets IsRegisterComplete to false before LoadTables, and the
					    // loop after the step yields frames until the flag is true; this class
					    // never sets it true itself.
					    IsRegisterComplete = false;
					    TableLoader.LoadTables(tableUnPacker, _loadedDatas);
					    Singleton<LogManager>.Instance.PrintWatch("LoadUpdateTables");
				    });

			    while (!IsRegisterComplete)
			    {
				    yield return null;
			    }
		    }

		    //2. 加载数值表，再加载客户端表，再加载语言表
		    RTextAssetLoader.LoadToMemory(PathUtils.PublicTableFileResourcePath, false,
			    (isOK, assetByte) =>
			    {
				    if (!isOK || assetByte == null)
				    {
					    LogManager.LogError("读取表格文件失败", PathUtils.PublicTableFileResourcePath);
					    return;
				    }

				    var tableUnPacker = new TableUnPacker(assetByte);

				    Singleton<LogManager>.Instance.PrintWatch("UnpackPublicTable");

				    IsRegisterComplete = false;
				    TableLoader.LoadTables(tableUnPacker, _loadedDatas);
				    Singleton<LogManager>.Instance.PrintWatch("LoadPublicTables");
			    }, false);

		    while (!IsRegisterComplete)
		    {
			    yield return null;
		    }

		    RTextAssetLoader.LoadToMemory(PathUtils.ClientTableFileResourcePath, false,
			    (isOK, assetByte) =>
			    {
				    if (!isOK || assetByte == null)
				    {
					    LogManager.LogError("读取表格文件失败", PathUtils.ClientTableFileResourcePath);
					    return;
				    }

				    var tableUnPacker = new TableUnPacker(assetByte);

				    Singleton<LogManager>.Instance.PrintWatch("UnpackClientTable");


				    IsRegisterComplete = false;
				    TableLoader.LoadTables(tableUnPacker, _loadedDatas);
				    Singleton<LogManager>.Instance.PrintWatch("LoadClientTables");
			    }, false);

		    while (!IsRegisterComplete)
		    {
			    yield return null;
		    }

		    RTextAssetLoader.LoadToMemory(PathUtils.LanguageTableFileResourcePath, false,
			    (isOK, assetByte) =>
			    {
				    if (!isOK || assetByte == null)
				    {
					    LogManager.LogError("读取表格文件失败", PathUtils.LanguageTableFileResourcePath);
					    return;
				    }

				    var tableUnPacker = new TableUnPacker(assetByte);

				    Singleton<LogManager>.Instance.PrintWatch("UnpackLanguageTable");


				    IsRegisterComplete = false;
				    TableLoader.LoadTables(tableUnPacker, _loadedDatas);
				    Singleton<LogManager>.Instance.PrintWatch("LoadLanguageTables");
			    }, false);

		    while (!IsRegisterComplete)
		    {
			    yield return null;
		    }

		    yield return null;
		    // ConfigManager is reinitialised only after all four table groups have been loaded.
		    ConfigManager.ReInit();
		    yield return null;
		    //每次重新加载完所有表后，做后处理
		    yield return TableLoader.AllTablePostImportData(_loadedDatas);
	    }

	    #region 表格Foreach操作

	    /// <summary>
	    /// Returns 0 when the table is not loaded.
	    /// </summary>
	    public int GetTableRowCount<T>() where T : ITableTemplateBase
	    {
		    var table = GetTable<T>();
		    if (table == null)
		    {
			    return 0;
		    }

		    return table.Count;
	    }

	    public int GetTableRowCount(Type tableType)
	    {
		    var table = GetTable(tableType);
		    if (table == null)
		    {
			    return 0;
		    }

		    return table.Count;
	    }

	    /// <summary>
	    /// Returns null, not an empty collection, when the table is not loaded.
	    /// </summary>
	    public ICollection<int> GetTableIds<T>() where T : ITableTemplateBase
	    {
		    var table = GetTable<T>();
		    if (table == null)
		    {
			    return null;
		    }

		    return table.Keys;
	    }

	    public ICollection<int> GetTableIds(Type tableType)
	    {
		    var table = GetTable(tableType);
		    if (table == null)
		    {
			    return null;
		    }

		    return table.Keys;
	    }

	    /// <summary>
	    /// checkStop runs before action for each row, so the row that stops the loop is not passed
	    /// to action. Rows that do not cast to T are logged and skipped.
	    /// </summary>
	    public void TableTemplatesForeach<T>(Action<T> action, Func<T, bool> checkStop = null) where T : TableTemplateBase
	    {
		    var table = GetTable<T>();
		    if (table == null)
		    {
			    return;
		    }

		    foreach (var item in table.Values)
		    {
			    var template = item as T;
			    if (template == null)
			    {
				    LogManager.LogError(typeof(T), "表格定义错误");
				    continue;
			    }

			    if (checkStop != null)
			    {
				    if (checkStop.Invoke(template) == true)
				    {
					    return;
				    }
			    }

			    if (action != null)
			    {
				    action.Invoke(template);
			    }
		    }
	    }

	    /// <summary>
	    /// Yields each enumerator returned by action to the running coroutine, so rows are
	    /// processed one after another.
	    /// </summary>
	    public IEnumerator TableTemplatesForeachAsync<T>(Func<T, IEnumerator> action, Func<T, bool> checkStop = null) where T : TableTemplateBase
	    {
		    var table = GetTable<T>();
		    if (table == null)
		    {
			    yield break;
		    }

		    foreach (var item in table.Values)
		    {
			    var template = item as T;
			    if (template == null)
			    {
				    LogManager.LogError(typeof(T), "表格定义错误");
				    continue;
			    }

			    if (checkStop != null)
			    {
				    if (checkStop.Invoke(template) == true)
				    {
					    yield break;
				    }
			    }

			    if (action != null)
			    {
				    yield return action.Invoke(template);
			    }
		    }
	    }

	    public void TableTemplatesForeach(Type tableType, Action<ITableTemplateBase> action, Func<ITableTemplateBase, bool> checkStop = null)
	    {
		    var table = GetTable(tableType);
		    if (table == null)
		    {
			    return;
		    }

		    foreach (var item in table.Values)
		    {
			    var template = item as ITableTemplateBase;
			    if (template == null)
			    {
				    LogManager.LogError(tableType, "表格定义错误");
				    continue;
			    }

			    if (checkStop != null)
			    {
				    if (checkStop.Invoke(template) == true)
				    {
					    return;
				    }
			    }

			    if (action != null)
			    {
				    action.Invoke(template);
			    }
		    }
	    }

	    public T GetTableDataByLine<T>(int lineIndex) where T : TableTemplateBase
	    {
		    var table = GetTable<T>();
		    if (table == null)
		    {
			    LogManager.LogError("表格", typeof(T), "中找不到第", lineIndex, "行");
			    return default(T);
		    }

		    var templateIds = GenerateTempTemplateIds(typeof(T));
		    if (templateIds == null || lineIndex < 0 || lineIndex >= templateIds.Count)
		    {
			    LogManager.LogError("表格", typeof(T), "中找不到第", lineIndex, "行");
			    return default(T);
		    }

		    return table[templateIds[lineIndex]] as T;
	    }

	    public TableTemplateBase GetTableDataByLine(Type type, int lineIndex)
	    {
		    var table = GetTable(type);
		    if (table == null)
		    {
			    LogManager.LogError("表格", type, "中找不到第", lineIndex, "行");
			    return null;
		    }

		    var templateIds = GenerateTempTemplateIds(type);
		    if (templateIds == null || lineIndex < 0 || lineIndex >= templateIds.Count)
		    {
			    LogManager.LogError("表格", type, "中找不到第", lineIndex, "行");
			    return null;
		    }

		    return table[templateIds[lineIndex]] as TableTemplateBase;
	    }

	    /// <summary>
	    /// The list is rebuilt only when the type differs from the cached one, and the same list
	    /// instance is returned each time, so a call for another type overwrites what an earlier
	    /// caller holds.
	    /// </summary>
	    public List<int> GenerateTempTemplateIds(Type tableType)
	    {
		    var table = GetTable(tableType);
		    if (table == null)
		    {
			    LogManager.LogError("表格", tableType, "找不到");
			    return null;
		    }
		    
		    if (tableType != _tempTemplateIds.First)
		    {
			    _tempTemplateIds.First = tableType;
			    _tempTemplateIds.Second.Clear();
			    _tempTemplateIds.Second.AddRange(table.Keys);
		    }

		    return _tempTemplateIds.Second;
	    }

	    #endregion

	    #region 表格通用查询操作

	    /// <summary>
	    /// 根据Id返回表格数据
	    /// Id一般为数值表的第一列，表格的唯一编号
	    /// </summary>
	    /// <param name="id"></param>
	    /// <typeparam name="T">表格的类型，编写的表格数据类</typeparam>
	    /// <returns></returns>
	    public T GetTableData<T>(int id) where T : TableTemplateBase
	    {
		    var table = GetTable<T>();
		    if (table != null && table.ContainsKey(id))
		    {
			    return table[id] as T;
		    }

		    LogManager.LogError("表格", typeof(T), "中找不到Id", id);
		    return default(T);
	    }

	    public ITableTemplateBase GetTableData(Type tableType, int id)
	    {
		    var table = GetTable(tableType);
		    if (table != null && table.ContainsKey(id))
		    {
			    return table[id] as ITableTemplateBase;
		    }

		    LogManager.LogError("表格", tableType, "中找不到Id", id);
		    return null;
	    }

	    /// <summary>
	    /// Counts the rows visited before the match, e.g. ids 10, 20, 30 and id 30 give 2; an
	    /// unknown id or table gives -1.
	    /// </summary>
	    public int GetTableLine<T>(int id) where T : TableTemplateBase
	    {
		    var table = GetTable<T>();
		    if (table == null || table.ContainsKey(id) == false)
		    {
			    return -1;
		    }

		    var line = 0;
		    TableTemplatesForeach<T>(null, (template) =>
		    {
			    if (template.TemplateId == id)
			    {
				    return true;
			    }

			    line++;
			    return false;
		    });

		    return line;
	    }

	    public T GetPreTableData<T>(int id) where T : TableTemplateBase
	    {
		    var curLine = GetTableLine<T>(id);

		    if (curLine <= 0 || curLine >= GetTableRowCount<T>())
		    {
			    LogManager.LogError("表格", typeof(T), "中找不到Id", id);
			    return default(T);
		    }

		    var preTemplate = GetTableDataByLine<T>(curLine - 1);

		    return preTemplate;
	    }

	    /// <summary>
	    /// 查找后一条表格数据
	    /// </summary>
	    /// <param name="id"></param>
	    /// <typeparam name="T"></typeparam>
	    /// <returns></returns>
	    public T GetPostTableData<T>(int id) where T : TableTemplateBase
	    {
		    var curLine = GetTableLine<T>(id);

		    if (curLine < 0 || curLine >= GetTableRowCount<T>() - 1)
		    {
			    return default(T);
		    }

		    var postTemplate = GetTableDataByLine<T>(curLine + 1);

		    return postTemplate;
	    }

	    /// <summary>
	    /// 使用对应id之前的所有表格数据
	    /// </summary>
	    /// <param name="id"></param>
	    /// <typeparam name="T"></typeparam>
	    /// <returns></returns>
	    public List<T> GetTablePreDatas<T>(int id) where T : TableTemplateBase
	    {
		    var curLine = GetTableLine<T>(id);

		    if (curLine < 0 || curLine >= GetTableRowCount<T>())
		    {
			    LogManager.LogError("表格", typeof(T), "中找不到Id", id);
			    return null;
		    }

		    var preTemplate = new List<T>();
		    for (int i = 0; i <= curLine; i++)
		    {
			    preTemplate.Add(GetTableDataByLine<T>(i));
		    }

		    return preTemplate;
	    }

	    /// <summary>
	    /// 返回第一条表格数据
	    /// </summary>
	    /// <typeparam name="T"></typeparam>
	    /// <returns></returns>
	    public T GetTableFirstData<T>() where T : TableTemplateBase
	    {
		    return GetTableDataByLine<T>(0);
	    }

	    /// <summary>
	    /// 返回最后一条表格数据
	    /// </summary>
	    /// <typeparam name="T"></typeparam>
	    /// <returns></returns>
	    public T GetTableLastData<T>() where T : TableTemplateBase
	    {
		    // An empty table asks for line -1, which GetTableDataByLine logs and answers with
		    // default.
		    return GetTableDataByLine<T>(GetTableRowCount<T>() - 1);
	    }

	    public bool IsTableContainsRow<T>(int id) where T : ITableTemplateBase
	    {
		    var table = GetTable<T>();
		    if (table != null)
		    {
			    return table.ContainsKey(id);
		    }

		    LogManager.LogError("表格没有加载", typeof(T));
		    return false;
	    }

	    /// <summary>
	    /// 返回表格持有的数据
	    /// </summary>
	    /// <typeparam name="T"></typeparam>
	    /// <returns></returns>
	    public IDictionary<int, IData> GetTable<T>() where T : ITableTemplateBase
	    {
		    var type = typeof(T);
		    return GetTable(type);
	    }

	    /// <summary>
	    /// TryGetValue leaves table null on a miss, so the error is logged and null returned.
	    /// </summary>
	    public IDictionary<int, IData> GetTable(Type tableType)
	    {
		    IDictionary<int, IData> table;
		    if (_loadedDatas.TryGetValue(tableType, out table) == false)
		    {
			    LogManager.LogError("找不到表格", tableType);
		    }

		    return table;
	    }

	    #endregion

	    #region 表格查询操作

	    public IList<int> FindTableIds<T>(Predicate<T> match) where T : TableTemplateBase
	    {
		    var foundIds = new List<int>();
		    TableTemplatesForeach<T>((template) =>
		    {
			    if (match(template))
			    {
				    foundIds.Add(template.TemplateId);
			    }
		    });

		    return foundIds;
	    }

	    /// <summary>
	    /// checkStop is evaluated before action on each row, so the loop ends on the row after the
	    /// first match; without a match the result stays -1.
	    /// </summary>
	    public int FindFirstTableId<T>(Predicate<T> match) where T : TableTemplateBase
	    {
		    int firstId = -1;

		    TableTemplatesForeach<T>((template) =>
		    {
			    if (match(template))
			    {
				    firstId = template.TemplateId;
			    }
		    }, (template) => { return (firstId != -1); });

		    return firstId;
	    }

	    /// <summary>
	    /// 按照Pre依次连接Current
	    /// </summary>
	    /// <returns></returns>
	    public IList<List<int>> GetOrderedIdsByPreKey<T>() where T : TableTemplateBase, IPreOrdered<int>
	    {
		    var dictionaryHelper = new Dictionary<int, int>();
		    var table = GetTable<T>();
		    var heads = new List<int>();

		    TableTemplatesForeach<T>((template) =>
		    {
			    var preOrdered = template as IPreOrdered<int>;
			    if (preOrdered == null)
			    {
				    return;
			    }

			    if (table.ContainsKey(preOrdered.Pre))
			    {
				    if (dictionaryHelper.ContainsKey(preOrdered.Pre))
				    {
					    LogManager.LogError("dictionaryHelper exit key : " , preOrdered.Pre);
					    return;
				    }

				    dictionaryHelper.Add(preOrdered.Pre, preOrdered.Current);
			    }
			    else
			    {
				    heads.Add(preOrdered.Current);
			    }
		    });

		    if (heads.Count <= 0)
		    {
			    return null;
		    }

		    var orderedIds = new List<List<int>>();
		    foreach (var head in heads)
		    {
			    var list = new List<int>();
			    orderedIds.Add(list);

			    var iteratorId = head;
			    list.Add(iteratorId);

			    // Follows successors from the head until an id has none recorded.
			    while (dictionaryHelper.TryGetValue(iteratorId, out var nextId))
			    {
				    list.Add(nextId);
				    iteratorId = nextId;
			    }
		    }

		    return orderedIds;
	    }

	    #endregion
    }
}
