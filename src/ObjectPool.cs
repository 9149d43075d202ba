/*
 * Scene singleton that sets up platform services and reuses game objects through per-tag queues.
 * Awake initialises Easy Mobile, ad consent and game services, starts the auth-token and
 * asset-bundle downloads, prefills each pool with inactive instances, and creates and loads
 * GameManager.Profile. SpawnFromPool hands out queued objects. Board pieces and travellers stay in
 * Spawns until EnqueueAll or EnqueueAndRemoveSpawns returns them, while other tags go straight
 * back to their queue. It also swaps the board ground material and gates camera orbiting.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using Cinemachine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using Core;
using System.Linq;
using UnityEngine.Networking;
using System.Text;
using EasyMobile;

public class ObjectPool : MonoBehaviour
{
	public int TravellerLimit = 200;
    /// <summary>
    /// Objects of the tracked tags currently out of their queues; EnqueueAll empties it.
    /// </summary>
    private List<GameObject> Spawns = new List<GameObject>();
    public static ObjectPool Instance;

    [System.Serializable]
    public class Pool
    {
        public string tag;
        public GameObject prefab;
        public int size;
    }

    public Dictionary<string, ObjectSpawnStats> SpawnStats;

    public CinemachineVirtualCamera vcam;
    public CinemachineVirtualCamera vcam2;

    public Camera PreviewCamera;

    public Material Disabled;
    public Material Enabled;

    public Material BoardBgGrass;
    public Material BoardBgBeach;
    public Material BoardBgSnow;
    public Material BoardBgCandy;

    public GameObject BoardGround;

    public int Background = 0;

    public GameObject GLES2Hop;
    public GameObject GLES2Fox;

    public AssetBundle boards;

#region EasyMobileStuff
    /// <summary>
    /// Subscribes while enabled and unsubscribes in OnDisable, so a disabled pool gets no login
    /// callbacks.
    /// </summary>
    void OnEnable()
    {
        GameServices.UserLoginSucceeded += OnUserLoginSucceeded;
        GameServices.UserLoginFailed += OnUserLoginFailed;
    }
    void OnDisable()
    {
        GameServices.UserLoginSucceeded -= OnUserLoginSucceeded;
        GameServices.UserLoginFailed -= OnUserLoginFailed;
    }
    /// <summary>
    /// Copies userName into AuthorUsername and id into AuthorName, or resets both to anonymous when
    /// there is no local user; the failure handler does the same.
    /// </summary>
    void OnUserLoginSucceeded()
    {
        var localUser = GameServices.LocalUser;
        if (localUser != null)
        {
             GameManager.Profile.AuthorUsername = localUser.userName;
             GameManager.Profile.AuthorName = localUser.id;
        }
        else
        {
            GameManager.Profile.AuthorName = "anonymous";
            GameManager.Profile.AuthorUsername = "anonymous";
        }
    }
    void OnUserLoginFailed()
    {
         var localUser = GameServices.LocalUser;
        if (localUser != null)
        {
             GameManager.Profile.AuthorUsername = localUser.userName;
             GameManager.Profile.AuthorName = localUser.id;
        }
        else
        {
            GameManager.Profile.AuthorName = "anonymous";
            GameManager.Profile.AuthorUsername = "anonymous";
        }
    }
#endregion
    public void ToggleBackground()
    {
        Background++;
        Background = Background % 4;
        SetBackground(Background);
    }

    /// <summary>
    /// Renderer.sharedMaterials returns a copy, so slot 0 is changed on the copy and the array is
    /// assigned back. Values outside 0 to 3 show grass but are still kept in Background.
    /// </summary>
    public void SetBackground(int bg)
    {
        Background = bg;
        var sharedMaterials = Instance.BoardGround.GetComponent<Renderer>().sharedMaterials;
        switch (bg)
        {
            case 0:
                sharedMaterials[0] = Instance.BoardBgGrass;
                break;
            case 1:
                sharedMaterials[0] = Instance.BoardBgBeach;
                break;
            case 2:
                sharedMaterials[0] = Instance.BoardBgSnow;
                break;
            case 3:
                sharedMaterials[0] = Instance.BoardBgCandy;
                break;
            default:
                sharedMaterials[0] = Instance.BoardBgGrass;
                break;
        }
        Instance.BoardGround.GetComponent<Renderer>().sharedMaterials = sharedMaterials;
    }

    /// <summary>
    /// On a network or HTTP error it loads the bundle shipped in StreamingAssets instead; boards
    /// stays unset until this coroutine ends.
    /// </summary>
    IEnumerator GetAssetBundle()
    {
        UnityWebRequest www = UnityWebRequestAssetBundle.GetAssetBundle("https://data.game-content.example/download/boards");
        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {
            boards = AssetBundle.LoadFromFile(Application.streamingAssetsPath + "/boards");
        }
        else
        {
            boards = DownloadHandlerAssetBundle.GetContent(www);
        }
        www.Dispose();
    }

    /// <summary>
    /// Posts a fixed JSON login body and on success stores the reply's jwt field in
    /// GameManager.AuthToken. On failure nothing is assigned, so the token keeps its previous
    /// value.
    /// </summary>
    IEnumerator GetAuthToken()
    {
        var jsonString = @"{""identifier"":""player"",""password"":""<PASSWORD>""}";
        UnityWebRequest request = new UnityWebRequest(GameManager.API_URL + "/auth/local", "POST");
        byte[] bodyRaw = new UTF8Encoding().GetBytes(jsonString);
        request.uploadHandler = new UploadHandlerRaw(bodyRaw);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.chunkedTransfer = false;
        yield return request.Send();

        if (request.isNetworkError || request.isHttpError)
        {
        }
        else
        {
            var jwtAuth = JsonUtility.FromJson<JwtAuth>(request.downloadHandler.text);
            GameManager.AuthToken = jwtAuth.jwt;
        }
        request.Dispose();
    }

    void Awake()
    {
        // Initialize Easy Mobile if this hasn't already been done. This only needs to be called 
        // once, so it's usually a good idea to call it as soon as possible before using any 
        // Easy Mobile methods.
        if (!RuntimeManager.IsInitialized()) { RuntimeManager.Init(); }
        // Start loading ads in advance so that they will be ready to show when needed 
        // (note that preloading interstitial and rewarded ads is only available on certain ad networks).
        Advertising.GrantDataPrivacyConsent();
        Advertising.GrantDataPrivacyConsent(AdNetwork.AdMob);
        Advertising.GrantDataPrivacyConsent(AdNetwork.UnityAds);
        Advertising.LoadInterstitialAd();

        // Each coroutine runs to its first yield here and finishes on later frames, so neither the
        // token nor the bundle is ready when Awake returns.
        StartCoroutine(GetAuthToken());
        StartCoroutine(GetAssetBundle());
        Instance = this;
        poolDictionary = new Dictionary<string, Queue<GameObject>>();
        poolsDict = new Dictionary<string, Pool>();

        // Dictionary.Add throws on a repeated tag, so every pool in the list needs a distinct tag.
        foreach (Pool pool in pools)
        {
            poolsDict.Add(pool.tag, pool);
        }

        foreach (var pool in poolsDict)
        {
            Queue<GameObject> objectPool = new Queue<GameObject>();
            for (int i = 0; i < pool.Value.size; i++)
            {
                // The name is set to the tag because EnqueueAll uses the object's name to find its
                // queue.
                GameObject obj = Instantiate(InstantiateCompatible(pool.Value));
                obj.name = pool.Value.tag;
                obj.SetActive(false);
                objectPool.Enqueue(obj);
            }
            poolDictionary.Add(pool.Value.tag, objectPool);
        }

        // Profile
        GameManager.Profile = new Core.PlayerProfile();

        // This runs after the profile exists, so login callbacks find GameManager.Profile already
        // set.
        GameServices.Init();
        InAppPurchasing.IsInitialized();
        GameManager.Profile.Load();
    }

    /// <summary>
    /// Chooses a prefab rather than creating one. On OpenGL ES 2 the Fox and Hop pools use the
    /// GLES2 prefabs, and every other case uses the pool's own prefab.
    /// </summary>
    public GameObject InstantiateCompatible(Pool pool)
    {
        if (SystemInfo.graphicsDeviceType == UnityEngine.Rendering.GraphicsDeviceType.OpenGLES2)
        {
            if (pool.tag.Equals("Fox"))
            {
                return GLES2Fox;
            }
            if (pool.tag.Equals("Hop"))
            {
                return GLES2Hop;
            }
        }

        return pool.prefab;
    }

    public Dictionary<string, Queue<GameObject>> poolDictionary;
    public List<Pool> pools;
    public Dictionary<string, Pool> poolsDict;


    void Start()
    {
    }
    /// <summary>
    /// Returns null for an unknown tag. An empty queue grows by one new instance, so a pool never
    /// runs dry but has no upper size.
    /// </summary>
    public GameObject SpawnFromPool(string tag, Vector3 position, Vector3 rotation)
    {
        if (!poolDictionary.ContainsKey(tag))
        {
            return null;
        }

        if (poolDictionary[tag].Count <= 0)
        {
            GameObject newobj = Instantiate(InstantiateCompatible(poolsDict[tag]));
            newobj.name = poolsDict[tag].tag;
            newobj.SetActive(false);
            poolDictionary[tag].Enqueue(newobj);
        }
        GameObject objectToSpawn = poolDictionary[tag].Dequeue();

        objectToSpawn.transform.position = position;
        objectToSpawn.transform.eulerAngles = rotation;
        objectToSpawn.SetActive(true);

        // Tracked tags wait in Spawns until they are returned. Any other tag goes back to the tail
        // while still active, so a pool of size 3 hands its first object out again on the fourth
        // spawn.
        if (tag.Equals("Hop")
            || tag.Equals("Fox")
            || tag.Equals("WallBuild")
            || tag.Equals("Wall")
            || tag.Equals("WallPreview")
            || tag.Equals("Block")
            || tag.Equals("BlockBuild")
            || tag.Equals("Spawner")
            || tag.Equals("Spike")
            || tag.Equals("Tile")
            || tag.Equals("Thin")
            || tag.Equals("Goal"))
        {
            Spawns.Add(objectToSpawn);
        }
        else
        {
            poolDictionary[tag].Enqueue(objectToSpawn);
        }
        return objectToSpawn;
    }

    /// <summary>
    /// Deactivates every tracked object, returns it to the queue named by its GameObject name, and
    /// clears the list; a renamed object throws KeyNotFoundException.
    /// </summary>
    public void EnqueueAll()
    {
        foreach (GameObject gameObject in Spawns)
        {
            gameObject.SetActive(false);
            ObjectPool.Instance.poolDictionary[gameObject.name].Enqueue(gameObject);
        }
        Spawns.Clear();
    }

    /// <summary>
    /// Does not deactivate obj; Traveller.DeSpawn does that right after this call.
    /// </summary>
    public void EnqueueAndRemoveSpawns(string tag, GameObject obj)
    {
        ObjectPool.Instance.poolDictionary[tag].Enqueue(obj);
        Spawns.Remove(obj);
    }

    /// <summary>
    /// Cancelling first restarts the 0.5 second delay, so repeated calls enable orbiting once, half
    /// a second after the last call.
    /// </summary>
    public void EnableCameraMovement()
    {
        CancelInvoke("DelayedEnableCameraMovement");

        Invoke("DelayedEnableCameraMovement", 0.5f);
    }

    /// <summary>
    /// Also cancels a pending enable, so a disable during the delay is not undone.
    /// </summary>
    public void DisableCameraMovement()
    {
        CancelInvoke("DelayedEnableCameraMovement");
        Instance.vcam2.GetCinemachineComponent<CinemachineOrbitalTransposer>().m_XAxis.m_MaxSpeed = 0;
    }

    /// <summary>
    /// Invoke and CancelInvoke above refer to this method by name, so renaming it breaks them.
    /// </summary>
    public void DelayedEnableCameraMovement()
    {
        Instance.vcam2.GetCinemachineComponent<CinemachineOrbitalTransposer>().m_XAxis.m_MaxSpeed = 300;
    }
}
