/*
 * Collects, in one static class, the file-system locations, Unity Resources-relative asset paths
 * and remote address templates the client uses, together with helpers for folders and path
 * strings. The static constructor runs once, on first access to any non-constant member. It reads
 * the Unity Application paths and derives persistent-storage locations, most of them under an
 * "archive" folder that it creates, some inside a subfolder named by
 * Version.GetAndroidAppVersion(). Nearly every path is joined by CombinePath, which turns
 * backslashes into '/' and keeps one slash between segments; most properties rebuild their string
 * on every read. The folder helpers wrap System.IO: the listing helpers log a non-directory input
 * through LogManager and return an empty list, and the converters map between "Assets/..." paths,
 * Resources-relative paths, absolute paths and downloaded archive paths.
 */
using System.Collections.Generic;
using System.Text;
using System;
using UnityEngine;
using System.IO;
using UnityEngine.Profiling;

namespace com.bribevex.Common
{
    /// <summary>
    /// If the static constructor throws, for example because the archive folder can't be created,
    /// the runtime wraps the error in TypeInitializationException and every later use of a
    /// non-constant member fails the same way. Constants are inlined at compile time and can still
    /// be read.
    /// </summary>
    public static class PathUtils
    {
        // 可读写的缓存目录
        public static readonly string PersistentDataPath;
        /// <summary>
        /// Becomes "&lt;persistent&gt;/temp". It is only computed; ArchivePath is the only folder
        /// the static constructor creates.
        /// </summary>
        public static readonly string TempPath;
        /// <summary>
        /// Becomes "&lt;persistent&gt;/GameRecord". Like TempPath, it is computed but not created
        /// here, so writers must create the folder first, for example with DirectoryCreate.
        /// </summary>
        public static readonly string GameRecordPath;
        /// <summary>
        /// Becomes "&lt;persistent&gt;/Share". ShareDocumentPath does not use this folder; it sits
        /// directly under PersistentDataPath.
        /// </summary>
        public static readonly string SharePath;

        // 当前用户工程根路径
        public static string RootPath
        {
            // Appends "../" to AssetsPath, or "../../" when AssetsPath contains "Shell" anywhere
            // (case-sensitive). The ".." segments are left unresolved. For example, "/proj/Assets"
            // gives "/proj/Assets/../", which the OS resolves to "/proj". CombinePath appends the
            // last segment unchanged, so the result ends with '/' and callers can append a
            // relative path without adding a separator.
            get
            {
                // 这里因为添加了MAT_SHELL宏会查找失败，临时加了个Shell特判
                if (!AssetsPath.Contains("Shell"))
                    return CombinePath(new string[] { AssetsPath, "../" });
                else
                    return CombinePath(new string[] { AssetsPath, "../../" });
            }
        }
        /// <summary>
        /// Rebuilds project-relative asset paths in GetAssetPathFromFullPath and
        /// GetStreamingAssetsBundlePath. As a const, its value is copied into each caller when that
        /// caller is compiled.
        /// </summary>
        public const string AssetsName = "Assets";
        /// <summary>
        /// Joined with AssetsPath by GetFullPathFromResourcePath and GetResourcePathFromFullPath to
        /// reach the on-disk Resources folder.
        /// </summary>
        private const string ResourcesName = "Resources";
        /// <summary>
        /// Used only to rebuild "Assets/StreamingAssets/..." in GetStreamingAssetsBundlePath before
        /// that path is mapped into the download archive.
        /// </summary>
        private const string StreamingAssetsName = "StreamingAssets";
        /// <summary>
        /// Set from Application.dataPath. RootPath and every full-path converter
        /// (GetFullPathFromResourcePath, GetAssetPathFromFullPath and the rest) start from this
        /// value.
        /// </summary>
        public static readonly string AssetsPath;
        /// <summary>
        /// Built by plain concatenation, so "!assets" is appended directly to dataPath with no
        /// separator. It does not go through CombinePath and gets none of its slash handling.
        /// </summary>
        public static readonly string StreamingAssetsPath;
        /// <summary>
        /// Ends with Path.DirectorySeparatorChar: '\' on Windows, '/' elsewhere.
        /// GetStreamingAssetsBundlePath uses it as an exact string prefix, so inputs must use the
        /// same separator to be recognised.
        /// </summary>
        public static readonly string StreamingAssetsWWWPath;
        /// <summary>
        /// The prefix that GetResourcePathFromAssetPath and
        /// GetResourcePathFromAssetPathWithExtension strip. Its 16 characters are exactly what
        /// their Substring removes, and GetAssetPathFromResourcePath prepends it again.
        /// </summary>
        public const string ResourcesAssetPath = "Assets/Resources";
        public const string ScenesAssetPath = "Assets/Scenes";
        /// <summary>
        /// Root for binary data under Resources. For example, the static constructor turns it into
        /// "Bytes/PublicTableData.bytes", and the battle-record getters add a ".bytes" file name.
        /// </summary>
        public const string BytesResourcePath = "Bytes";
        /// <summary>
        /// Root for JSON configuration under Resources. The UIs, Scenes and FuBen getters below
        /// extend it one level each.
        /// </summary>
        public const string ConfigsResourcePath = "Configs";
        public static string UIConfigsResourcePath
        {
            get
            {
                // Rebuilt on each read through CombinePath, giving "Configs/UIs" and a new string
                // every time. UIConfigResourcePath and UIDynamicEffectConfigResourcePath build on
                // this getter.
                return CombinePath(ConfigsResourcePath, "UIs");
            }
        }
        public static string SceneConfigsResourcePath
        {
            get
            {
                // Gives "Configs/Scenes". GlobalSceneConfigResourcePath appends its file name to
                // this.
                return CombinePath(ConfigsResourcePath, "Scenes");
            }
        }
        public static string FuBenConfigsResourcePath
        {
            get
            {
                // Gives "Configs/FuBen". It ends without a trailing slash because CombinePath adds
                // none after the last segment.
                return CombinePath(ConfigsResourcePath, "FuBen");
            }
        }
        public static string BeginnerGuideFirstBattleRecordResourcePath
        {
            get
            {
                // The extension is kept: "Bytes/BeginnerGuideFirstBattleRecord.bytes". The three
                // record getters that follow use the same pattern with other file names.
                return CombinePath(BytesResourcePath, "BeginnerGuideFirstBattleRecord.bytes");
            }
        }
        public static string BeginnerGuideBattleSecondRecordResourcePath
        {
            get
            {
                return CombinePath(BytesResourcePath, "BeginnerGuideSecondBattleRecord.bytes");
            }
        }
        public static string ZJMonsterBattleRecordResourcePath
        {
            get
            {
                return CombinePath(BytesResourcePath, "ZJMonsterBattleRecord.bytes");
            }
        }
        public static string ZhenYingJunTunBattleRecordResourcePath
        {
            get
            {
                return CombinePath(BytesResourcePath, "ZhenYingJunTunBattleRecord.bytes");
            }
        }
        public static string UIConfigResourcePath
        {
            get
            {
                // Chains through UIConfigsResourcePath, so the result is
                // "Configs/UIs/UIConfig.json". Changing ConfigsResourcePath moves this file as
                // well.
                return CombinePath(UIConfigsResourcePath, "UIConfig.json");
            }
        }
        public static string UIDynamicEffectConfigResourcePath
        {
            get
            {
                // The second segment contains its own '/'. It is appended unchanged because it is
                // the last segment, giving "Configs/UIs/UIEffect/UIDynamicEffectConfig.json".
                return CombinePath(UIConfigsResourcePath, "UIEffect/UIDynamicEffectConfig.json");
            }
        }
        public static string GlobalSceneConfigResourcePath
        {
            get
            {
                // Resolves to "Configs/Scenes/GlobalScene.json" relative to Resources.
                return CombinePath(SceneConfigsResourcePath, "GlobalScene.json");
            }
        }
        public static string ShareResourcePath
        {
            get
            {
                // Resources-relative source "Bytes/ShareImage.bytes". Compare ShareDocumentPath,
                // which is an absolute file in persistent storage.
                return CombinePath(BytesResourcePath, "ShareImage.bytes");
            }
        }
        public static string ShareDocumentPath
        {
            get
            {
                // Absolute: "<persistent>/ShareImage.jpg". Reading it runs the static constructor
                // first if it hasn't run, so PersistentDataPath is already set.
                return CombinePath(PersistentDataPath, "ShareImage.jpg");
            }
        }
        /// <summary>
        /// Prefix for GetResourcePathFromAudioPath, so "bgm/main" becomes "Audios/bgm/main".
        /// </summary>
        public const string AudiosResourcePath = "Audios";
        public const string DatabasesResourcePath = "Databases";
        /// <summary>
        /// Root of every prefab constant below. Because the constants are concatenated at compile
        /// time, changing it means recompiling everything that reads them.
        /// </summary>
        public const string PrefabsResourcePath = "Prefabs";
        /// <summary>
        /// Compile-time concatenation gives "Prefabs/Lights". UI3DLightResourcePath appends
        /// "UI3DLight" to it.
        /// </summary>
        public const string PrefabsLightsResourcePath = PrefabsResourcePath + "/" + "Lights";
        public const string PrefabsCamerasResourcePath = PrefabsResourcePath + "/" + "Cameras";
        public const string PrefabsEffectsResourcePath = PrefabsResourcePath + "/" + "Effects";
        /// <summary>
        /// "Prefabs/UIEffects" is one of the two substrings IsUIPrefabPath looks for. It does not
        /// contain "Prefabs/UIs", so the two tests don't overlap.
        /// </summary>
        public const string PrefabsUIEffectsResourcePath = PrefabsResourcePath + "/" + "UIEffects";
        public const string PrefabsScenesResourcePath = PrefabsResourcePath + "/" + "Scenes";
        /// <summary>
        /// Nested one level deeper than the scene prefabs: "Prefabs/Scenes/JiaoFei".
        /// </summary>
        public const string PrefabsJiaoFeiResourcePath = PrefabsResourcePath + "/" + "Scenes/JiaoFei";
        public const string PrefabsRolesTankResourcePath = PrefabsResourcePath + "/" + "Roles/Tank";
        /// <summary>
        /// "Prefabs/UIs" is the base of almost every element-view getter further down and the other
        /// substring that IsUIPrefabPath tests.
        /// </summary>
        public const string PrefabsUIsResourcePath = PrefabsResourcePath + "/" + "UIs";
        /// <summary>
        /// "Prefabs/UIs/Widgets", used by the widget getters such as FullScreenUIViewResourcePath
        /// and the BuiltIn and Function prefabs.
        /// </summary>
        public const string PrefabsUIsWidgetsResourcePath = PrefabsResourcePath + "/" + "UIs/Widgets";
        /// <summary>
        /// UI sprite, skin, material and texture folders sit under "UI/", outside the Prefabs tree.
        /// UIGreyMaterialResourcePath and the render-texture getters extend the material and
        /// texture folders.
        /// </summary>
        public const string UISpritesResourcePath = "UI/Atlases";
        public const string UISkinsResourcePath = "UI/Skins";
        public const string UIMaterialsResourcePath = "UI/Materials";
        public const string UITexturesResourcePath = "UI/Textures";
        /// <summary>
        /// Base of the EffectUIAnimations* getters, for example
        /// "EffectsUI/Animations/NonReferences/CombetTexts".
        /// </summary>
        public const string EffectUIAnimationsNonReferencesPath = "EffectsUI/Animations/NonReferences";
        public const string ModelsResourcePath = "Models";
        public const string EffectsTexturesResourcePath = "Effects/Textures";
        public const string EffectsUIsTexturesResourcePath = "EffectsUI/Textures";
        /// <summary>
        /// Gives "Models/Roles/Tanks/Textures/Base". The Low, Blend and Mask variants differ only
        /// in the last folder, and TankDeathTextureResourcePath extends the Mask folder.
        /// </summary>
        public const string TankTextureResourcePath = ModelsResourcePath + "/Roles/Tanks/Textures/Base";
        public const string TankLowTextureResourcePath = ModelsResourcePath + "/Roles/Tanks/Textures/Base_Low";
        public const string TankBlendTextureResourcePath = ModelsResourcePath + "/Roles/Tanks/Textures/Blend";
        public const string TankMaskTextureResourcePath = ModelsResourcePath + "/Roles/Tanks/Textures/Mask";
        //砖块资源
        public const string PrefabsBrick3DsResourcePath = PrefabsResourcePath + "/" + "Brick3D";
        //战斗资源
        public const string PrefabsBattle3DsResourcePath = PrefabsResourcePath + "/" + "Battle3D";

        /// <summary>
        /// Readonly and assigned in the static constructor, although each depends only on a
        /// constant. Reading one therefore runs the static constructor and its folder creation.
        /// </summary>
        public static readonly string PublicTableFileResourcePath;
        public static readonly string ClientTableFileResourcePath;
        public static readonly string LanguageTableFileResourcePath;
        public static readonly string AllConfigFileResourcePath;
        /// <summary>
        /// Plain constants written with '/' already, so no static constructor is needed to read
        /// them: "Bytes/ShellAllTableData.bytes".
        /// </summary>
        public const string ShellAllTableFileResourcePath = "Bytes/ShellAllTableData.bytes";
        public const string ShellAllConfigFileResourcePath = "Bytes/ShellAllConfigData.bytes";

        /// <summary>
        /// Compile-time "Prefabs/UIs/UICanvas.prefab". Unlike most UI getters, it includes the file
        /// extension.
        /// </summary>
        public const string UICanvasResourcePath = PrefabsResourcePath + "/" + "UIs" + "/" + "UICanvas.prefab";

        /// <summary>
        /// Becomes "&lt;persistent&gt;/archive/appinfo.json". The static constructor logs it as its
        /// final step.
        /// </summary>
        public static readonly string AppInfoFilePath;

        /// <summary>
        /// "&lt;persistent&gt;/archive". It is the only folder the static constructor creates, and
        /// every download, notice, server-list and idiom path is placed inside it.
        /// </summary>
        public static readonly string ArchivePath;
        /// <summary>
        /// "&lt;persistent&gt;/archive/&lt;version&gt;", where the last segment is the string from
        /// Version.GetAndroidAppVersion(). It is the base for GetArchivePathFromAssetPath,
        /// GetFullPathFromArchivePath and GetArchivePathFromFullPath, and it isn't created here.
        /// </summary>
        public static readonly string DownloadArchivePath;

        public const string AppInfoName = "appinfo.json";
        public const string PatchVersionName = "patchversion.json";
        /// <summary>
        /// A mutable static that starts as "&lt;persistent&gt;/archive/patchversion.json". It is
        /// not inside the versioned subfolder.
        /// </summary>
        public static string PatchVersionPath;
        /// <summary>
        /// Static field initializers run before the static constructor body, so AfficheFilePath is
        /// built from this initial value. Assigning a new name later does not update
        /// AfficheFilePath.
        /// </summary>
        public static string AfficheFileName = "affiche.json";
        public const string AfficheAfterLoginFileName = "afficheAfterLogin.json";
        /// <summary>
        /// A mutable static that starts as "&lt;persistent&gt;/archive/affiche.json". It is only
        /// recomputed if code outside the constructor assigns it.
        /// </summary>
        public static string AfficheFilePath;
        /// <summary>
        /// Readonly, so it stays "&lt;persistent&gt;/archive/afficheAfterLogin.json" for the life
        /// of the process.
        /// </summary>
        public static readonly string AfficheAfterLoginFilePath;
        /// <summary>
        /// SetServerList changes this name and ServerListFilePath together. Assigning only this
        /// field leaves ServerListFilePath pointing at the old file.
        /// </summary>
        public static string ServerListFileName = "serverlist.json";
        /// <summary>
        /// Starts as "&lt;persistent&gt;/archive/serverlist.json"; SetServerList rebuilds it.
        /// </summary>
        public static string ServerListFilePath;
        /// <summary>
        /// Placed inside the versioned subfolder by the static constructor:
        /// "&lt;persistent&gt;/archive/&lt;version&gt;/updatetable.bytes".
        /// </summary>
        public static string UpdateTableDataName = "updatetable.bytes";
        public static string UpdateTableDataPath;

        /// <summary>
        /// Also goes into the versioned subfolder:
        /// "&lt;persistent&gt;/archive/&lt;version&gt;/updateconfig.bytes".
        /// </summary>
        public static string UpdateConfigName = "updateconfig.bytes";
        public static string UpdateConfigPath;

        /// <summary>
        /// The patch assembly name, combined into
        /// "&lt;persistent&gt;/archive/&lt;version&gt;/assembly-csharp.patch.bytes".
        /// </summary>
        public static string InjectFixCodeName = "assembly-csharp.patch.bytes";

        public static string InjectFixCodePath;

        /// <summary>
        /// The idiom folder names become folders directly under ArchivePath. Unlike the update
        /// files, they have no version segment.
        /// </summary>
        public static string IdiomFolderName = "idioms";

        public static string IdiomExplainFolderName = "idiomsExplain";

        public static string IdiomDictionariesName = "idiomDictionaries";
        /// <summary>
        /// "xiulian" becomes "&lt;persistent&gt;/archive/xiulian", a sibling of the
        /// "idiomDictionaries" folder rather than a folder inside it.
        /// </summary>
        public static string IdiomXiuLianDictionariesName = "xiulian";

        public static string IdiomXiuLianName = "idiomsXiuLian";

        public static string IdiomPoemName = "poem";


        /// <summary>
        /// A remote JSON address template. The "{0}" slot is left in the string and has to be
        /// filled by formatting before the address names a single file.
        /// </summary>
        public static string IdiomCDNFilePath = "https://cdn.gamestudio.example/yttx/kxsmallgame/hefei/question/mission/chengyu{0}.json";

        /// <summary>
        /// Same template pattern as the one above, with a "{0}" slot. Nothing in this class formats
        /// or downloads it.
        /// </summary>
        public static string IdiomExplainCDNFilePath = "https://cdn.gamestudio.example/yttx/kxsmallgame/hefei/question/idiomsExplain/idiomExplain{0}.json";

        public static string IdiomTiaoZhanCDNFilePath = "https://cdn.gamestudio.example/yttx/kxsmallgame/chengyu/idiomsTiaoZhan/chengyu{0}.json";

        public static string IdiomTiaoZhanExplainCDNFilePath = "https://cdn.gamestudio.example/yttx/kxsmallgame/chengyu/idiomsTiaoZhanExplain/idiomExplain{0}.json";

        /// <summary>
        /// The last of the remote templates. Each is a mutable public static, so code elsewhere can
        /// point it at another address at run time.
        /// </summary>
        public static string IdiomXiuLianCDNFilePath = "https://cdn.gamestudio.example/yttx/kxsmallgame/chengyu/idiomsXiuLian/idiomXiuLian{0}.json";

        /// <summary>
        /// "&lt;persistent&gt;/archive/idioms". It is computed once in the static constructor and
        /// not created there.
        /// </summary>
        public static string IdiomFolderPath;

        public static string IdiomExplainFolderPath;

        /// <summary>
        /// "&lt;persistent&gt;/archive/idiomDictionaries". The next field, built from "xiulian", is
        /// not inside it.
        /// </summary>
        public static string IdiomDictionariesFolderPath;
        public static string IdiomXiuLianDictionariesFolderPath;
        /// <summary>
        /// Built from IdiomXiuLianName: "&lt;persistent&gt;/archive/idiomsXiuLian". It is separate
        /// from IdiomXiuLianDictionariesFolderPath ("&lt;persistent&gt;/archive/xiulian").
        /// </summary>
        public static string IdiomXiuLianFolderPath;

        /// <summary>
        /// "&lt;persistent&gt;/archive/poem", computed alongside the other idiom folders.
        /// </summary>
        public static string IdiomPoemFolderPath;



        /// <summary>
        /// Runs once, before the first non-constant member is used. The order matters:
        /// PersistentDataPath must be set before the paths derived from it, and ArchivePath before
        /// DirectoryCreate and every archive file path. The readonly statics can only be assigned
        /// here. Version.GetAndroidAppVersion() is called once for each versioned path, four times
        /// in all.
        /// </summary>
        static PathUtils()
        {
            PersistentDataPath = UnityEngine.Application.persistentDataPath;
            // With PersistentDataPath "<persistent>", CombinePath gives "<persistent>/temp".
            // Backslashes in the Unity path would be turned into '/'.
            TempPath = CombinePath(PersistentDataPath, "temp");
            GameRecordPath = CombinePath(PersistentDataPath, "GameRecord");
            SharePath = CombinePath(PersistentDataPath, "Share");
            // The Editor project's Assets folder, or the platform's data path in a build.
            AssetsPath = UnityEngine.Application.dataPath;
            // Uses dataPath rather than streamingAssetsPath and adds its suffix by concatenation.
            StreamingAssetsPath = UnityEngine.Application.dataPath + "!assets";
            // Adds the platform separator character, not '/', so the prefix matches paths that use
            // the same separator.
            StreamingAssetsWWWPath = UnityEngine.Application.streamingAssetsPath + Path.DirectorySeparatorChar;
            // These four are Resources-relative, for example "Bytes/AllConfigData.bytes", and
            // involve no disk access.
            PublicTableFileResourcePath = CombinePath(BytesResourcePath, "PublicTableData.bytes");
            ClientTableFileResourcePath = CombinePath(BytesResourcePath, "ClientTableData.bytes");
            LanguageTableFileResourcePath = CombinePath(BytesResourcePath, "LanguageTableData.bytes");
            AllConfigFileResourcePath = CombinePath(BytesResourcePath, "AllConfigData.bytes");
            // Must be assigned before the DirectoryCreate call and before every path below that
            // starts from it.
            ArchivePath = CombinePath(PersistentDataPath, "archive");
            // PatchVersionPath sits beside the versioned subfolder, not inside it:
            // "<persistent>/archive/patchversion.json".
            PatchVersionPath = CombinePath(ArchivePath, PatchVersionName);

            // Creates "<persistent>/archive" and any missing parents, because recursive defaults
            // to true. The versioned subfolder and the idiom folders are not created here. An IO
            // exception at this point aborts type initialization.
            DirectoryCreate(ArchivePath);
            // If Version.GetAndroidAppVersion() returns "1.2.3", this becomes
            // "<persistent>/archive/1.2.3".
            DownloadArchivePath = CombinePath(ArchivePath, Version.GetAndroidAppVersion());
            AppInfoFilePath = CombinePath(ArchivePath, AppInfoName);
            // Uses AfficheFileName as it stands after field initialization, which is
            // "affiche.json" unless the initializer is changed.
            AfficheFilePath = CombinePath(ArchivePath, AfficheFileName);
            AfficheAfterLoginFilePath = CombinePath(ArchivePath, AfficheAfterLoginFileName);
            // SetServerList later recomputes this field the same way with a new name.
            ServerListFilePath = CombinePath(ArchivePath, ServerListFileName);
            
            // A three-segment join. The middle version segment gets its own trailing '/', giving
            // "<persistent>/archive/<version>/updatetable.bytes".
            UpdateTableDataPath = CombinePath(ArchivePath, Version.GetAndroidAppVersion(), UpdateTableDataName);
            UpdateConfigPath = CombinePath(ArchivePath, Version.GetAndroidAppVersion(), UpdateConfigName);

            // The patch assembly is looked up per version, so files under another version's folder
            // are not used by this path.
            InjectFixCodePath = CombinePath(ArchivePath, Version.GetAndroidAppVersion(), InjectFixCodeName);

            // From here on, the idiom folders are not versioned and stay the same whatever
            // GetAndroidAppVersion returns.
            IdiomFolderPath = CombinePath(ArchivePath, IdiomFolderName);

            IdiomExplainFolderPath = CombinePath(ArchivePath, IdiomExplainFolderName);

            IdiomDictionariesFolderPath = CombinePath(ArchivePath, IdiomDictionariesName);
            IdiomXiuLianDictionariesFolderPath = CombinePath(ArchivePath, IdiomXiuLianDictionariesName);

            IdiomXiuLianFolderPath = CombinePath(ArchivePath, IdiomXiuLianName);

            IdiomPoemFolderPath = CombinePath(ArchivePath, IdiomPoemName);

            // Logs the resolved app-info file location once per process, when type initialization
            // ends.
            LogManager.Log("AppInfoFilePath:" + AppInfoFilePath);

        }

        // Build输出配置所在路径
        public static string BuildPackageDataFilePath => CombinePath(RootPath, "BuildTools/Tools/BuildPackageData.json");

        #region 对文件夹进行操作

        /// <summary>
        /// 创建文件夹
        /// </summary>
        /// <param name="dirName">文件夹路径</param>
        public static void DirectoryCreate(string dirName, bool recursive = true)
        {
            // Returns early when the folder already exists. A null or empty dirName passes this
            // check, because Directory.Exists returns false for it, and then fails when the
            // DirectoryInfo is constructed.
            if (Directory.Exists(dirName))
                return;
            DirectoryCreate(new DirectoryInfo(dirName), recursive);
        }

        /// <summary>
        /// 创建文件夹
        /// </summary>
        /// <param name="dirInfo">文件夹信息</param>
        /// <param name="recursive">是否递归创建</param>
        public static void DirectoryCreate(DirectoryInfo dirInfo, bool recursive = true)
        {
            // Ends the recursion at the first ancestor that already exists.
            if (dirInfo.Exists)
                return;
            // Climbs through Parent until it finds an existing ancestor or reaches the root
            // (Parent is null), then creates folders top-down as the calls return. For example,
            // for "a/b/c" where only "a" exists, the call for c recurses to b, b is created, then
            // c.
            if (recursive && dirInfo.Parent != null
                && !dirInfo.Parent.Exists)
                DirectoryCreate(dirInfo.Parent, true);
            // Creates this folder once any missing parents have been made by the recursion above.
            dirInfo.Create();
        }

        /// <summary>
        /// 移动文件夹
        /// </summary>
        /// <param name="sourceDirName">文件夹源路径</param>
        /// <param name="destDirName">文件夹目标路径</param>
        public static void DirectoryMove(string sourceDirName, string destDirName)
        {
            // A missing source is silently ignored and the destination is left untouched.
            if (!Directory.Exists(sourceDirName))
                return;

            // Copy first, delete second. If the copy throws, the delete never runs and the source
            // stays complete. A failure during the delete can leave both copies, so the move is
            // not atomic.
            DirectoryCopy(sourceDirName, destDirName);
            DirectoryDelete(sourceDirName);
        }

        /// <summary>
        /// 复制文件夹到另一个目录
        /// </summary>
        /// <param name="sourceDirName">源文件夹路径</param>
        /// <param name="destDirName">目标文件夹路径</param>
        public static void DirectoryCopy(string sourceDirName, string destDirName)
        {
            // A missing source does nothing. The destination root is created if needed; subfolders
            // are left to the file copy.
            if (!Directory.Exists(sourceDirName)) return;
            if (!Directory.Exists(destDirName))
                Directory.CreateDirectory(destDirName);

            // Lists every file recursively with pattern "*". Only files are visited, so subfolders
            // that hold no files are not recreated in the destination.
            foreach (var file in GetFilesInDirectory(sourceDirName))
            {
                // For source "C:\src" and file "C:\src\a\b.txt", MakeRelativePath returns
                // "a/b.txt". For a file directly in the source, it returns just "b.txt".
                string pattern = MakeRelativePath(sourceDirName, file);
                // CombinePath turns any backslashes in the relative part into '/', so destDirName
                // plus "a/b.txt" becomes "<dest>/a/b.txt".
                string destFile = CombinePath(destDirName, pattern);
                // Each file is copied on its own. What happens when the target file already exists
                // is decided by FileUtils.FileCopy.
                FileUtils.FileCopy(file, destFile);
            }
        }

        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="dirName">文件夹名称</param>
        /// <param name="recursive">是否递归删除子文件夹，若为false则删除空文件夹，为true则删除文件夹内的文件</param>
        public static void DirectoryDelete(string dirName, bool recursive = true)
        {
            // A missing folder is a no-op, so calling this twice is harmless.
            if (!Directory.Exists(dirName))
                return;

            // Recursing into subfolders first means that, with recursive set, each folder is empty
            // by the time Directory.Delete runs on it.
            if (recursive)
            {
                foreach (var child in Directory.GetDirectories(dirName))
                {
                    DirectoryDelete(child, recursive);
                }
            }

            // Files at this level are deleted in both modes. With recursive false, only the
            // subfolders are kept.
            var files = Directory.GetFiles(dirName);
            foreach (var childFile in files)
            {
                FileAttributes attributes = File.GetAttributes(childFile);
                // File.Delete refuses read-only files. The XOR runs only when the bit is known to
                // be set, so it clears the flag and leaves the other attributes as they were.
                if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    File.SetAttributes(childFile, attributes ^ FileAttributes.ReadOnly);
                }
                File.Delete(childFile);
            }
            // Directory.Delete without its recursive flag throws IOException if anything remains.
            // That happens when recursive is false and subfolders exist.
            Directory.Delete(dirName);
        }
        /// <summary>
        /// Deletes only the matching files directly in dirName, clearing read-only first.
        /// Subfolders and the folder itself stay, and a missing folder is ignored.
        /// </summary>
        public static void DirectoryDeleteOnlyFiles(string dirName, string pattern = "*")
        {
            if (!Directory.Exists(dirName))
                return;
            // The pattern uses Directory.GetFiles wildcards, for example "*.bytes". The default
            // "*" empties the folder of files.
            var files = Directory.GetFiles(dirName, pattern);
            foreach (var childFile in files)
            {
                FileAttributes attributes = File.GetAttributes(childFile);
                if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    File.SetAttributes(childFile, attributes ^ FileAttributes.ReadOnly);
                }
                File.Delete(childFile);
            }
        }

        /// <summary>
        /// 获取文件夹内的文件
        /// </summary>
        /// <param name="dirName">文件夹的名称</param>
        /// <param name="pattern">文件后缀匹配规则</param>
        /// <param name="recursive">是否递归获取</param>
        /// <returns>文件的绝对路径</returns>
        public static List<string> GetFilesInDirectory(string dirName, string pattern = "*", bool recursive = true)
        {
            // A path that isn't an existing directory is logged and gives a new empty list, never
            // null, so callers can iterate the result directly.
            if (!IsDirectory(dirName))
            {
                LogManager.LogError("GetFilesInDirectory path is not directory : ", dirName);
                return new List<string>();
            }
            // Delegates to the DirectoryInfo overload, which checks again and does the scanning.
            return GetFilesInDirectory(new DirectoryInfo(dirName), pattern, recursive);
        }

        /// <summary>
        /// 获取多个文件夹内的文件
        /// </summary>
        /// <param name="dirNames">多个文件夹的名称</param>
        /// <param name="pattern">文件后缀匹配规则</param>
        /// <param name="recursive">是否递归获取</param>
        /// <returns>文件的绝对路径</returns>
        public static List<string> GetFilesInDirectories(string[] dirNames, string pattern = "*", bool recursive = true)
        {
            // A null or empty array gives an empty list without logging.
            if (dirNames == null || dirNames.Length == 0)
            {
                return new List<string>();
            }
            // Every entry is checked before any scanning starts. One invalid entry gives an empty
            // result for the whole call, even if the other folders are valid.
            DirectoryInfo[] directoryInfos = new DirectoryInfo[dirNames.Length];
            for (int i = 0, count = dirNames.Length; i < count; i++)
            {
                if (!IsDirectory(dirNames[i]))
                {
                    LogManager.LogError("GetFilesInDirectory path is not directory : ", dirNames[i]);
                    return new List<string>();
                }
                directoryInfos[i] = new DirectoryInfo(dirNames[i]);
            }
            // All entries are valid here. The DirectoryInfo[] overload concatenates their results
            // in array order.
            return GetFilesInDirectories(directoryInfos, pattern, recursive);
        }

        /// <summary>
        /// 获取文件夹内的文件
        /// </summary>
        /// <param name="directoryInfo">文件夹信息</param>
        /// <param name="pattern">文件后缀匹配规则</param>
        /// <param name="recursive">是否递归获取</param>
        /// <returns>文件的绝对路径</returns>
        public static List<string> GetFilesInDirectory(DirectoryInfo directoryInfo, string pattern, bool recursive = true)
        {
            // The check is repeated because this overload is public and can be called directly
            // with any DirectoryInfo.
            if (!IsDirectory(directoryInfo.FullName))
            {
                LogManager.LogError("GetFilesInDirectory path is not directory : ", directoryInfo.FullName);
                return new List<string>();
            }
            List<string> resultList = new List<string>();
            // The pattern must not be null, because Trim is called on it.
            if (!directoryInfo.Exists && pattern.Trim() == string.Empty)
                return resultList;

            // Only the file listing is guarded. An error here is logged, and the method still goes
            // on to the subfolders with whatever it has collected.
            try
            {
                foreach (FileInfo _file in directoryInfo.GetFiles(pattern))
                {
                    // FullName gives absolute paths, which DirectoryCopy and MakeRelativePath
                    // expect.
                    resultList.Add(_file.FullName);    //添加文件路径到列表中
                }
            }
            catch (Exception exception)
            {
                LogManager.LogException(exception);
            }

            // With recursive false, only files directly inside directoryInfo are returned.
            if (!recursive) return resultList;

            //GetDirectories取得子目录文件夹路径
            foreach (DirectoryInfo _fileDir in directoryInfo.GetDirectories())
            {
                // Depth-first order: this folder's files come first, then each subfolder's files
                // in GetDirectories order. GetDirectories is not inside the try, so its exceptions
                // reach the caller.
                resultList.AddRange(GetFilesInDirectory(_fileDir, pattern, true));
            }
            return resultList;
        }

        /// <summary>
        /// 获取多个文件夹内的文件
        /// </summary>
        /// <param name="directoryInfos">文件夹信息</param>
        /// <param name="pattern">文件后缀匹配规则</param>
        /// <param name="recursive">是否递归获取</param>
        /// <returns>文件的绝对路径</returns>
        public static List<string> GetFilesInDirectories(DirectoryInfo[] directoryInfos, string pattern, bool recursive = true)
        {
            List<string> resultList = new List<string>();
            foreach (DirectoryInfo _directoryInfo in directoryInfos)
            {
                // Unlike the string[] overload, the first non-directory entry stops the loop with
                // break. Results already gathered from earlier entries are still returned.
                if (!IsDirectory(_directoryInfo.FullName))
                {
                    LogManager.LogError("GetFilesInDirectory path is not directory : ", _directoryInfo.FullName);
                    break;
                }
                // An entry is scanned when it exists or the pattern isn't blank; the pattern must
                // not be null.
                if (_directoryInfo.Exists || !(pattern.Trim() == string.Empty))
                {
                    try
                    {
                        foreach (FileInfo _file in _directoryInfo.GetFiles(pattern))
                        {
                            resultList.Add(_file.FullName);    //添加文件路径到列表中
                        }
                    }
                    catch (Exception exception)
                    {
                        LogManager.LogException(exception);
                    }
                    // Subfolders go through the single-folder overload, which re-validates each
                    // folder and recurses further.
                    if (recursive)
                    {
                        //GetDirectories取得子目录文件夹路径
                        foreach (DirectoryInfo _fileDir in _directoryInfo.GetDirectories())
                        {
                            resultList.AddRange(GetFilesInDirectory(_fileDir, pattern, true));
                        }
                    }
                }
            }
            return resultList;
        }

        /// <summary>
        /// 获取文件夹内的文件
        /// </summary>
        /// <param name="dirName">文件夹路径</param>
        /// <param name="patterns">多个文件后缀匹配规则，如：new string[]{"*.png", "*.xlsx"}</param>
        /// <param name="recursive">是否递归获取</param>
        /// <returns>文件的绝对路径</returns>
        public static List<string> GetMultiFilesInDirectory(string dirName, string[] patterns, bool recursive = true)
        {
            if (!IsDirectory(dirName))
            {
                LogManager.LogError("GetMultiFilesInDirectory path is not directory : ", dirName);
                return new List<string>();
            }
            // Wraps the name and defers to the DirectoryInfo overload below.
            return GetMultiFilesInDirectory(new DirectoryInfo(dirName), patterns, recursive);
        }

        /// <summary>
        /// 获取文件夹内的文件
        /// </summary>
        /// <param name="directoryInfo">文件夹信息</param>
        /// <param name="patterns">多个文件后缀匹配规则</param>
        /// <param name="recursive">是否递归获取</param>
        /// <returns>文件的绝对路径</returns>
        public static List<string> GetMultiFilesInDirectory(DirectoryInfo directoryInfo, string[] patterns, bool recursive = true)
        {
            // Fails on a non-directory before looking at patterns. A null patterns array throws
            // when the loop below starts.
            if (!IsDirectory(directoryInfo.FullName))
            {
                LogManager.LogError("GetMultiFilesInDirectory path is not directory : ", directoryInfo.FullName);
                return new List<string>();
            }
            var resultList = new List<string>();
            // Runs a full scan for each pattern and concatenates the lists. For ["*.png","*.jpg"],
            // all PNGs come first, then all JPGs. A file that matches two patterns, such as "*"
            // and "*.png", appears twice.
            foreach (string pattern in patterns)
            {
                resultList.AddRange(GetFilesInDirectory(directoryInfo, pattern, recursive));
            }
            return resultList;
        }

        /// <summary>
        /// 删除文件夹内的文件
        /// </summary>
        /// <param name="dirName">文件夹路径</param>
        /// <param name="pattern">文件后缀匹配规则</param>
        /// <param name="recursive">是否递归遍历子文件夹删除子文件夹内的文件</param>
        public static void DeleteFilesInDirectory(string dirName, string pattern, bool recursive = true)
        {
            if (!IsDirectory(dirName))
            {
                LogManager.LogError("DeleteFilesInDirectory path is not directory : ", dirName);
                return;
            }
            // Validates the path string, then hands over to the DirectoryInfo overload.
            DeleteFilesInDirectory(new DirectoryInfo(dirName), pattern, recursive);
        }

        /// <summary>
        /// 删除文件夹内的文件
        /// </summary>
        /// <param name="directoryInfo">文件夹路径</param>
        /// <param name="pattern">文件后缀匹配规则</param>
        /// <param name="isRecursion">是否递归遍历子文件夹删除子文件夹内的文件</param>
        public static void DeleteFilesInDirectory(DirectoryInfo directoryInfo, string pattern, bool isRecursion = true)
        {
            if (!IsDirectory(directoryInfo.FullName))
            {
                LogManager.LogError("DeleteFilesInDirectory path is not directory : ", directoryInfo.FullName);
                return;
            }
            // A blank pattern deletes nothing and returns at once; "*" removes every file and
            // keeps the folders.
            if (!directoryInfo.Exists || pattern.Trim() == string.Empty)
                return;
            // The loop is inside the try, so the first file that can't be deleted stops deletion
            // of the rest of this folder's files. The error is logged and the subfolders are still
            // processed.
            try
            {
                foreach (FileInfo _file in directoryInfo.GetFiles(pattern))
                {
                    _file.Delete();
                }
            }
            catch (Exception exception)
            {
                LogManager.LogException(exception);
            }

            // With isRecursion false, only files directly in this folder are considered.
            if (!isRecursion) return;

            // Subfolders are visited after this folder's files. GetDirectories is outside the try,
            // so a failure there reaches the caller.
            foreach (DirectoryInfo _fileDir in directoryInfo.GetDirectories())
            {
                DeleteFilesInDirectory(_fileDir, pattern, true);
            }
        }

        /// <summary>
        /// 是否是文件夹
        /// </summary>
        /// <param name="path">路径</param>
        /// <returns>路径是否存在并且对应一个文件夹</returns>
        public static bool IsDirectory(string path)
        {
            // Directory.Exists is false for null, empty, missing paths and files, so the attribute
            // test only runs for existing folders.
            return Directory.Exists(path) && ((File.GetAttributes(path) & FileAttributes.Directory) == FileAttributes.Directory);
        }

        /// <summary>
        /// 是否是空文件夹
        /// </summary>
        /// <param name="path">路径</param>
        /// <returns>路径不是文件夹，或文件夹内没有文件</returns>
        public static bool IsEmptyDirectory(string path)
        {
            // True when the path isn't a folder, or when a full recursive scan finds no files. A
            // folder that holds only empty subfolders counts as empty. The scan walks the whole
            // tree.
            return !IsDirectory(path) || !(GetFilesInDirectory(path).Count > 0);
        }

        /// <summary>
        /// 将fromPath相对toPath，并返回相对路径
        /// </summary>
        /// <param name="fromPath">相对的对象</param>
        /// <param name="toPath">被相对的对象</param>
        /// <returns>相对路径</returns>
        public static string MakeRelativePath(string fromPath, string toPath)
        {
            // A null or empty argument on either side gives an empty string.
            if (string.IsNullOrEmpty(fromPath) || string.IsNullOrEmpty(toPath))
            {
                return string.Empty;
            }
            // GetFullPath resolves relative input against the current directory. A path that isn't
            // an existing folder is treated as a file, and its parent folder is used. A folder
            // that doesn't exist yet is therefore treated like a file too.
            var absoluteFromPath = Path.GetFullPath(fromPath);
            if (!IsDirectory(absoluteFromPath))
            {
                absoluteFromPath = Path.GetDirectoryName(absoluteFromPath);
            }

            // The same reduction is applied to the target, so the comparison below is between two
            // folders.
            var absoluteToPath = Path.GetFullPath(toPath);
            if (!IsDirectory(absoluteToPath))
            {
                absoluteToPath = Path.GetDirectoryName(absoluteToPath);
            }

            // GetDirectoryName returns null for a root such as "C:\", which ends in an empty
            // string here.
            if (absoluteFromPath == null || absoluteToPath == null)
            {
                return string.Empty;
            }

            string result;
            // Both ends resolve to the same folder, so the result is just the target's name. For
            // example, from "C:\src" to "C:\src\b.txt" gives "b.txt". MakeRelativeUri would give
            // an empty string for equal folders, which is why this case is separate.
            if (new Uri(absoluteFromPath) == new Uri(absoluteToPath))
            {
                result = Path.GetFileName(toPath);
            }
            else
            {
                absoluteFromPath = CombinePath(absoluteFromPath, ".");
                var fromUri = new Uri(absoluteFromPath);
                var toUri = new Uri(absoluteToPath);
                // MakeRelativeUri escapes characters such as spaces as "%20"; unescaping gives the
                // plain names back. Going up works too: from "C:\src\x" to the folder "C:\src\y"
                // gives "../y".
                result = Uri.UnescapeDataString(fromUri.MakeRelativeUri(toUri).ToString());
                // Converts '/' to the platform separator. On Windows "a/c" becomes "a\c"; on Unix
                // both characters are '/'.
                result = result.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
                // For a file target, only its folder was made relative, so the file name is added
                // back. "a" and "b.txt" give "a/b.txt", and CombinePath also turns any '\' from
                // the previous step into '/'.
                if (!IsDirectory(toPath))
                {
                    result = CombinePath(result, Path.GetFileName(toPath));
                }
            }
            return result;
        }

        /// <summary>
        /// 路径拼接
        /// </summary>
        /// <param name="paths">路径列表</param>
        /// <returns>拼接后的路径</returns>
        public static string CombinePath(params string[] paths)
        {
            // An empty argument list is logged and gives an empty string. A null array, or a null
            // element anywhere, throws when the code touches it.
            if (paths.Length == 0)
            {
                LogManager.LogError("CombinePath paths is empty");
                return string.Empty;
            }
            // The first segment gets backslashes replaced and always ends with '/'. So a single
            // argument "a" returns "a/", and "C:\x" becomes "C:/x/".
            var path = paths[0].Replace("\\", "/");
            var combinePath = new StringBuilder();
            const string separator = "/";
            if (!path.EndsWith(separator))
                path = path + separator;
            combinePath.Append(path);

            for (int i = 1; i < paths.Length; i++)
            {
                var tempPath = paths[i].Replace("\\", "/");
                // Only one leading slash is removed, so "/c" becomes "c" but "//c" keeps one slash
                // and the result has a double slash.
                if (tempPath.StartsWith("/"))
                {
                    tempPath = tempPath.Substring(1);
                }
                // Middle segments end up with exactly one added '/'. An existing trailing slash is
                // removed and put back, so "b/" and "b" both become "b/".
                if (i != paths.Length - 1)
                {
                    if (tempPath.EndsWith("/"))
                    {
                        tempPath = tempPath.Substring(0, tempPath.Length - 1) + separator;
                    }
                    else
                    {
                        tempPath = tempPath + separator;
                    }
                }

                // The last segment is appended exactly as it is, so a trailing '/' survives. For
                // example, ("a\\b", "/c", "d/") gives "a/b/c/d/", and ("Prefabs/Brick3D",
                // "Prefab/") gives "Prefabs/Brick3D/Prefab/".
                combinePath.Append(tempPath);
            }
            return combinePath.ToString();
        }

        /// <summary>
        /// 去除路径中名称的后缀
        /// </summary>
        /// <param name="path">路径</param>
        /// <returns>返回去除文件名后缀后的路径</returns>
        public static string GetPathWithoutExtension(string path)
        {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }
            // Looks for the last '.' anywhere in the path. "UI/icon.png" becomes "UI/icon", and
            // "x.tar.gz" becomes "x.tar". A dot in a folder name also counts when the file has
            // none: "a.b/c" becomes "a".
            var index = path.LastIndexOf('.');
            if (index < 0 || index >= path.Length)
            {
                return path;
            }

            return path.Substring(0, index);
        }

        /// <summary>
        /// 获取扩展名的[.] (xx.png->png)
        /// </summary>
        /// <param name="name">文件名称（.jpg）</param>
        /// <returns>jpg</returns>
        public static string GetExtensionWithoutPoint(string name)
        {
            // Path.GetExtension gives ".png" for "xx.png", which becomes "png" below. It gives an
            // empty string when there is no extension, and null for null input; both are returned
            // as they are.
            var ext = Path.GetExtension(name);
            if (string.IsNullOrEmpty(ext))
            {
                return ext;
            }

            if (ext[0] != '.')
            {
                return ext;
            }

            // Drops the leading dot.
            return ext.Substring(1);
        }

        /// <summary>
        /// 获取扩展名的[.] (xx.png->.png)
        /// </summary>
        /// <param name="name">文件名称（png）</param>
        /// <returns>.jpg</returns>
        public static string GetExtensionWithPoint(string name)
        {
            // Null or empty input comes back unchanged.
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }
            // Path.GetExtension already includes the dot, so "xx.png" returns ".png" here. A bare
            // "png" has no dot, so it has no extension and gives an empty string.
            string fileExt = Path.GetExtension(name);
            if (string.IsNullOrEmpty(fileExt) || fileExt.StartsWith("."))
            {
                return fileExt;
            }

            // Prefixes a dot through StringUtils.LinkText when the extension doesn't start with
            // one.
            return StringUtils.LinkText(".", fileExt);
        }

        /// <summary>
        /// 将路径处理为名称
        /// </summary>
        /// <param name="pathString">路径字符串</param>
        /// <returns>名称</returns>
        public static string PathToNameString(string pathString)
        {
            // Replaces both separators with '_', then trims and lowercases with the current
            // culture. For example, "UI/Main\\Bg.png" becomes "ui_main_bg.png". The result can't
            // be turned back into a path reliably.
            return pathString.Replace("/", "_").Replace("\\", "_").Trim().ToLower();
        }

        /// <summary>
        /// 删除Unity的文件夹及其meta文件
        /// </summary>
        /// <param name="path">文件夹路径</param>
        public static void DeleteUnityDirectory(string path)
        {
            // Deletes the folder and its contents first, then the matching ".meta" file beside it.
            DirectoryDelete(path);
            // "Assets/Foo" gives "Assets/Foo.meta". ChangeExtension replaces an existing
            // extension, so the path must not end with a separator and its last name should
            // contain no dot; "Assets/My.Folder" would give "Assets/My.meta".
            FileUtils.FileDelete(Path.ChangeExtension(path, "meta"));
        }

        /// <summary>
        /// 获取所有子文件夹
        /// </summary>
        /// <param name="path">父文件夹路径</param>
        /// <returns>子文件夹列表</returns>
        public static DirectoryInfo[] GetChildDirectorys(string path)
        {
            // Returns only direct children. DirectoryInfo.GetDirectories throws
            // DirectoryNotFoundException when the folder is missing.
            DirectoryInfo folder = new DirectoryInfo(path);
            return folder.GetDirectories();
        }

        /// <summary>
        /// Keeps the name and the path in step. The name is relative to ArchivePath, so
        /// "list2.json" becomes "&lt;persistent&gt;/archive/list2.json". Code that copied the old
        /// path earlier keeps the stale value.
        /// </summary>
        public static void SetServerList(string serverList)
        {
            ServerListFileName = serverList;
            ServerListFilePath = CombinePath(ArchivePath, ServerListFileName);
        }

        #endregion

        public static string GetFullPathFromAssetPathWithExtension(string assetPath)
        {
            // Maps "Assets/Resources/UI/a.png" to "<AssetsPath>/Resources/UI/a.png", keeping the
            // extension. A path outside Resources gives an empty middle part, and the result
            // becomes "<AssetsPath>/Resources/" itself.
            return GetFullPathFromResourcePath(GetResourcePathFromAssetPathWithExtension(assetPath));
        }

        public static string GetFullPathFromAssetPath(string assetPath)
        {
            // The extension is dropped on the way, so "Assets/Resources/UI/a.png" gives
            // "<AssetsPath>/Resources/UI/a", without ".png".
            return GetFullPathFromResourcePath(GetResourcePathFromAssetPath(assetPath));
        }

        public static string GetFullPathFromResourcePath(string resourcePath)
        {
            // A three-part join. "Resources" gets a trailing '/', and resourcePath is appended
            // unchanged.
            return CombinePath(AssetsPath, ResourcesName, resourcePath);
        }

        public static string GetResourcePathFromFullPath(string fileFullPath)
        {
            // Relative to "<AssetsPath>/Resources", keeping the extension.
            // "<AssetsPath>/Resources/Prefabs/a.prefab" gives "Prefabs/a.prefab". A file outside
            // that folder gives a path starting with "..".
            return MakeRelativePath(CombinePath(AssetsPath, ResourcesName), fileFullPath);
        }

        public static string GetAssetPathFromFullPath(string fileFullPath)
        {
            // Prefixes "Assets/" to the path relative to AssetsPath, so "<AssetsPath>/UI/a.png"
            // gives "Assets/UI/a.png".
            return CombinePath(AssetsName, MakeRelativePath(AssetsPath, fileFullPath));
        }

        public static string GetPatchBundleKeyFromAssetPath(string assetPath)
        {
            // Same transform as PathToNameString. "Assets/UI/A.png" becomes "assets_ui_a.png".
            return assetPath.Replace("/", "_").Replace("\\", "_").Trim().ToLower();
        }

        public static string GetAssetPathFromPatchBundleKey(string patchBundleKey)
        {
            // Only a partial inverse of the key transform. Every '_' turns into '/', including
            // underscores that were part of names, and the lowercasing stays. For example,
            // "prefabs_ui_main" gives "prefabs/ui/main".
            return patchBundleKey.Replace("_", "/");
        }

        public static string GetArchivePathFromAssetPath(string assetPath)
        {
            // The whole result is lowercased, including the DownloadArchivePath prefix. Downloaded
            // files must therefore sit at the lowercased location on case-sensitive file systems.
            return CombinePath(DownloadArchivePath, assetPath).ToLower();
        }

        public static string GetResourcePathFromAssetPath(string assetPath)
        {
            // Needs the "Assets/Resources" prefix written with '/'. Backslash paths and paths
            // outside Resources give an empty string.
            if (assetPath.StartsWith(ResourcesAssetPath))
            {
                // The extension is removed first, then the prefix.
                // "Assets/Resources/Prefabs/UIs/Foo.prefab" gives "Prefabs/UIs/Foo".
                return Path.ChangeExtension(assetPath, null).Substring(ResourcesAssetPath.Length).TrimStart('/');
            }
            return string.Empty;
        }

        public static string GetResourcePathFromAssetPathWithExtension(string assetPath)
        {
            if (assetPath.StartsWith(ResourcesAssetPath))
            {
                // Same as above, but the extension stays: "Prefabs/UIs/Foo.prefab".
                return assetPath.Substring(ResourcesAssetPath.Length).TrimStart('/');
            }
            return string.Empty;
        }

        public static string GetAssetPathFromResourcePath(string resourcePath)
        {
            // Reverses GetResourcePathFromAssetPath except for the extension: "Prefabs/a" gives
            // "Assets/Resources/Prefabs/a".
            return CombinePath(ResourcesAssetPath, resourcePath);
        }

        public static string GetPrefabPathFromResourcePath(string assetPath)
        {
            // Strips the "Prefabs" prefix and the extension. "Prefabs/UIs/LoadingView.prefab"
            // gives "UIs/LoadingView", and input without the prefix gives an empty string.
            if (assetPath.StartsWith(PrefabsResourcePath))
            {
                return Path.ChangeExtension(assetPath, null).Substring(PrefabsResourcePath.Length).TrimStart('/');
            }
            return string.Empty;
        }


        public static string GetResourcePathFromPrefabPath(string prefabPath)
        {
            // Inverse of the method above without the extension: "UIs/LoadingView" gives
            // "Prefabs/UIs/LoadingView".
            return CombinePath(PrefabsResourcePath, prefabPath);
        }

        public static string GetResourcePathFromAudioPath(string audioPath)
        {
            // "bgm/main" gives "Audios/bgm/main".
            return CombinePath(AudiosResourcePath, audioPath);
        }

        public static string GetStreamingAssetsBundlePath(string filePath)
        {
            // Anything that isn't under the packaged streaming folder is returned unchanged.
            if (!filePath.StartsWith(StreamingAssetsWWWPath))
                return filePath;
            // With prefix "<sa>/", the input "<sa>/bundles/ui" becomes
            // "Assets/StreamingAssets/bundles/ui" and is then mapped to the lowercased
            // "<persistent>/archive/<version>/assets/streamingassets/bundles/ui".
            var path = GetArchivePathFromAssetPath(CombinePath(AssetsName, StreamingAssetsName, filePath.Substring(StreamingAssetsWWWPath.Length)).TrimStart('/'));
            // A downloaded copy wins when it exists. Otherwise the packaged path is used.
            if (!File.Exists(path))
                return filePath;
            return path;
        }

        public static string GetFullPathFromArchivePath(string fileArchivePath)
        {
            // Unlike GetArchivePathFromAssetPath, this does not lowercase. The caller must pass
            // the stored (lowercased) form to reach the same file.
            return CombinePath(DownloadArchivePath, fileArchivePath);
        }

        public static string GetArchivePathFromFullPath(string fileFullPath)
        {
            // Paths outside DownloadArchivePath give an empty string. Otherwise the prefix and any
            // leading '/' are removed.
            if (fileFullPath.StartsWith(DownloadArchivePath))
            {
                return fileFullPath.Substring(DownloadArchivePath.Length).TrimStart('/');
            }
            return string.Empty;
        }

        public static string GuangBoDownloadUrl
        {
            get
            {
                // Plain concatenation with no separator handling, so ServerBaseURL has to end with
                // '/' for the address to be well formed. The config is read on every access.
                return ConfigManager.AppInfoConfig.ServerBaseURL + "guangbo.json";
            }
        }
        public static string LogUploadUrl
        {
            get
            {
                // On every read: the configured Channel string is converted to the Channel enum,
                // with Channel.Default passed as the fallback, and cast to int as the table id.
                // The LogUploadURI from that TableTemplateChannel row is then joined to
                // UploadServerBaseURL with CombinePath, which puts exactly one slash between them.
                return CombinePath(ManagerMediator.DataManager.ConfigManager.ClientConfig.UploadServerBaseURL, ManagerMediator.DataManager.GetTableData<TableTemplateChannel>((int)StringUtils.ToEnum<Channel>(ManagerMediator.DataManager.ConfigManager.ClientConfig.Channel, Channel.Default)).LogUploadURI);
            }
        }
        public static string BrickMaterialResourcePath
        {
            get
            {
                // The trailing '/' survives because it is the last segment:
                // "Prefabs/Brick3D/Materials/".
                return CombinePath(PrefabsBrick3DsResourcePath, "Materials/");
            }
        }

        /// <summary>
        /// 获取砖块贴图的路径
        /// </summary>
        /// <param name="name">名称</param>
        /// <returns>路径</returns>
        public static string GetBrickTexturePath(string name)
        {
            // "wall" gives "Prefabs/Brick3D/Textures/wall". A null name throws inside CombinePath.
            return CombinePath(PrefabsBrick3DsResourcePath, "Textures", name);
        }

        //砖块容器资源
        public static string BrickContainResourcePath
        {
            get
            {
                // Builds on BrickPrefabResourcePath, whose trailing '/' stops CombinePath from
                // adding another: "Prefabs/Brick3D/Prefab/BrickContain".
                return CombinePath(BrickPrefabResourcePath, "BrickContain");
            }
        }
        public static string BrickSkinResourceBasePath
        {
            get
            {
                // Lowercase "skin" folder: "Prefabs/Brick3D/skin", with no trailing slash.
                return CombinePath(PrefabsBrick3DsResourcePath, "skin");
            }
        }

        //BrickCube资源
        public static string BrickCubeResourcePath
        {
            get
            {
                // "Prefabs/Brick3D/Prefab/BrickCube".
                return CombinePath(BrickPrefabResourcePath, "BrickCube");
            }
        }

        //BrickCamera资源
        public static string BrickCameraResourcePath
        {
            get
            {
                // "Prefabs/Brick3D/Prefab/BrickCamera".
                return CombinePath(BrickPrefabResourcePath, "BrickCamera");
            }
        }
        //Brick预制路径
        public static string BrickPrefabResourcePath
        {
            get
            {
                // Ends with '/'. The Contain, Cube and Camera getters depend on that to avoid a
                // double slash.
                return CombinePath(PrefabsBrick3DsResourcePath, "Prefab/");
            }
        }

        /// <summary>
        /// 战斗预制路径
        /// </summary>
        public static string BattlePrefabResourcePath
        {
            get
            {
                // The battle tree mirrors the brick tree under "Prefabs/Battle3D". This one is
                // "Prefabs/Battle3D/Prefab/".
                return CombinePath(PrefabsBattle3DsResourcePath, "Prefab/");
            }
        }
        /// <summary>
        /// 战斗材质路径
        /// </summary>
        public static string BattleMaterialResourcePath
        {
            get
            {
                // "Prefabs/Battle3D/Materials/", with the trailing slash kept.
                return CombinePath(PrefabsBattle3DsResourcePath, "Materials/");
            }
        }

        public static string BattleCubeResourcePath
        {
            get
            {
                // Uses the "BrickCube" file name under the battle prefab folder:
                // "Prefabs/Battle3D/Prefab/BrickCube".
                return CombinePath(BattlePrefabResourcePath, "BrickCube");
            }
        }
        public static string BattleCameraResourcePath
        {
            get
            {
                // "Prefabs/Battle3D/Prefab/BrickCamera".
                return CombinePath(BattlePrefabResourcePath, "BrickCamera");
            }
        }
        /// <summary>
        /// 获取砖块贴图的路径
        /// </summary>
        /// <param name="name">名称</param>
        /// <returns>路径</returns>
        public static string GetBattleTexturePath(string name)
        {
            // The battle counterpart of GetBrickTexturePath: "Prefabs/Battle3D/Textures/<name>".
            return CombinePath(PrefabsBattle3DsResourcePath, "Textures", name);
        }
        public static string BattleContainResourcePath
        {
            get
            {
                // "Prefabs/Battle3D/Prefab/BrickContain".
                return CombinePath(BattlePrefabResourcePath, "BrickContain");
            }
        }
        public static string BattleSkinResourceBasePath
        {
            get
            {
                // "Prefabs/Battle3D/skin".
                return CombinePath(PrefabsBattle3DsResourcePath, "skin");
            }
        }
        public static string FullScreenUIViewResourcePath
        {
            get
            {
                // Widget prefabs keep their ".prefab" extension:
                // "Prefabs/UIs/Widgets/UIView/FullScreenUIView.prefab".
                return CombinePath(PrefabsUIsWidgetsResourcePath, "UIView/FullScreenUIView.prefab");
            }
        }

        public static string PopUpUIViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsWidgetsResourcePath, "UIView/PopUpUIView.prefab");
            }
        }

        public static string LinkImageTextResourcePath
        {
            get
            {
                // The BuiltIn widget getters from here down all follow
                // "Prefabs/UIs/Widgets/BuiltIn/<Name>.prefab".
                return CombinePath(PrefabsUIsWidgetsResourcePath, "BuiltIn/LinkImageText.prefab");
            }
        }
        public static string BmpFontTextResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsWidgetsResourcePath, "BuiltIn/BmpFontText.prefab");
            }
        }

        public static string GradientTextResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsWidgetsResourcePath, "BuiltIn/GradientText.prefab");
            }
        }

        public static string ScrollViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsWidgetsResourcePath, "BuiltIn/ScrollView.prefab");
            }
        }
        public static string SmartScrollViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsWidgetsResourcePath, "BuiltIn/SmartScrollView.prefab");
            }
        }
        
        public static string MultiSmartScrollViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsWidgetsResourcePath, "BuiltIn/MultiSmartScrollView.prefab");
            }
        }
        

        public static string TextSliderResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsWidgetsResourcePath, "BuiltIn/TextSlider.prefab");
            }
        }


        public static string EffectUIAnimationsCombetTextsPath
        {
            get
            {
                // "EffectsUI/Animations/NonReferences/CombetTexts", a folder-level path with no
                // extension.
                return CombinePath(EffectUIAnimationsNonReferencesPath, "CombetTexts");
            }
        }

        public static string EffectUITankChouKaAnimationsResourcePath
        {
            get
            {
                // Points at an animator controller file with its ".controller" extension under the
                // NonReferences folder.
                return CombinePath(EffectUIAnimationsNonReferencesPath, "UITank_ChouKa_XiYou_Move.controller");
            }
        }

        public static string EffectUITankDrawShowAnimationsResourcePath
        {
            get
            {
                return CombinePath(EffectUIAnimationsNonReferencesPath, "TankDrawShowUIView_1.controller");
            }
        }

        public static string MultiTextSliderResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsWidgetsResourcePath, "BuiltIn/MultiTextSlider.prefab");
            }
        }
        public static string ToggleGroupResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsWidgetsResourcePath, "BuiltIn/ToggleGroup.prefab");
            }
        }
        public static string ToggleSmartScrollViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsWidgetsResourcePath, "BuiltIn/ToggleSmartScrollView.prefab");
            }
        }

        public static string UIContentResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsWidgetsResourcePath, "BuiltIn/UIContent.prefab");
            }
        }

        public static string CountSelectorResourcePath
        {
            get
            {
                // The Function widgets follow "Prefabs/UIs/Widgets/Function/<Name>.prefab".
                return CombinePath(PrefabsUIsWidgetsResourcePath, "Function/CountSelector.prefab");
            }
        }

        public static string BoxProgressResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsWidgetsResourcePath, "Function/BoxProgress.prefab");
            }
        }
        public static string MatterIconViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsWidgetsResourcePath, "Function/MatterIconView.prefab");
            }
        }
        public static string MaxOverLapMatterIconViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsWidgetsResourcePath, "Function/MaxOverLapMatterIconView.prefab");
            }
        }

        public static string MenuResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsWidgetsResourcePath, "Function/Menu.prefab");
            }
        }

        public static string PlayerHeadResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsWidgetsResourcePath, "Function/PlayerHeadView.prefab");
            }
        }
        public static string QiPaoResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsWidgetsResourcePath, "Function/QiPao.prefab");
            }
        }

        public static string CameraMaskResourcePath
        {
            get
            {
                // Uses the cameras prefab root: "Prefabs/Cameras/Other/CameraMask_Skill.prefab".
                return CombinePath(PrefabsCamerasResourcePath, "Other/CameraMask_Skill.prefab");
            }
        }

        public static string TankDeathTextureResourcePath
        {
            get
            {
                // Extends the Mask texture folder with no extension:
                // "Models/Roles/Tanks/Textures/Mask/TankModel_DeathBlend".
                return CombinePath(TankMaskTextureResourcePath, "TankModel_DeathBlend");
            }
        }

        public static string UI3DLightResourcePath
        {
            get
            {
                // "Prefabs/Lights/UI3DLight".
                return CombinePath(PrefabsLightsResourcePath, "UI3DLight");
            }
        }

        public static string UIGreyMaterialResourcePath
        {
            get
            {
                // "UI/Materials/UIGrey.mat". Material and texture getters keep their asset
                // extensions.
                return CombinePath(UIMaterialsResourcePath, "UIGrey.mat");
            }
        }
        public static string UI3DActorRenderTextureResourcePath
        {
            get
            {
                // "UI/Textures/UI3DActor.renderTexture".
                return CombinePath(UITexturesResourcePath, "UI3DActor.renderTexture");
            }
        }
        public static string UIMovieRenderTextureResourcePath
        {
            get
            {
                return CombinePath(UITexturesResourcePath, "Movie.renderTexture");
            }
        }

        public static string HallBackgroundResourcePath
        {
            get
            {
                // A scene prefab without an extension: "Prefabs/Scenes/ZhuCheng/HallRender_Back".
                return CombinePath(PrefabsScenesResourcePath, "ZhuCheng/HallRender_Back");
            }
        }
        public static string WalletElementPath
        {
            get
            {
                // From here the element-view getters mostly follow "Prefabs/UIs/<Feature>/<Name>"
                // without an extension, for example
                // "Prefabs/UIs/NewerRedCoin/WalletFrame/WalletElement". Each read rebuilds the
                // string.
                return CombinePath(PrefabsUIsResourcePath, "NewerRedCoin/WalletFrame/WalletElement");
            }
        }

        public static string PlanElementPath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "NewerRedCoin/WalletFrame/PlanElement");
            }
        }

        public static string WorkElementPath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "NewerRedCoin/WalletFrame/WorkElement");
            }
        }

        public static string RecordElementPath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "NewerRedCoin/TiXian/RecordElement");
            }
        }

        public static string TowerNativeResourcePath
        {
            get
            {
                // "Prefabs/UIs/NewerRedCoin/NativeBg".
                return CombinePath(PrefabsUIsResourcePath, "NewerRedCoin/NativeBg");
            }
        }

        public static string RedPacketPlunderRobbedElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "RedPacketPlunder/RedPacketPlunderRobbedElementView");
            }
        }
        public static string RedPacketPlunderEnemyElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "RedPacketPlunder/RedPacketPlunderEnemyElementView");
            }
        }
        public static string RedPacketPlunderRecordElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "RedPacketPlunder/RedPacketPlunderRecordElementView");
            }
        }

        public static bool IsUIPrefabPath(string resourcePath)
        {
            // A substring test anywhere in the string, not a prefix test.
            // "Assets/Resources/Prefabs/UIs/X" and "Prefabs/UIEffects/Y" both match,
            // "Prefabs/Scenes/Z" does not, and null or empty gives false. Every "Prefabs/UIs/..."
            // getter in this class produces a matching path.
            return !string.IsNullOrEmpty(resourcePath) && (resourcePath.Contains(PrefabsUIsResourcePath) || resourcePath.Contains(PrefabsUIEffectsResourcePath));
        }

        public static string ActivityDengJiLiBaoElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/Activity/ActivityDengJiLiBaoElementView". The Activity getters that
                // follow share this folder, some of them one level deeper.
                return CombinePath(PrefabsUIsResourcePath, "Activity/ActivityDengJiLiBaoElementView");
            }
        }

        public static string ActivityFenXiangYouLiElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/ActivityFenXiangYouLiElementView");
            }
        }

        public static string ActivityDanChongElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/ActivityDanChongElementView");
            }
        }

        public static string ActivityLoginChongZhiElementViewResourcePath
        {
            get
            {
                // One level deeper than the other activity views:
                // "Prefabs/UIs/Activity/LoginChongZhi/ActivityLoginChongZhiElementView".
                return CombinePath(PrefabsUIsResourcePath, "Activity/LoginChongZhi/ActivityLoginChongZhiElementView");
            }
        }

        public static string ActivityLunPanRankElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/TuanGouTuanXiao/ActivityLunPanRankElementView");
            }
        }

        public static string ActivityTuanGouDaLaoElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/TuanGouTuanXiao/ActivityTuanGouDaLaoElementView");
            }
        }


        public static string ActivityZhongQiuBuyElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/ActivityZhongQiuBuyElementView");
            }
        }

        public static string ActivityZhongQiuElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/ActivityZhongQiuElementView");
            }
        }
        public static string ActivityJiFenDuiHuanViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/ActivityJiFenDuiHuanElementView");
            }
        }
        public static string ActivityXianShiZheKouViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/ActivityXianShiZheKouElementView");
            }
        }
        public static string ActivityLianChongElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/ActivityLianChongHaoLiElementView");
            }
        }
        public static string AirdropWarElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/AirdropWar/AirdropWarMissionElementView".
                return CombinePath(PrefabsUIsResourcePath, "AirdropWar/AirdropWarMissionElementView");
            }
        }

        public static string AirdropWarBoxElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "AirdropWar/AirdropWarBoxMissionElementView");
            }
        }

        public static string XingYuNvShenElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/XingYunNvShenPopItemElementView");
            }
        }
        public static string ActivityShouChongElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/ActivityShouChongElementView");
            }
        }
        public static string ActivityShenZhuangRankElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/Activity/XianShiShenZhuang/ShenZhuangJiFenRankElementView".
                return CombinePath(PrefabsUIsResourcePath, "Activity/XianShiShenZhuang/ShenZhuangJiFenRankElementView");
            }
        }
        public static string ActivityShenZhuangRankRewardElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/XianShiShenZhuang/ShenZhuangRankRewardElementView");
            }
        }
        public static string JiFenRewardElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/JiFenRewardElementView");
            }
        }
        public static string FuLiFangSongElemenViewResourcePath
        {
            get
            {
                // Unlike its neighbours, this one includes ".prefab", so the result is
                // "Prefabs/UIs/Activity/FuLiFangSongElementView.prefab".
                return CombinePath(PrefabsUIsResourcePath, "Activity/FuLiFangSongElementView.prefab");
            }
        }

        public static string ActivitySuperFiveGoldElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/ActivitySuperFiveGoldElementView");
            }
        }
        public static string ActivityZhaoMuTankeElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/ActivityZhaoMuTankeElementView");
            }
        }

        public static string ActivityQuanMingFuLiElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/QuanMingFuLiElementView");
            }
        }
        public static string ActivityChengZhangJiJinElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/ChengZhangJiJiniElementView");
            }
        }

        public static string ActivityKaiFuJingSaiElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/Activity/KaiFuJingSai/ActivityKaiFuJingSaiElementView".
                return CombinePath(PrefabsUIsResourcePath, "Activity/KaiFuJingSai/ActivityKaiFuJingSaiElementView");
            }
        }

        public static string ActivityKaiFuJingSaiRankingListElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/KaiFuJingSai/ActivityKaiFuJingSaiRankingListElementView");
            }
        }

        public static string ActivityXianShiZhuanHuanElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/XianShiZhuanHuanElementView");
            }
        }

        public static string VIPTextElementViewResourcePath
        {
            get
            {
                // Under the Human folder, not Activity: "Prefabs/UIs/Human/VIPTextElementView".
                return CombinePath(PrefabsUIsResourcePath, "Human/VIPTextElementView");
            }
        }
        public static string ActivityVIPFuLiEveryDayElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/VipFuLiEveryDayElementView");
            }
        }
        public static string ActivityVIPFuLiWeeklyElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/VipFuLiWeeklyElementView");
            }
        }
        public static string ActivityQianDaoElementPanelElementViewSingleResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/ActivityQianDaoElementPanelElementView");
            }
        }
        public static string ActivityHaoHuaQianDaoElementPanelElementViewSingleResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/ActivityHaoHuaQianDaoElementPanelElementView");
            }
        }

        public static string ActivityJunBeiJingSaiElementViewSingleResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/AtvciityJunBeiJingSaiElementView");
            }
        }

        public static string ActivityToggleElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/ActivityToggleElementView");
            }
        }

        public static string ChatEmojiContentElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/Chat/ChatEmoji/EmojiImage".
                return CombinePath(PrefabsUIsResourcePath, "Chat/ChatEmoji/EmojiImage");
            }
        }

        public static string ChatContentElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Chat/ChatElementView");
            }
        }
        public static string ChengYuanSkillIconResourcePath
        {
            get
            {
                // Includes ".prefab": "Prefabs/UIs/ChengYuan/ChengYuanSkillIcon.prefab".
                return CombinePath(PrefabsUIsResourcePath, "ChengYuan/ChengYuanSkillIcon.prefab");
            }
        }
        public static string ChengYuanZhaoMuBagViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ChengYuanZhaoMu/ChengYuanInZhaoMuBagElementView.prefab");
            }
        }



        public static string CombatSkillLiHuiPath
        {
            get
            {
                // "Prefabs/UIs/Combat/Battle/CombatSkillLiHui".
                return CombinePath(PrefabsUIsResourcePath, "Combat/Battle/CombatSkillLiHui");
            }
        }

        public static string UICurrencyTiaoViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "CurrencyTiao/UICurrencyTiaoElementView");
            }
        }

        public static string CurrencyItemViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "CurrencyTiao/CurrencyItemElementView");
            }
        }

        public static string DailyMissionElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/FuBen/Daily/DailyMisssionElementView". The string is used exactly
                // as written, so it must match the asset's name on disk.
                return CombinePath(PrefabsUIsResourcePath, "FuBen/Daily/DailyMisssionElementView");
            }
        }
        public static string QunYingLevelElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "FuBen/Daily/QunYingLevelElementView");
            }
        }
        public static string DailyStageElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "FuBen/Daily/DailyStageElementView");
            }
        }
        public static string HotRedDragCardBoxElementViewResourcePath
        {
            get
            {
                // With extension: "Prefabs/UIs/DrawCard/HotRedDrawCardBoxElementView.prefab".
                return CombinePath(PrefabsUIsResourcePath, "DrawCard/HotRedDrawCardBoxElementView.prefab");
            }
        }
        public static string ZhongQiuBoxElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/ZhongQiuBoxElementView.prefab");
            }
        }

        public static string JiFenZhuanPanBoxElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/JiFenZhuanPanBoxElementView.prefab");
            }
        }

        public static string EquipCurrentAndPrePropResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Equip/EquipCurrentAndPrePropElementView");
            }
        }
        public static string ChengYuanCurrentAndPrePropResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ChengYuan/ChengYuanCurrentAndPrePropElementView");
            }
        }
        public static string TeJiCurrentAndPrePropResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "TeJi/TeJiCurrentAndPrePropElementView");
            }
        }

        public static string EquipCurrentPropResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Equip/EquipCurrentPropElementView");
            }
        }
        public static string TeJiCurrentPropElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "TeJi/TeJiCurrentPropElementView");
            }
        }

        public static string TeJiCurrentDescViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "TeJi/TeJiCurrentDescView");
            }
        }


        public static string FuBenMissionBoxElementView
        {
            get
            {
                // "Prefabs/UIs/FuBen/Mission/FuBenMissionBoxElementView".
                return CombinePath(PrefabsUIsResourcePath, "FuBen/Mission/FuBenMissionBoxElementView");
            }
        }
        public static string FuBenMissionContentElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "FuBen/Mission/FuBenMissionElementView");
            }
        }
        public static string FuBenMissionPerBackgroundElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "FuBen/Mission/FuBenMissionPerBackgroundElementView");
            }
        }
        public static string FuBenSaoDangElementVeiwResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "FuBen/SaoDang/FuBenSaoDangElementVeiw");
            }
        }
        public static string FuBenSaoDangDropElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "FuBen/SaoDang/FuBenSaoDangDropElementView");
            }
        }

        public static string FuBenStageContentElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "FuBen/Stage/FuBenStageElementView");
            }
        }

        public static string FriendElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Chat/FriendElementView");
            }
        }

        public static string LoadingViewResourcePath
        {
            get
            {
                // A top-level UI prefab: "Prefabs/UIs/LoadingView".
                return CombinePath(PrefabsUIsResourcePath, "LoadingView");
            }
        }

        public static string HaoYouItemResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "HaoYou/HaoYouElementView");
            }
        }

        public static string HuiShouLargeToggleElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "HuiShou/HuiShouLargeToggleElementView");
            }
        }

        public static string HumanIconToggleElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Login/HumanIconToggleElementView");
            }
        }
        public static string RoleSelectionElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Login/RoleSelectionElementView");
            }
        }

        public static string HuSongAcceptInviteElementVeiwResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "HuSong/HuSongAcceptInviteElementVeiw");
            }
        }

        public static string HuSongYunShuCheElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "HuSong/YunShuCheElementView");
            }
        }

        public static string HuSongYunShuCheSlectToggleElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "HuSong/HuSongYunShuCheSlectToggleElementView");
            }
        }

        public static string HuSongWholeServiceBattleReportElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "HuSong/HuSongWholeServiceBattleReportElementView");
            }
        }

        public static string HuSongInviteJunTuanMemberElementVeiwResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "HuSong/HuSongInviteJunTuanMemberElementVeiw");
            }
        }

        public static string JiaLiNingBattleZhenYingElementViewResourcePath
        {
            get
            {
                // The result still contains the literal "{0}", as in
                // "Prefabs/UIs/JiaLiNingBattle/ZhenYingElement/ZhenYing{0}". It has to be
                // formatted before it names one prefab.
                return CombinePath(PrefabsUIsResourcePath, "JiaLiNingBattle/ZhenYingElement/ZhenYing{0}");
            }
        }
        public static string JiaLiNingBattlegroundBianDuiElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JiaLiNingBattle/JiaLiNingBattlegroundBianDuiElementView");
            }
        }
        public static string JiaLiNingBattlegroundAttackElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JiaLiNingBattle/JiaLiNingBattlegroundAttackElementView");
            }
        }
        public static string JiaLiNingBattlegroundLookElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JiaLiNingBattle/JiaLiNingBattlegroundLookElementView");
            }
        }

        public static string JiaLiNingBattleSlotElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JiaLiNingBattle/SlotElementView");
            }
        }

        public static string JiaLiNingBattleTankElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/JiaLiNingBattle/New/TankElementView".
                return CombinePath(PrefabsUIsResourcePath, "JiaLiNingBattle/New/TankElementView");
            }
        }

        public static string JiaLiNingBattleZhuShouElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JiaLiNingBattle/New/ZhuShouElementView");
            }
        }

        public static string JiaLiNingBattleZhanBaoElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JiaLiNingBattle/New/JiaLiNingBattleZhanBaoElementView");
            }
        }

        public static string JiaLiNingBattleBianDuiElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JiaLiNingBattle/JiaLiNingBattleBianDuiElementView");
            }
        }
        public static string JiLiNingBattlegroundInfoElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JiaLiNingBattle/JiLiNingBattlegroundInfoElementView");
            }
        }

        public static string JiaLiNingBattleBianDuiMainTankElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JiaLiNingBattle/JiaLiNingBattleBianDuiMainTankElementView");
            }
        }
        public static string JiaoFeiMissionContentElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/JiaoFei/JiaoFeiMissionElementView".
                return CombinePath(PrefabsUIsResourcePath, "JiaoFei/JiaoFeiMissionElementView");
            }
        }
        public static string JiaoFeiQiYuContentElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JiaoFei/JiaoFeiQiYuToggleElementView");
            }
        }
        public static string OneKeyJiaoFeiElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JiaoFei/OneKeyJiaoFeiElementView");
            }
        }

        public static string JingJiChangDianFengElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/JingJiChang/JingJiChangDianFengElementView".
                return CombinePath(PrefabsUIsResourcePath, "JingJiChang/JingJiChangDianFengElementView");
            }
        }

        public static string JingJiChangAttackAwardGetElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JingJiChang/JingJiChangAttackAwardGetElementView");
            }
        }

        public static string JingJiChangBattleReportElementVeiwResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JingJiChang/JingJiChangBattleReportElementVeiw");
            }
        }

        public static string JingJiChangPlayerRankElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JingJiChang/JingJiChangPlayerRankElementView");
            }
        }
        public static string JunTuanCreateElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JunTuan/JunTuanCreateElementView");
            }
        }
        public static string KeJiPropElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "KeJi/KeJiPropElementView");
            }
        }
        public static string MatterBagElementViewResourcePath
        {
            get
            {
                // Uses the Bag folder: "Prefabs/UIs/Bag/MatterBagElementView".
                return CombinePath(PrefabsUIsResourcePath, "Bag/MatterBagElementView");
            }
        }
        public static string MatterHuiShouElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Matter/MatterHuiShouElementView");
            }
        }

        public static string BuJiZhanElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Matter/BuJiZhanElementView");
            }
        }

        public static string MatterEquipChooseElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Matter/MatterEquipChooseElementView");
            }
        }
        public static string MatterChengYuanChooseElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Matter/MatterChengYuanChooseElementView");
            }
        }
        public static string MatterEquipQiangHuaElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Matter/MatterEquipQiangHuaElementView");
            }
        }
        public static string MatterQiangHuaTankResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Matter/MatterQiangHuaTank");
            }
        }
        public static string MatterTankPreviewResourcePath
        {
            get
            {
                // Resolves into the DrawCard folder, not Matter:
                // "Prefabs/UIs/DrawCard/DrawCardPreviewElementView".
                return CombinePath(PrefabsUIsResourcePath, "DrawCard/DrawCardPreviewElementView");
            }
        }

        public static string MatterTeJiChooseElementViewResourcePath
        {
            get
            {
                // Resolves under TeJi: "Prefabs/UIs/TeJi/MatterTeJiChooseElementView".
                return CombinePath(PrefabsUIsResourcePath, "TeJi/MatterTeJiChooseElementView");
            }
        }
        public static string MatterMingJiangChooseElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Matter/MatterMingJiangChooseElementView");
            }
        }

        public static string MatterLargeToggleElementViewResourcePath
        {
            get
            {
                // The toggle views sit one level deeper:
                // "Prefabs/UIs/Matter/Toggle/MatterLargeToggleElementView".
                return CombinePath(PrefabsUIsResourcePath, "Matter/Toggle/MatterLargeToggleElementView");
            }
        }

        public static string MatterHuiShouToggleElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Matter/Toggle/MatterHuiShouToggleElementView");
            }
        }

        public static string MatterChengYuanToggleElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Matter/Toggle/MatterChengYuanToggleElementView");
            }
        }

        public static string MatterSmallToggleElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Matter/Toggle/MatterSmallToggleElementView");
            }
        }

        public static string MatterSmallToggle2ElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Matter/Toggle/MatterSmallToggle2ElementView");
            }
        }

        public static string MatterZhiHuanToggleElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Matter/Toggle/MatterZhiHuanToggleElementView");
            }
        }

        public static string TankArrayChooseElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/TankArray/TankArrayChooseElementView".
                return CombinePath(PrefabsUIsResourcePath, "TankArray/TankArrayChooseElementView");
            }
        }
        public static string TankArrayJiBanElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "TankArray/TankArrayJiBanElementView");
            }
        }
        public static string TankArrayChengYuanElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "TankArray/TankArrayChengYuanElementView");
            }
        }
        public static string TankArrayTeJiElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "TankArray/TankArrayTeJiElementView");
            }
        }
        public static string TankArrayChengyuanSkillElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "TankArray/TankArrayChengyuanSkillElementView");
            }
        }
        public static string ZhuanJingChooseElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "TankArray/ZhuanJingChooseElementView");
            }
        }
        public static string TankArrayPropExplainElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "TankArray/TankArrayPropExplainElementView");
            }
        }

        public static string TankJiBanElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "TankArray/TankJiBanElementView");
            }
        }

        public static string TankArrayTankPropElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "TankArray/TankArrayTankPropElementView");
            }
        }
        public static string TankArrayUI3DActorFloorResourcePath
        {
            get
            {
                // "Prefabs/UIs/TankArray/TankArrayUI3DActorFloor".
                return CombinePath(PrefabsUIsResourcePath, "TankArray/TankArrayUI3DActorFloor");
            }
        }
        public static string TankQiangHuaElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Tank/TankQiangHuaElementView");
            }
        }

        public static string TiaoZhanElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "TiaoZhan/TiaoZhanElementView");
            }
        }

        public static string LegionWarListElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JunTuan/LegionWarListElementView");
            }
        }
        public static string DrawCardUI3DActorFloorResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "DrawCard/DrawCardUI3DActorFloor");
            }
        }

        public static string DrawCardHotTankUI3DActorFloorResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "DrawCard/DrawCardHotTankUI3DActorFloor");
            }
        }

        public static string JiZhuangXiangResourcePath
        {
            get
            {
                // Built from the Prefabs root with "UIEffects/...", which lands in the same folder
                // as PrefabsUIEffectsResourcePath: "Prefabs/UIEffects/ChouKa/UIFX_JiZhuangXiang".
                // IsUIPrefabPath matches it.
                return CombinePath(PrefabsResourcePath, "UIEffects/ChouKa/UIFX_JiZhuangXiang");
            }
        }

        public static string GaoJiJiZhuangXiangResourcePath
        {
            get
            {
                // "Prefabs/UIEffects/ChouKa/UIFX_JiZhuangXiang_GaoJi".
                return CombinePath(PrefabsResourcePath, "UIEffects/ChouKa/UIFX_JiZhuangXiang_GaoJi");
            }
        }


        public static string BuJiBoxElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/TiaoZhan/ShiLian/BuJiBoxElementView".
                return CombinePath(PrefabsUIsResourcePath, "TiaoZhan/ShiLian/BuJiBoxElementView");
            }
        }
        public static string ShiLianBuJiBoxIconViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "TiaoZhan/ShiLian/ShiLianBuJiBoxIconView");
            }
        }
        public static string QiangDiLaiXiQiangDiElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/QiangDiLaiXi/QiangDiLaiXiQiangDiElementView". The QiangDiLaiXi
                // views that follow share this folder.
                return CombinePath(PrefabsUIsResourcePath, "QiangDiLaiXi/QiangDiLaiXiQiangDiElementView");
            }
        }

        public static string QiangDiLaiXiRankingListSingleDamageElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "QiangDiLaiXi/QiangDiLaiXiRankingListSingleDamageElementView");
            }
        }

        public static string QiangDiLaiXiRankingListTotalDamageElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "QiangDiLaiXi/QiangDiLaiXiRankingListTotalDamageElementView");
            }
        }

        public static string QiangDiLaiXiRankingListDamageRankElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "QiangDiLaiXi/QiangDiLaiXiRankingListDamageRankElementView");
            }
        }

        public static string QiangDiLaiXiGainAwardElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "QiangDiLaiXi/QiangDiLaiXiGainAwardElementView");
            }
        }

        public static string QiangDiLaiXiYiJianJiShaElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "QiangDiLaiXi/QiangDiLaiXiYiJianJiShaElementView");
            }
        }

        public static string QiangDiLaiXiTotalDamageAwardElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "QiangDiLaiXi/QiangDiLaiXiTotalDamageAwardElementView");
            }
        }


        public static string QiYuElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "TiaoZhan/ShiLian/QiYuBoxElementView");
            }
        }

        public static string QuartetForHegemonyHistoryOfGloryRankLegionElementViewResourcePath
        {
            get
            {
                // The QuartetForHegemony views share
                // "Prefabs/UIs/QuartetForHegemony/ElementViews/".
                return CombinePath(PrefabsUIsResourcePath, "QuartetForHegemony/ElementViews/QuartetForHegemonyHistoryOfGloryRankLegionElementView");
            }
        }

        public static string QuartetForHegemonyHistoryOfGloryRankPersonalElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "QuartetForHegemony/ElementViews/QuartetForHegemonyHistoryOfGloryRankPersonalElementView");
            }
        }

        public static string QuartetForHegemonyCountryMilitaryIndustryRankListElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "QuartetForHegemony/ElementViews/QuartetForHegemonyCountryMilitaryIndustryRankListElementView");
            }
        }

        public static string QuartetForHegemonyScheduleElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "QuartetForHegemony/ElementViews/QuartetForHegemonyScheduleElementView");
            }
        }

        public static string QuartetForHegemonyCombatInstructionlElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "QuartetForHegemony/ElementViews/QuartetForHegemonyCombatInstructionlElementView");
            }
        }

        public static string QuartetForHegemonyScheduleSubElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "QuartetForHegemony/ElementViews/QuartetForHegemonyScheduleSubElementView");
            }
        }

        public static string QuartetForHegemonySettlementElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "QuartetForHegemony/ElementViews/QuartetForHegemonySettlementElementView");
            }
        }

        public static string QuartetForHegemonyListOfCityElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "QuartetForHegemony/ElementViews/QuartetForHegemonyListOfCityElementView");
            }
        }

        public static string QuartetForHegemonyCityAttributionElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "QuartetForHegemony/ElementViews/QuartetForHegemonyCityAttributionElementView");
            }
        }

        public static string QuartetForHegemonyRewardPreviewElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "QuartetForHegemony/ElementViews/QuartetForHegemonyRewardPreviewElementView");
            }
        }

        public static string QuartetForHegemonyAttackTargetElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "QuartetForHegemony/ElementViews/QuartetForHegemonyAttackTargetElementView");
            }
        }

        public static string QuartetForHegemonyLineResourcePath
        {
            get
            {
                // "Prefabs/UIs/QuartetForHegemony/ElementViews/QuartetForHegemonyLine".
                return CombinePath(PrefabsUIsResourcePath, "QuartetForHegemony/ElementViews/QuartetForHegemonyLine");
            }
        }

        public static string QuartetForHegemonyRankListLegionElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "QuartetForHegemony/ElementViews/QuartetForHegemonyRankListLegionElementView");
            }
        }

        public static string QuartetForHegemonyRankListPersonalElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "QuartetForHegemony/ElementViews/QuartetForHegemonyRankListPersonalElementView");
            }
        }

        public static string QuartetForHegemonyRankListIndexElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "QuartetForHegemony/ElementViews/QuartetForHegemonyRankListIndexElementView");
            }
        }

        public static string RongYaoBeiSaiDuiZhanInfoElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/RongYaoSai/RongYaoBeiSaiDuiZhanInfoElementView". The RongYao views
                // share this folder.
                return CombinePath(PrefabsUIsResourcePath, "RongYaoSai/RongYaoBeiSaiDuiZhanInfoElementView");
            }
        }

        public static string RongYaoBeiSaiJiFenRankingListElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "RongYaoSai/RongYaoBeiSaiJiFenRankingListElementView");
            }
        }

        public static string RongYaoDuiZhanDetailInfoElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "RongYaoSai/RongYaoDuiZhanDetailInfoElementView");
            }
        }

        public static string RongYaoJoinServerListElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "RongYaoSai/RongYaoJoinServerListElementView");
            }
        }

        public static string RongYaoRankRewardPreViewElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "RongYaoSai/RongYaoRankRewardPreViewElementView");
            }
        }

        public static string RongYaoKuaFuSaiRankingListElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "RongYaoSai/RongYaoKuaFuSaiRankingListElementView");
            }
        }

        public static string GainQiYuElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "TiaoZhan/ShiLian/GainQiYuBoxElementView");
            }
        }

        public static string ShiLianSaoDaongLevelElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "TiaoZhan/ShiLian/ShiLianSaoDangLevelElementView");
            }
        }
        public static string GetGoldPointElemtViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "GoldPoint/GetGoldPointElemtView");
            }
        }

        public static string ChongZhiElemtViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Human/ChongZhiElementView");
            }
        }
        public static string TankJiBanElementResourcePath
        {
            get
            {
                // Includes ".prefab": "Prefabs/UIs/Tank/TankJiBanElement.prefab".
                return CombinePath(PrefabsUIsResourcePath, "Tank/TankJiBanElement.prefab");
            }
        }

        public static string TuanWarTankElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/Combat/TuanWar/TuanWarTankElementView".
                return CombinePath(PrefabsUIsResourcePath, "Combat/TuanWar/TuanWarTankElementView");
            }
        }

        public static string JiXianTiaoZhanTankElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Combat/JiXianTiaoZhan/JiXianTiaoZhanTankElementView");
            }
        }

        public static string TankZhuanJingKongElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "TankArray/TankZhuanJingKongElementView");
            }
        }

        public static string MatterPathElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Matter/MatterGainPathElementView");
            }
        }
        public static string MatterGainPathPopElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Matter/MatterGainPathPopElementView");
            }
        }
        public static string HelpStrongerWillOpenElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Help/Stronger/HelpStrongerWillOpenElementView");
            }
        }
        public static string HelpStrongerRecommendSquadsJiBanElementResourcePath
        {
            get
            {
                // The Help/Stronger getters from here keep ".prefab":
                // "Prefabs/UIs/Help/Stronger/HelpStrongerRecommendSquadsJiBanElement.prefab".
                return CombinePath(PrefabsUIsResourcePath, "Help/Stronger/HelpStrongerRecommendSquadsJiBanElement.prefab");
            }
        }

        public static string HelpStrongerSkillTypeElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Help/Stronger/HelpStrongerSkillTypeElementView.prefab");
            }
        }

        public static string HelpStrongerTankStatuslementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Help/Stronger/HelpStrongerTankStatusElementView.prefab");
            }
        }

        public static string HelpStrongerTypeIntroductionElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Help/Stronger/HelpStrongerTypeIntroductionElementView.prefab");
            }
        }

        public static string HelpStrongerWantStrongerIconToggleElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Help/Stronger/HelpStrongerWantStrongerIconToggleElementView.prefab");
            }
        }

        public static string HelpStrongerWantStrongerShowPanelPromotelElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Help/Stronger/HelpStrongerWantStrongerShowPanelPromotelElementView.prefab");
            }
        }

        public static string TankGaiZaoPropElementResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "TankGaiZao/TankGaiZaoPropElement");
            }
        }

        public static string JiaLiNingBattleListInfoElementResourcePath
        {
            get
            {
                // "Prefabs/UIs/JiaLiNingBattle/JiaLiNingBattleListInfoElementView".
                return CombinePath(PrefabsUIsResourcePath, "JiaLiNingBattle/JiaLiNingBattleListInfoElementView");
            }
        }

        public static string JiaLiNingBattleGeRenPaiHangElementResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JiaLiNingBattle/JiaLiNingBattleGeRenPaiHangElementView");
            }
        }

        public static string JiaLiNingBattleShiLiPaiHangElementResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JiaLiNingBattle/JiaLiNingBattleShiLiPaiHangElementView");
            }
        }

        public static string JiaLiNingBattleJiangLiPaiHangElementResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JiaLiNingBattle/JiaLiNingBattleJiangLiPaiHangElementView");
            }
        }
        public static string JunTuanAddElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/JunTuan/JunTuanAddElementView".
                return CombinePath(PrefabsUIsResourcePath, "JunTuan/JunTuanAddElementView");
            }
        }
        public static string JunTuanRankItemElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JunTuan/JunTuanRankItemElementView");
            }
        }
        public static string JunTuanRankAwardItemElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JunTuan/JunTuanRankAwardItemElementView");
            }
        }

        public static string JunTuanDynamicInfoElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JunTuan/JunTuanDynamicInfoElementView");
            }
        }

        public static string JunTuanIconToggleElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JunTuan/JunTuanIconToggleElementView");
            }
        }

        public static string JunTuanMemberItemElementViewPath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JunTuan/JunTuanMemberItemElementView");
            }
        }
        public static string JunTuanApplyItemElementViewPath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JunTuan/JunTuanApplyItemElementView");
            }
        }
        public static string JunTuanFuBenMissionContentElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/JunTuan/FuBen/JunTuanFuBenMissionElementView".
                return CombinePath(PrefabsUIsResourcePath, "JunTuan/FuBen/JunTuanFuBenMissionElementView");
            }
        }
        public static string JunTuanFuBenResetElementViewViewPath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JunTuan/FuBen/JunTuanFuBenResetElementView");
            }
        }
        public static string TuZhuangContentElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/TuZhuang/TuZhuangToggleElementView".
                return CombinePath(PrefabsUIsResourcePath, "TuZhuang/TuZhuangToggleElementView");
            }
        }
        public static string TuZhuangTypeContentElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "TuZhuang/TuZhuangTypeToggleElementView");
            }
        }
        public static string TuZhuangTypeElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "TuZhuang/TuZhuangElementView");
            }
        }

        public static string GameNoticeToggleElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Login/GameNoticeToggleElementView");
            }
        }
        public static string ZhanGongToggleElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/ZhanGong/ZhanGongToggleElementView.prefab".
                return CombinePath(PrefabsUIsResourcePath, "ZhanGong/ZhanGongToggleElementView.prefab");
            }
        }
        public static string ZhanGongPropDescElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhanGong/ZhanGongPropDescElementView.prefab");
            }
        }
        public static string ZhanGongTotalPropElemenResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhanGong/ZhanGongTotalPropElemen.prefab");
            }
        }



        public static string JunTuanItemElementViewResourcePath
        {
            get
            {
                // Resolves under ZhenYing, not JunTuan:
                // "Prefabs/UIs/ZhenYing/JunTuanItemElementView.prefab".
                return CombinePath(PrefabsUIsResourcePath, "ZhenYing/JunTuanItemElementView.prefab");
            }
        }

        public static string JunTuanJingSaiItemElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JunTuan/JingSai/JunTuanJingSaiElementView.prefab");
            }
        }

        public static string JunTuanCandidateItemElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhenYing/JunTuanCandidateElementView.prefab");
            }
        }

        public static string WorldMapBigMapElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/ZhenYing/WorldMap/ElementView/MapElementView".
                return CombinePath(PrefabsUIsResourcePath, "ZhenYing/WorldMap/ElementView/MapElementView");
            }
        }

        public static string ZhenYingWarItemElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhenYing/ZhenYingWar/ZhenYingWarBaoMingItemElementView.prefab");
            }
        }

        public static string JunTuanWarChangCiElementViewResourcePath
        {
            get
            {
                // A deeply nested path:
                // "Prefabs/UIs/ZhenYing/JunTuanWar/ZhenYingJunTuanInfoView/JunTuanWarChangCiElementView.prefab".
                return CombinePath(PrefabsUIsResourcePath, "ZhenYing/JunTuanWar/ZhenYingJunTuanInfoView/JunTuanWarChangCiElementView.prefab");
            }
        }

        public static string ZhenYingWarXingQingItemElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhenYing/ZhenYingWar/ZhenYingWarXingQingItemElementView.prefab");
            }
        }


        //群英争霸
        public static string QunYingZhengBaLevelItemResourcePath
        {
            get
            {
                // "Prefabs/UIs/QunYingZhengBa/QunYingZhengBaElementView/QunYingZhengBaLevelItem.prefab".
                return CombinePath(PrefabsUIsResourcePath, "QunYingZhengBa/QunYingZhengBaElementView/QunYingZhengBaLevelItem.prefab");
            }
        }
        public static string QunYingHomeElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "QunYingZhengBa/QunYingZhengBaElementView/QunYingHomeElementView.prefab");
            }
        }
        public static string QunYingHaoYouElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "QunYingZhengBa/QunYingZhengBaElementView/QunYingHaoYouElementView.prefab");
            }
        }

        public static string QunYingBeiYaoQingElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "QunYingZhengBa/QunYingZhengBaElementView/QunYingBeiYaoQingElementView.prefab");
            }
        }


        public static string ZhenYingWarPlayerElementViewViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhenYing/ZhenYingWar/ZhenYingWarPlayerElementView.prefab");
            }
        }


        public static string JunTuanWarBaoMingInfoElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhenYing/JunTuanWar/ZhenYingJunTuanInfoView/JunTuanWarBaoMingInfoElementView.prefab");
            }
        }

        public static string JiaoFeiHeadElementResourcePath
        {
            get
            {
                // "Prefabs/UIs/Combat/JiaoFei/JiaoFeiHeadElementView.prefab".
                return CombinePath(PrefabsUIsResourcePath, "Combat/JiaoFei/JiaoFeiHeadElementView.prefab");
            }
        }
        

        public static string RewardCentersElementResourcePath
        {
            get
            {
                // "Prefabs/UIs/RewardCenters/RewardCentersElementView.prefab".
                return CombinePath(PrefabsUIsResourcePath, "RewardCenters/RewardCentersElementView.prefab");
            }
        }


        public static string XunZhangJingLianCurrentAndPrePropElementView
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "XunZhang/XunZhangJingLianCurrentAndPrePropElementView");
            }
        }

        public static string ZhuangJiaMonsterBoxElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/ZhuangJiaMonster/ZhuangJiaMonsterBoxElementView".
                return CombinePath(PrefabsUIsResourcePath, "ZhuangJiaMonster/ZhuangJiaMonsterBoxElementView");
            }
        }

        public static string BossMaginotBoxElementViewResourcePath
        {
            get
            {
                // The BossMaginot getters mirror the ZhuangJiaMonster ones with a different
                // folder: "Prefabs/UIs/BossMaginot/BossMaginotBoxElementView".
                return CombinePath(PrefabsUIsResourcePath, "BossMaginot/BossMaginotBoxElementView");
            }
        }


        public static string ZhaoHuiElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhaoHui/ZhaoHuiElementView");
            }
        }

        //庄家怪物排行榜
        public static string ZhuangJiaMonsterTotalDamageOrShouQiRankElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhuangJiaMonster/ZhuangJiaMonsterTotalDamageOrShouQiRankElementView");
            }
        }

        //庄家怪抢别人红包
        public static string ZhuangJiaMonsterOtherPlayerRedPacketElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhuangJiaMonster/ZhuangJiaMonsterOtherPlayerRedPacketElementView");
            }
        }

        public static string ZhuangJiaMonsterSelfRedPacketElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhuangJiaMonster/ZhuangJiaMonsterSelfRedPacketElementView");
            }
        }
        public static string ZhuangJiaMonsterCanGainRedPacketElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhuangJiaMonster/ZhuangJiaMonsterCanGainRedPacketElementView");
            }
        }
        public static string ZhuangJiaMonsterRobRedPacketJiLuElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhuangJiaMonster/ZhuangJiaMonsterRobRedPacketJiLuElementView");
            }
        }

        //领取奖励预览
        public static string ZhuangJiaMonsterRankingListTotalDamageAwardPreElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhuangJiaMonster/ZhuangJiaMonsterRankingListTotalDamageAwardPreElementView");
            }
        }

        //领取奖励预览
        public static string ZhuangJiaMonsterRankingListSingleDamageAwardPreElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhuangJiaMonster/ZhuangJiaMonsterRankingListSingleDamageAwardPreElementView");
            }
        }

        public static string ZhuangJiaMonsterDamageRankElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhuangJiaMonster/ZhuangJiaMonsterDamageRankElementView");
            }
        }

        public static string ZhuangJiaMonsterRankingListDamageRankElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhuangJiaMonster/ZhuangJiaMonsterRankingListDamageRankElementView");
            }
        }
        public static string BossMaginotTotalDamageOrShouQiRankElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/BossMaginot/BossMaginotTotalDamageOrShouQiRankElementView".
                return CombinePath(PrefabsUIsResourcePath, "BossMaginot/BossMaginotTotalDamageOrShouQiRankElementView");
            }
        }

        public static string BossMaginotOtherPlayerRedPacketElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "BossMaginot/BossMaginotOtherPlayerRedPacketElementView");
            }
        }

        public static string BossMaginotSelfRedPacketElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "BossMaginot/BossMaginotSelfRedPacketElementView");
            }
        }
        public static string BossMaginotCanGainRedPacketElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "BossMaginot/BossMaginotCanGainRedPacketElementView");
            }
        }
        public static string BossMaginotRobRedPacketJiLuElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "BossMaginot/BossMaginotRobRedPacketJiLuElementView");
            }
        }

        //领取奖励预览
        public static string BossMaginotRankingListTotalDamageAwardPreElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "BossMaginot/BossMaginotRankingListTotalDamageAwardPreElementView");
            }
        }

        //领取奖励预览
        public static string BossMaginotRankingListSingleDamageAwardPreElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "BossMaginot/BossMaginotRankingListSingleDamageAwardPreElementView");
            }
        }

        public static string BossMaginotDamageRankElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "BossMaginot/BossMaginotDamageRankElementView");
            }
        }

        public static string BossMaginotRankingListDamageRankElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "BossMaginot/BossMaginotRankingListDamageRankElementView");
            }
        }
        public static string ZhuiJiBackgroundUIViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JiaoFei/ZhuiJiBackgroundUIView");
            }
        }

        public static string ZhuiJiBackgroundUIViewResource2Path
        {
            get
            {
                // The second variant differs only by its trailing "2":
                // "Prefabs/UIs/JiaoFei/ZhuiJiBackgroundUIView2".
                return CombinePath(PrefabsUIsResourcePath, "JiaoFei/ZhuiJiBackgroundUIView2");
            }
        }

        public static string RankingListShiZhanYanXiElementViewSingleResourcePath
        {
            get
            {
                // The ranking-list getters share "Prefabs/UIs/RankingList/" and end in
                // "ElementViewSingle".
                return CombinePath(PrefabsUIsResourcePath, "RankingList/RankingListShiZhanYanXiElementViewSingle");
            }
        }

        public static string RankingListLevelElementViewSingleResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "RankingList/RankingListLevelElementViewSingle");
            }
        }

        public static string RankingListZhanLiElementViewSingleResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "RankingList/RankingListZhanLiElementViewSingle");
            }
        }

        public static string RankingListJingJiChangElementViewSingleResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "RankingList/RankingListJingJiChangElementViewSingle");
            }
        }

        public static string RankingListFuBenElementViewSingleResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "RankingList/RankingListFuBenElementViewSingle");
            }
        }
        public static string RankingListJunTuanElementViewSingleResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "RankingList/RankingListJunTuanElementViewSingle");
            }
        }

        public static string RankingListTankShiLianElementViewSingleResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "RankingList/RankingListTankShiLianElementViewSingle");
            }
        }
        public static string MailMainElementResourcePath
        {
            get
            {
                // "Prefabs/UIs/Mail/MailMainElementView.prefab".
                return CombinePath(PrefabsUIsResourcePath, "Mail/MailMainElementView.prefab");
            }
        }
        public static string ChatPrivateElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Chat/ChatPrivateElementView");
            }
        }
        public static string ShopDetailsElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Shop/ShopDetailsElementView");
            }
        }

        public static string BattleFieldAdviserShopDetailsElementViewResourcePath
        {
            get
            {
                // Resolves to
                // "Prefabs/UIs/BattlefieldAdviser/BattlefieldAdviserShopToggleElementView".
                return CombinePath(PrefabsUIsResourcePath, "BattlefieldAdviser/BattlefieldAdviserShopToggleElementView");
            }
        }
        public static string ShopMainElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Shop/ShopMainElementView");
            }
        }
        public static string ShiZhanYanXiSaoDangElementVeiwResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ShiZhanYanXi/ShiZhanYanXiSaoDangElementVeiw");
            }
        }

        public static string ShiZhanYanXiDropElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ShiZhanYanXi/ShiZhanYanXiDropElementView");
            }
        }
        public static string ShiZhanYanXiStageBGResourcePath
        {
            get
            {
                // "Prefabs/UIs/ShiZhanYanXi/ShiZhanYanXiStageBG".
                return CombinePath(PrefabsUIsResourcePath, "ShiZhanYanXi/ShiZhanYanXiStageBG");
            }
        }

        public static string RenWuChengJiuChengJiuElementViewSingleResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "RenWuChengJiu/RenWuChengJiuChengJiuElementView");
            }
        }

        public static string RenWuChengJiuRenWuElementViewSingleResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "RenWuChengJiu/RenWuChengJiuRenWuElementView");
            }
        }

        public static string JunTuanZengYiElementViewResourcePath
        {
            get
            {
                // The Kuang views share "Prefabs/UIs/ZhenYing/Kuang/".
                return CombinePath(PrefabsUIsResourcePath, "ZhenYing/Kuang/JunTuanZengYiElementView");
            }
        }

        public static string KuangShuElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhenYing/Kuang/KuangShuElementView");
            }
        }

        public static string EnemyElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhenYing/Kuang/EnemyElementView");
            }
        }

        public static string QuanFuZhanBaoElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhenYing/Kuang/QuanFuZhanBaoElementView");
            }
        }
        public static string SevenDaysMainTaskElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/SevenDays/SevenDaysMainTaskElementView".
                return CombinePath(PrefabsUIsResourcePath, "SevenDays/SevenDaysMainTaskElementView");
            }
        }
        public static string SevenDaysRewardPreviewElementResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "SevenDays/SevenDaysRewardPreviewElementView");
            }
        }

        public static string SevenDaysMainBuyElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "SevenDays/SevenDaysMainBuyElementView");
            }
        }

        public static string RankRewardPreviewElementViewResourcePath
        {
            get
            {
                // Resolves under Matter: "Prefabs/UIs/Matter/RankRewardPreviewElementView".
                return CombinePath(PrefabsUIsResourcePath, "Matter/RankRewardPreviewElementView");
            }
        }

        public static string MatterGainInfoElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Matter/MatterGainInfoElementView");
            }
        }

        public static string JunTuanRankChengYuanElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/JunTuan/Rank/JunTuanRankChengYuanElementView".
                return CombinePath(PrefabsUIsResourcePath, "JunTuan/Rank/JunTuanRankChengYuanElementView");
            }
        }
        public static string JunTuanRankQuanFuElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JunTuan/Rank/JunTuanRankQuanFuElementView");
            }
        }

        public static string JunTuanRankShangHaiElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JunTuan/Rank/JunTuanRankShangHaiElementView");
            }
        }

        public static string JunTuanRankJiangLiElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JunTuan/Rank/JunTuanRankJiangLiElementView");
            }
        }
        public static string JunTuanSupplyAwardElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JunTuan/FuBen/JunTuanSupplyAwardElementView");
            }
        }

        public static string JunTuanSupplyAwardPreviewElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "JunTuan/FuBen/JunTuanSupplyAwardPreviewElementView");
            }
        }
        public static string MatterGainInfoSmallElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Matter/MatterGainInfoSmallElementView");
            }
        }

        public static string WorldMapBuildingElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/ZhenYing/WorldMap/ElementView/WorldMapBuildingElementView".
                return CombinePath(PrefabsUIsResourcePath, "ZhenYing/WorldMap/ElementView/WorldMapBuildingElementView");
            }
        }

        public static string SmallWorldMapElementViewResourcePath
        {
            get
            {
                // One level above the element views:
                // "Prefabs/UIs/ZhenYing/WorldMap/SmallWorldMap".
                return CombinePath(PrefabsUIsResourcePath, "ZhenYing/WorldMap/SmallWorldMap");
            }
        }

        public static string TopNoticeResourcePath
        {
            get
            {
                // "Prefabs/UIs/Chat/TopNotice".
                return CombinePath(PrefabsUIsResourcePath, "Chat/TopNotice");
            }
        }

        public static string LoginChooseServerElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/Login/LoginChooseServerElementView".
                return CombinePath(PrefabsUIsResourcePath, "Login/LoginChooseServerElementView");
            }
        }

        public static string LoginChooseToggleElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Login/LoginChooseToggleElementView");
            }
        }
        public static string HumanChangeTouXiangElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Human/HumanChangeTouXiangElementView");
            }
        }
        public static string HumanChangeTouXiangKuangElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Human/HumanChangeTouXiangKuangElementView");
            }
        }

        public static string JuDianListElementViewResourcePath
        {
            get
            {
                // The world-map list views share "Prefabs/UIs/ZhenYing/WorldMap/ElementView/".
                return CombinePath(PrefabsUIsResourcePath, "ZhenYing/WorldMap/ElementView/JuDianListElementView");
            }
        }
        public static string YaoSaiListElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhenYing/WorldMap/ElementView/YaoSaiListElementView");
            }
        }

        public static string YouTianListElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhenYing/WorldMap/ElementView/YouTianListElementView");
            }
        }

        public static string ZhanLingKuangListElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhenYing/WorldMap/ElementView/ZhanLingKuangListElementView");
            }
        }
        public static string JunTuanKuangListElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhenYing/WorldMap/ElementView/JunTuanKuangListElementView");
            }
        }
        public static string LueDuoKuangListElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "ZhenYing/WorldMap/ElementView/LueDuoKuangListElementView");
            }
        }

        public static string ActivityLianXuChongZhiElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/Activity/LianXuChongZhi/ActivityLianXuChongZhiElementView".
                return CombinePath(PrefabsUIsResourcePath, "Activity/LianXuChongZhi/ActivityLianXuChongZhiElementView");
            }
        }

        public static string ActivityLianXuChongZhiJiangLiYuLanElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/LianXuChongZhi/ActivityLianXuChongZhiJiangLiYuLanElementView");
            }
        }

        public static string ActivityYunYouShangRenElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/ActivityYunYouShangRenElementView");
            }
        }
        public static string ActivityLimitTimeZheKouViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/LimitTimeZheKouElementView");
            }
        }

        public static string ActivityYunYouShangRenRewardElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/ActivityYunYouShangRenRewardElementView");
            }
        }

        public static string FanJiZhanMissionElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/FanJiZhan/FanJiZhanMissionElementView".
                return CombinePath(PrefabsUIsResourcePath, "FanJiZhan/FanJiZhanMissionElementView");
            }
        }
        public static string ZhanDiRankingElementViewResourcePath
        {
            get
            {
                return CombinePath(PrefabsUIsResourcePath, "Activity/ZhanDiRankingElementView");
            }
        }

        public static string WangZheZhengBaAwardPreviewElementViewResourcePath
        {
            get
            {
                // "Prefabs/UIs/WangZheZhengBa/WangZheZhengBaAwardPreviewElementView".
                return CombinePath(PrefabsUIsResourcePath, "WangZheZhengBa/WangZheZhengBaAwardPreviewElementView");
            }
        }

        public static string IdiomRedEnvelopeElementViewResourcePath
        {
            get
            {
                // Resolves to "Prefabs/UIs/Ball/RedEnvelope1".
                return CombinePath(PrefabsUIsResourcePath, "Ball/RedEnvelope1");
            }
        }

        public static string IdiomBallGeXingHuaElementViewResourcePath
        {
            get
            {
                // The last getter, "Prefabs/UIs/Ball/BallGeXingHuaElementView". Like every
                // "Prefabs/UIs" path here, IsUIPrefabPath returns true for it.
                return CombinePath(PrefabsUIsResourcePath, "Ball/BallGeXingHuaElementView");
            }
        }
    }
}
