/*
 * Downloads, caches on disk and loads Unity asset bundles. A caller builds an AssetBundleRef and
 * passes it to LoadAsset. LoadAsset reports completion at once for a name already registered, or
 * queues the ref and calls DownRequestProgress, which starts one downloadAssetBundle coroutine at
 * a time, guarded by m_isDownloading. The coroutine reuses the cached file under m_assetPath when
 * its MD5 matches the version, and otherwise downloads it. It then registers the ref in m_assets,
 * or, for the "prefab_unit" archive, unzips it and registers each inner bundle in m_unitAssets.
 * GetAsset, GetUnitAsset and the Unload overloads find bundles in those dictionaries by lowercased
 * name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// Asset Bundle 파일 매니저.
/// </summary>
public class AssetManager : MonoBehaviour
{
	/// <summary>
	/// Progress callbacks receive a float between 0 and 1. Complete callbacks receive an int
	/// status: 1 for success, 0 for a request error and -1 for a stalled download.
	/// </summary>
	public delegate void CallBack(object result);

	/// <summary>
	/// Describes one bundle to fetch and caches its loaded AssetBundle. The path field is filled in
	/// only once the file is known to be on disk, and LoadAssetBundle needs it.
	/// </summary>
	public class AssetBundleRef
	{
		public AssetType assetType { get; set; }
		public string assetName { get; set; }
		/// <summary>
		/// Compared with Util.MD5File of the cached file, and a mismatch forces deletion and a new
		/// download. Unit entries built from the extracted archive carry an empty version.
		/// </summary>
		public string version { get; private set; }
		public string strUrl { get; private set; }

		public AssetBundle assetBundle;
		public string path;

		public CallBack progress;
		public CallBack complete;

		public bool loaded
		{
			get { return assetBundle != null; }
		}

		public AssetBundleRef(AssetType assetType, string assetName, string strUrl, string version)
		{
			this.assetType = assetType;
			this.assetName = assetName;
			this.strUrl = strUrl;
			this.version = version;
		}

        /// <summary>
        /// On the first call, reads the whole file at path into a byte array and loads the bundle
        /// from memory. Later calls return the cached bundle until UnloadAssetBundle clears it.
        /// </summary>
        public AssetBundle LoadAssetBundle()
        {
            if (!loaded)
            {
                FileStream fs = File.OpenRead(path);
                byte[] bytes = new byte[fs.Length];
                fs.Read(bytes, 0, (int)fs.Length);
                assetBundle = AssetBundle.LoadFromMemory(bytes);
            }

            return assetBundle;
        }

		/// <summary>
		/// Unloads and forgets the bundle, so the next LoadAssetBundle reads the file again.
		/// Passing true also destroys objects already loaded from it.
		/// </summary>
		public void UnloadAssetBundle(bool unloadAllLoadedObjects = false)
		{
			if (loaded)
			{
				assetBundle.Unload(unloadAllLoadedObjects);
				assetBundle = null;
			}
		}
	}

	/// <summary>
	/// Only AssetBundle entries get a file extension and are registered after download. The "lang"
	/// entry is switched to Table in downloadAssetBundle, so it is saved with no extension and
	/// never registered.
	/// </summary>
	public enum AssetType
	{
        /// <summary>
        /// 테이블 가젯. 사용 X. default
        /// -_-a
        /// </summary>
		Table,  // 가젯은 사용하지 않음.
		AssetBundle,
	}

	/// <summary>
	/// These names, lowercased, are the keys that GetAsset and the range unload look up, so
	/// Prefab_Tower is looked up as "prefab_tower". Implicit values run None 0, Sound 1, Particle
	/// 2, Texture_Stage 13, Texture_Stage0 14 up to Texture_Stage20 34. Texture_Stage100 is 114, so
	/// stage N keeps the value 14 + N, and OutOfIndex is 415, one past Texture_Stage400.
	/// </summary>
	public enum AssetBundleType
	{
		None = 0,

        /// <summary>
        /// 현재 사운드는 에셋번들로 사용하지 않고 Resources 로 사용중.
        /// 그래서 로딩, 및 로딩 순서에서 제외되어 있음.
        /// </summary>
		Sound,

		Particle,
		Particle_ParticleSystem,

		Prefab,
		Prefab_Commander,
		Prefab_Tower,
		Prefab_Unit,
		Prefab_Effect,
		Prefab_Stage,

		Texture,
		Texture_Character,
		Texture_Item,
        Texture_Stage,

		// 스테이지 스프라이트 따로 로딩하기
		Texture_Stage0,
		Texture_Stage1,
		Texture_Stage2,
		Texture_Stage3,
		Texture_Stage4,
		Texture_Stage5,
		Texture_Stage6,
		Texture_Stage7,
		Texture_Stage8,
		Texture_Stage9,
		Texture_Stage10,
		Texture_Stage11,
		Texture_Stage12,
		Texture_Stage13,
		Texture_Stage14,
		Texture_Stage15,
		Texture_Stage16,
		Texture_Stage17,
		Texture_Stage18,
		Texture_Stage19,
		Texture_Stage20,
		Texture_Stage100 = 114, // 주간컨텐츠 리스트 아이콘 Start
		Texture_Stage101,
		Texture_Stage400 = 414, // 주간컨텐츠 리스트 아이콘 End

		OutOfIndex
	}

    public static bool useEncrypt = true;

	/// <summary>
	/// Keyed by assetName exactly as downloaded. Lookups lowercase the key, so only lowercase names
	/// can be found.
	/// </summary>
	Dictionary<string, AssetBundleRef> m_assets = new Dictionary<string, AssetBundleRef>();
	/// <summary>
	/// Holds the bundles extracted from the prefab_unit archive, keyed by file name up to its first
	/// dot.
	/// </summary>
	Dictionary<string, AssetBundleRef> m_unitAssets = new Dictionary<string, AssetBundleRef>();
    /// <summary>
    /// Pending downloads, taken one at a time. Only a successful download moves on to the next
    /// entry.
    /// </summary>
    Queue<AssetBundleRef> m_assetDownQueue = new Queue<AssetBundleRef>();

	string m_assetPath;
	/// <summary>
	/// True while a downloadAssetBundle coroutine runs, and DownRequestProgress starts nothing
	/// while it is set.
	/// </summary>
	bool m_isDownloading;

    static AssetManager s_instance;
    /// <summary>
    /// Finds an AssetManager already in the scene or creates one. AddComponent runs Awake
    /// immediately, so m_assetPath is set before the first static call uses it.
    /// </summary>
    public static AssetManager Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = GameObject.FindObjectOfType(typeof(AssetManager)) as AssetManager;

                if (s_instance == null)
                {
                    s_instance = new GameObject("AssetManager").AddComponent<AssetManager>();
                }
            }

            return s_instance;
        }
    }

	/// <summary>
	/// Keeps the manager across scene loads and makes sure the cache folder exists, because
	/// downloads write into it and unit extraction targets a subfolder of it.
	/// </summary>
	void Awake()
	{
		DontDestroyOnLoad(this);
        
        m_assetPath = Application.temporaryCachePath + "/Assets/";
        if (!Directory.Exists(m_assetPath))
        {
            Directory.CreateDirectory(m_assetPath);
        }
    }  

    /// <summary>
    /// Stores the callbacks on the ref, then either reports 1 at once for a name already in
    /// m_assets or queues the ref. Unit bundles are kept in m_unitAssets, so "prefab_unit" is
    /// always queued and its folder rescanned. waitingTime is how many seconds a download may go
    /// without progress.
    /// </summary>
    public static void LoadAsset(AssetBundleRef assetBundleRef, CallBack progress, CallBack complete, float waitingTime = 30)
    {
        assetBundleRef.progress = progress;
        assetBundleRef.complete = complete;

        if (Instance.m_assets.ContainsKey(assetBundleRef.assetName))
        {
            if (assetBundleRef.complete != null)
            {
                complete(1);
            }
        }

        else
        {
            Instance.m_assetDownQueue.Enqueue(assetBundleRef);
            Instance.DownRequestProgress(waitingTime);
        }        
    }

    /// <summary>
    /// Starts the next queued download only when none is running. It is called from LoadAsset and
    /// again at the end of each successful download, which is what chains the queue.
    /// </summary>
    public void DownRequestProgress(float waitingTime)
    {
        lock (this)
        {
            if (!m_isDownloading && m_assetDownQueue.Count > 0)
            {
                StartCoroutine(downloadAssetBundle(m_assetDownQueue.Dequeue(), waitingTime));
            }
        }
    }

    void OnGUI()
    {
        GUILayout.BeginHorizontal();
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Returns true as soon as one entry needs downloading; an empty list gives false.
    /// </summary>
    public static bool isNewAsset(List<AssetBundleRef> assets)
    {
        for (int i = 0; i < assets.Count; i++)
        {
            if (Instance.isNewAsset(assets[i]))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Builds the same path as downloadAssetBundle: the name plus ".zip" when it contains
    /// "prefab_unit", otherwise ".unity3d". An entry is new when that file is missing or its MD5
    /// differs from version. Non-bundle entries and "lang" are never new.
    /// </summary>
    public bool isNewAsset(AssetBundleRef asset)
    {
        if (asset.assetType != AssetType.AssetBundle || asset.assetName == "lang")
        {
            return false;
        }

        StringBuilder _fullPath = new StringBuilder();
        _fullPath.Append(m_assetPath);
        _fullPath.Append(asset.assetName);
        if (asset.assetType == AssetType.AssetBundle)
        {
            if (!asset.assetName.Contains("prefab_unit"))
            {
                _fullPath.Append(".unity3d");
            }
            else
            {
                _fullPath.Append(".zip");
            }
        }

        if (File.Exists(_fullPath.ToString()) && Util.MD5File(_fullPath.ToString()) == asset.version)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Resolves the cache path, then uses the cached file or downloads it, and registers the
    /// result. Finally it clears m_isDownloading, continues the queue on success and calls complete
    /// with 1, 0 or -1.
    /// </summary>
    public IEnumerator downloadAssetBundle(AssetBundleRef assetRef, float waitingTime)
    {
        m_isDownloading = true;

        float prevProgress = 0;
        float waitingTimer = 0;
        bool timeOut = false;
        int successStatus = 0;

        // Set to false when the file is missing or stale, which sends control to the download
        // branch.
        bool loadLocalData = true;

        StringBuilder fullPath = new StringBuilder();
        fullPath.Append(m_assetPath);
        fullPath.Append(assetRef.assetName);
        // The "lang" entry is treated as a table: no extension is added and it goes into neither
        // dictionary.
        if (assetRef.assetName == "lang")
        {
            assetRef.assetType = AssetType.Table;
        }
        if (assetRef.assetType == AssetType.AssetBundle)
        {
            if (!assetRef.assetName.Contains("prefab_unit"))
            {
                fullPath.Append(".unity3d");
            }
            else
            {
                fullPath.Append(".zip");
            }
        }

        if (!File.Exists(fullPath.ToString()))
        {
            loadLocalData = false;
        }
        else if (Util.MD5File(fullPath.ToString()) != assetRef.version)
        {
            File.Delete(fullPath.ToString());
            if (assetRef.assetName == "prefab_unit")
            {
                PlayerPrefsManager.IsUnzipUnitAsset = false;

                string unitPath = Path.Combine(m_assetPath, assetRef.assetName);
                if (Directory.Exists(unitPath))
                {
                    string[] fileNames = Directory.GetFiles(unitPath);
                    for (int i = 0; i < fileNames.Length; i++)
                    {
                        File.Delete(fileNames[i]);
                    }
                }
            }
            
            loadLocalData = false;
        }

        if (!loadLocalData)
        {
            // Appends a random rnd query value so each request uses a fresh URL, with & when a
            // query already exists. For example, "a.unity3d" becomes "a.unity3d?rnd=N" and
            // "a.unity3d?v=2" becomes "a.unity3d?v=2&rnd=N".
            string url = assetRef.strUrl;
            if (url.Contains("?"))
            {
                url = url + "&rnd=" + Util.Rand();
            }
            else
            {
                url = url + "?rnd=" + Util.Rand();
            }

		    using (WWW www = new WWW(url))
	        {
			    // Polls once per frame. The stall timer resets whenever progress changes and
			    // otherwise adds the frame time. With the default of 30, a download whose progress
			    // stays the same for more than 30 seconds stops with timeOut set.
			    while (!www.isDone)
			    {
				    if (assetRef.progress != null)
				    {
					    assetRef.progress.Invoke(www.progress);
				    }

				    if (prevProgress != www.progress)
				    {
					    prevProgress = www.progress;
					    waitingTimer = 0;
				    }
				    else
				    {
					    waitingTimer += Time.deltaTime;

					    if (waitingTimer > waitingTime)
					    {
						    timeOut = true;
						    break;
					    }
				    }

				    yield return null;
			    }

			    // A request error is checked first and gives 0. A stall without an error gives -1.
			    // Otherwise the bytes are written to the cache path and the result is 1.
			    if (www.error != null)
			    {
				    successStatus = 0;
			    }
			    else if (timeOut)
			    {
				    successStatus = -1;
			    }
			    else
			    {
					assetRef.path = fullPath.ToString();

					// FileMode.Create overwrites any file already at this path.
					FileStream fs = File.Open(fullPath.ToString(), FileMode.Create);
                    BinaryWriter br = new BinaryWriter(fs);
                    br.Write(www.bytes);
                    br.Close();
			        fs.Close();
					
                    if (assetRef.assetType == AssetType.AssetBundle)
                    {
                        if (assetRef.assetName == "prefab_unit")
                        {
                            string unitPath = Path.Combine(m_assetPath, assetRef.assetName);
                            // The flag is set only after Unzip returns, so an extraction that did
                            // not finish is redone from the cached archive on a later run.
                            Util.Unzip(fullPath.ToString(), unitPath);
                            PlayerPrefsManager.IsUnzipUnitAsset = true;
                            string[] fileNames = Directory.GetFiles(unitPath);
                            foreach (var fileName in fileNames)
                            {
                                if (Path.GetFileName(fileName).Contains("unity3d"))
                                {
                                    // The bundle name is the file name cut at its first dot, so
                                    // ".../prefab_unit/archer.unity3d" gives "archer"; a name with
                                    // no dot is kept whole. A later entry with the same name
                                    // replaces the earlier one.
                                    string[] paths = fileName.Split('\\', '/');
                                    string[] lastNames = paths[paths.Length - 1].Split('.');
                                    if (lastNames.Length > 1)
                                    {
                                        paths[paths.Length - 1] = lastNames[0];
                                    }

                                    AssetBundleRef unitAssetRef = new AssetBundleRef(AssetType.AssetBundle, paths[paths.Length - 1], string.Empty, string.Empty);
                                    unitAssetRef.path = fileName;
                                    
                                    if (m_unitAssets.ContainsKey(unitAssetRef.assetName))
                                    {
                                        m_unitAssets[unitAssetRef.assetName] = unitAssetRef;
                                    }

                                    else
                                    {
                                        m_unitAssets.Add(unitAssetRef.assetName, unitAssetRef);
                                    }
                                }
                            }
                        }
                        else
                        {
						    if (m_assets.ContainsKey(assetRef.assetName))
						    {
							    m_assets[assetRef.assetName] = assetRef;
						    }
						
						    else
						    {
							    m_assets.Add(assetRef.assetName, assetRef);
						    }
                        }
				    }

				    successStatus = 1;
			    }
			
			    Resources.UnloadUnusedAssets();
                GC.Collect();
	        }
        }
        else
        {
            if (assetRef.assetType == AssetType.AssetBundle)
            {
                if (assetRef.assetName == "prefab_unit")
                {
                    string unitPath = Path.Combine(m_assetPath, assetRef.assetName);

                    // With a cached archive, extraction is redone only when the flag shows the
                    // last one did not complete. The folder is emptied first so no file from an
                    // older archive remains.
                    if (!PlayerPrefsManager.IsUnzipUnitAsset)
                    {
                        if (Directory.Exists(unitPath))
                        {
                            string[] oldfileNames = Directory.GetFiles(unitPath);
                            for (int i = 0; i < oldfileNames.Length; i++)
                            {
                                File.Delete(oldfileNames[i]);
                            }
                        }

                        Util.Unzip(fullPath.ToString(), unitPath);
                        PlayerPrefsManager.IsUnzipUnitAsset = true;
                    }

                    // Each run rebuilds the unit entries from the folder contents, using the same
                    // naming rule as the download branch.
                    string[] fileNames = Directory.GetFiles(unitPath);
                    foreach (var fileName in fileNames)
                    {
                        if (Path.GetFileName(fileName).Contains("unity3d"))
                        {
                            string[] paths = fileName.Split('\\', '/');
                            string[] lastNames = paths[paths.Length - 1].Split('.');
                            if (lastNames.Length > 1)
                            {
                                paths[paths.Length - 1] = lastNames[0];
                            }

                            AssetBundleRef unitAssetRef = new AssetBundleRef(AssetType.AssetBundle, paths[paths.Length - 1], string.Empty, string.Empty);
                            unitAssetRef.path = fileName;

                            if (m_unitAssets.ContainsKey(unitAssetRef.assetName))
                            {
                                m_unitAssets[unitAssetRef.assetName] = unitAssetRef;
                            }

                            else
                            {
                                m_unitAssets.Add(unitAssetRef.assetName, unitAssetRef);
                            }
                        }
                    }
                }
                else
                {
                    // A valid cached file only needs its path recorded and its ref registered;
                    // LoadAssetBundle reads the bundle itself later.
                    assetRef.path = fullPath.ToString();

                    if (m_assets.ContainsKey(assetRef.assetName))
                    {
                        m_assets[assetRef.assetName] = assetRef;
                    }

                    else
                    {
                        m_assets.Add(assetRef.assetName, assetRef);
                    }
                }
            }

            successStatus = 1;
        }
        
        // On the download path this runs a second time, after the same calls inside the using
        // block.
        Resources.UnloadUnusedAssets();
        GC.Collect();

		// Cleared before DownRequestProgress, whose guard would otherwise refuse to start the next
		// entry. After a 0 or -1 result the queue waits for the next LoadAsset call, and complete
		// runs only after any next download has started.
		m_isDownloading = false;

        if (successStatus == 1)
        {
            DownRequestProgress(waitingTime);
        }
	
		if (assetRef.complete != null)
		{
			assetRef.complete.Invoke(successStatus);
		}
	}

	/// <summary>
	/// Looks up the lowercased key and loads the bundle from its file on first use. Returns null
	/// when the name was never registered.
	/// </summary>
	public static AssetBundle LoadAssetBundle(string key)
	{
		AssetBundleRef _assetBundle;
		
		if (Instance.m_assets.TryGetValue(key.ToLower(), out _assetBundle))
		{
			return _assetBundle.LoadAssetBundle();
		}

		return null;
	}

	public static void UnloadAssetBundle(string key, bool unloadAllLoadedObjects = false)
	{
		AssetBundleRef _assetBundle;

		if (Instance.m_assets.TryGetValue(key.ToLower(), out _assetBundle))
		{
			_assetBundle.UnloadAssetBundle(unloadAllLoadedObjects);
		}
	}

	public static AssetBundle LoadUnitAssetBundle(string unitName)
	{
		AssetBundleRef _assetBundle;

		if (Instance.m_unitAssets.TryGetValue(unitName.ToLower(), out _assetBundle))
		{
			return _assetBundle.LoadAssetBundle();
		}

		return null;
	}

	/// <summary>
	/// Unloads every extracted unit bundle; the entries stay registered, so they can be loaded
	/// again.
	/// </summary>
	public static void UnloadUnitAssetBundle(bool unloadAllLoadedObjects = false)
	{
		foreach (AssetBundleRef asset in Instance.m_unitAssets.Values)
		{
			asset.UnloadAssetBundle(unloadAllLoadedObjects);
		}
	}

    public static void DebugPrint()
    {
    }
    
	/// <summary>
	/// Maps a group type to a range [start, end) and unloads each type name in it. Particle covers
	/// Particle and Particle_ParticleSystem, and Prefab covers Prefab through Prefab_Stage. Texture
	/// runs from 10 to 414, None from 0 to 414 and Texture_Stage from 13 to 413. Any other type
	/// unloads itself alone, and Prefab_Unit unloads all unit bundles.
	/// </summary>
	public static void UnloadAssetBundle(AssetBundleType assetType, bool unloadAllLoadedObjects = false)
	{
		AssetBundleType _start = AssetBundleType.None;
		AssetBundleType _end = AssetBundleType.None;

		switch (assetType)
		{
			case AssetBundleType.Particle:
				_start = AssetBundleType.Particle;
				_end = AssetBundleType.Prefab;
				break;
			case AssetBundleType.Prefab:
				_start = AssetBundleType.Prefab;
				_end = AssetBundleType.Texture;
				break;
			case AssetBundleType.Texture:
				_start = AssetBundleType.Texture;
				_end = AssetBundleType.OutOfIndex;
				break;
			case AssetBundleType.None:
				_start = AssetBundleType.None;
				_end = AssetBundleType.OutOfIndex;
				break;
			case AssetBundleType.Texture_Stage:
				_start = AssetBundleType.Texture_Stage;
				_end = AssetBundleType.Texture_Stage400;
				break;
			default:
				_start = assetType;
				_end = assetType;
				break;
		}

		if (_start == _end)
		{
			if (_start == AssetBundleType.Prefab_Unit)
			{
				UnloadUnitAssetBundle(unloadAllLoadedObjects);
			}

			else
			{
				UnloadAssetBundle(_start.ToString(), unloadAllLoadedObjects);
			}
		}

		else
		{
			// Steps through every integer value, including the unnamed ones between
			// Texture_Stage20 and Texture_Stage100. Those format as digits (50 becomes "50"), and
			// the lookup finds nothing.
			for (AssetBundleType i = _start; i < _end; ++i)
			{
				if (i == AssetBundleType.Prefab_Unit)
				{
					UnloadUnitAssetBundle(unloadAllLoadedObjects);
				}

				else
				{
					UnloadAssetBundle(i.ToString(), unloadAllLoadedObjects);
				}
			}
		}
	}

	/// <summary>
	/// Loads the bundle for key.ToString(), so Prefab_Effect looks up "prefab_effect", and then the
	/// named asset of type T. Backslashes become forward slashes first. A missing bundle, a missing
	/// asset or any exception leaves the result null.
	/// </summary>
	public static T GetAsset<T>(AssetBundleType key, string assetName)
	{
		assetName = assetName.Replace('\\', '/');

		object obj = null;

		try
		{
			AssetBundle ab = LoadAssetBundle(key.ToString());
			if (ab != null)
			{
				obj = ab.LoadAsset(assetName, typeof(T));
			}
		}
		catch
		{
		}

		return (T)obj;
	}

	/// <summary>
	/// Works like GetAsset but reads from the unit bundle named unitName.
	/// </summary>
	public static T GetUnitAsset<T>(string unitName, string assetName)
	{
		assetName = assetName.Replace('\\', '/');

		object obj = null;

		try
		{
			AssetBundle ab = LoadUnitAssetBundle(unitName);
			if (ab != null)
			{
				obj = ab.LoadAsset(assetName, typeof(T));
			}
		}
		catch
		{
		}

		return (T)obj;
	}

	/// <summary>
	/// Clearing the static reference lets Instance find or create a new manager afterwards.
	/// </summary>
	void OnDestroy()
	{
        s_instance = null;
    }

	/// <summary>
	/// Unloads the bundles in m_assets together with their loaded objects. Unit bundles in
	/// m_unitAssets are not unloaded here.
	/// </summary>
	void OnApplicationQuit()
    {
        s_instance = null;

        ResourcesManager.CleanCached(AssetBundleType.None);

        foreach (AssetBundleRef asset in m_assets.Values)
        {
            asset.UnloadAssetBundle(true);
        }
    }

    // 테이블 리소스 로드
	public static void LoadTable()
	{
        // Loads each data table in this fixed order, starting with the language pack.
        LangPack.LoadTable(false);
        ItemTable.LoadTable();
        AchievementTable.LoadTable();
        UnitTable.LoadTable();
        StageTable.LoadTable();
        CommanderTable.LoadTable();
        UnitGrowthTable.LoadTable();
        CollectTable.LoadTable();
        ProductTable.LoadTable();
        SlotMachineTable.LoadTable();
        RuneSlotMachineTable.LoadTable();
        ClassForPVPTable.LoadTable();
        RewardForPVPTable.LoadTable();
        GameStatusTable.LoadTable();
        EKSkillTable.LoadTable();
        EKRuneTable.LoadTable();
        EKActionTable.LoadTable();
        EKRuneSlotTable.LoadTable();
        HeroTable.LoadTable();
    }
}
