/*
 * Shows a promo picture from a local JPEG on a configured object, which may be a UI Image, a
 * SpriteRenderer or any other Renderer. Start classifies the object and picks the data folder: the
 * project's Assets folder in the editor, persistentDataPath elsewhere. It then loads "image.jpg"
 * from that folder or, if that file does not exist, every JPEG found there. The class also keeps a
 * scene singleton and raises two static events from ShowMoreApps and StartGameAudio.
 */
using System.IO;
using System;
using UnityEngine;
using UnityEngine.UI;

public class WebPromoSDK : MonoBehaviour
{

    // Utility
    private static WebPromoSDK m_Instance;
    public static WebPromoSDK Instance
    {
        get
        {
            // Falls back to a scene search when Awake has not set the instance yet or it was
            // destroyed.
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<WebPromoSDK>();

            }
            return m_Instance;
        }

        set
        {
            m_Instance = value;
        }
    }

    //Image
    [SerializeField]
    GameObject m_ImageObject;
    private enum ImageType
    {
        None,
        Renderer,
        Sprite,
        Image
    }
    /// <summary>
    /// Stays None until InitImageObject runs, and ReplacePromoImage does nothing for None.
    /// </summary>
    private ImageType m_ImageType;
    private string m_ImagePath;

    // Music
    public static event Action EventOpenMoreApp;
    public static event Action EventCloseMoreApp;

    public void InitImageObject(GameObject go)
    {
        m_ImageObject = go;

        if (m_ImageObject == null)
        {
            m_ImageType = ImageType.None;
        }
        else
        {
            // SpriteRenderer is itself a Renderer, so it is tested before the plain Renderer case;
            // an Image takes priority over both.
            if (m_ImageObject.GetComponent<Image>() != null)
            {
                m_ImageType = ImageType.Image;
            }
            else if (m_ImageObject.GetComponent<SpriteRenderer>() != null)
            {
                m_ImageType = ImageType.Sprite;
            }
            else if (m_ImageObject.GetComponent<Renderer>() != null)
            {
                m_ImageType = ImageType.Renderer;
            }
            else
            {
                m_ImageType = ImageType.None;
            }
        }
    }

    public void ShowMoreApps()
    {
        // Only raises EventOpenMoreApp; nothing else happens here.
        StopGameAudio();
    }

    void UpdatePromoImage()
    {
        xCodeBridge.GetPath(m_ImagePath);
        var dir = new DirectoryInfo(m_ImagePath);
        // Only top-level files ending in .jpg are found.
        var info = dir.GetFiles("*.jpg");
        // Each file replaces the previous picture, so the last one enumerated stays shown.
        foreach (FileInfo f in info)
        {
            // get iamge from local and show.
            int TextureSize = 158;
            // The 158 by 158 size is temporary: LoadImage resizes the texture to the decoded
            // image.
            Texture2D mt = new Texture2D(TextureSize, TextureSize, TextureFormat.RGB24, false);

            FileStream f1 = new FileInfo(m_ImagePath + "/" + f.Name).OpenRead();
            
            // The whole file is read into one buffer before decoding.
            byte[] by = new byte[f1.Length];
            f1.Read(by, 0, (int)f1.Length);
            f1.Close();

            mt.LoadImage(by);

            ReplacePromoImage(mt);
        }
    }

    void ReplacePromoImage(Texture2D texture)
    {
        switch (m_ImageType)
        {
            case ImageType.Renderer:
                // The shared material is changed, so every renderer using that material shows the
                // new texture.
                m_ImageObject.GetComponent<Renderer>().sharedMaterial.mainTexture = texture;
                break;
            case ImageType.Sprite:
                // The sprite covers the whole texture, with its pivot at the centre.
                m_ImageObject.GetComponent<SpriteRenderer>().sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                break;
            case ImageType.Image:
                m_ImageObject.GetComponent<Image>().sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                break;
            default:
                break;
        }
    }

    void StopGameAudio()
    {
        // The null check skips the call when nothing is subscribed.
        if (EventOpenMoreApp != null)
        {
            EventOpenMoreApp();
        }
    }

    public void StartGameAudio()
    {
        if (EventCloseMoreApp != null)
        {
            EventCloseMoreApp();
        }
    }

    // Unity
    void OnDestroy()
    {
        // Clears the static field so Instance searches the scene again next time.
        Instance = null;
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Runs first so m_ImageType is set before any picture is applied.
        InitImageObject(m_ImageObject);
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            m_ImagePath = Application.dataPath;
        }
        else
        {
            m_ImagePath = Application.persistentDataPath;
        }
        FileInfo file = new FileInfo(m_ImagePath + "/image.jpg");
        // A direct "image.jpg" wins; the folder scan runs only when that file is absent.
        if (file != null && file.Exists)
        {
            int TextureSize = 158;
            Texture2D mt = new Texture2D(TextureSize, TextureSize, TextureFormat.RGB24, false);

            FileStream f1 = new FileInfo(m_ImagePath + "/image.jpg").OpenRead();

            byte[] by = new byte[f1.Length];
            f1.Read(by, 0, (int)f1.Length);
            f1.Close();

            mt.LoadImage(by);

            ReplacePromoImage(mt);
        }
        else
        {
            UpdatePromoImage();
        }
    }
}
