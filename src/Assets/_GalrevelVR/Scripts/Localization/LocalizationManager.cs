/*
 * Loads a single JSON translation resource into a key-to-text dictionary for one chosen language
 * and serves lookups from it, as a singleton that persists across scenes. Instance finds or
 * creates the component. On first access outside scenes whose name starts with start_scene, it
 * loads Finnish if nothing is loaded yet. ChangeLanguge reloads the dictionary and then raises the
 * static OnUpdateLocalizationTexts event, so subscribed text components re-read their strings.
 * Missing keys come back as the key itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class LocalizationManager : MonoBehaviour {
    private string currentLanguage = "en";
    /// <summary>
    /// Codes offered to callers through Languages. LoadLocalizedText handles fi, en and sv by name
    /// and treats any other code like fi.
    /// </summary>
    private string[] languages = { "fi", "en", "sv" };

    /// <summary>
    /// Null until the first LoadLocalizedText call. GetLocalization treats null like an empty
    /// dictionary and returns keys.
    /// </summary>
    private Dictionary<string, string> localizedText;

    private bool isReady;

    private static string fileName = "translations";

    public Dictionary<string, string> LocalizedTextDictionary {
        get => localizedText;
    }

    public static string FileName {
        get => fileName;
    }

    public string CurrentLanguage {
        get => currentLanguage;
    }

    public string[] Languages {
        get => languages;
    }

    private static LocalizationManager instance = null;

    /// <summary>
    /// Static, so listeners can subscribe before any manager exists. It is invoked from Awake and
    /// after each language change.
    /// </summary>
    public static UnityAction OnUpdateLocalizationTexts;

    public static LocalizationManager Instance {
        get {
            // Create new instance if one does not exist
            if (instance == null) {
                instance = FindObjectOfType<LocalizationManager>();
                if (!instance) {
                    instance = new GameObject("LocalizationManager").AddComponent<LocalizationManager>();
                    DontDestroyOnLoad(instance.gameObject);
                    Debug.LogError("There needs to be one active LocalizationManager in the scene");
                }
            }

            // In scenes whose name starts with start_scene, the dictionary stays null until a
            // language is loaded explicitly, so lookups there return raw keys.
            if (instance.LocalizedTextDictionary == null) {
                Scene activeScene = SceneManager.GetActiveScene();
                if (!activeScene.name.StartsWith("start_scene")) {
                    instance.LoadLocalizedText("fi");
                }
            }

            return instance;
        }
    }

    public bool IsReady {
        get { return isReady; }
        set { isReady = value; }
    }

    void Awake() {
        // Make sure that there aren't duplicate instances
        if (instance == null) {
            instance = this;
        }
        else {
            if (instance != this) {
                Destroy(gameObject);
            }
        }

        OnUpdateLocalizationTexts?.Invoke();
        DontDestroyOnLoad(gameObject);
    }

    // Start is called before the first frame update
    void Start() {
    }

    public void LoadLocalizedText(string language = "fi") {   // Load Single Json File
        // A fresh dictionary is made before the resource is read. If the file is missing, the
        // dictionary is left empty rather than keeping the previous language, currentLanguage
        // keeps its old value, and isReady is still set.
        localizedText = new Dictionary<string, string>();
        TextAsset textAsset = Resources.Load("Localization/" + fileName) as TextAsset;
        if (textAsset != null) {
            string json = textAsset.ToString();
            LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(json);

            for (int i = 0; i < loadedData.items.Count; i++) {
                string text = "";

                LocalizationItem item = loadedData.items[i];
                // The first entry for a key wins; later duplicates only log a warning.
                if (!localizedText.ContainsKey(item.key)) {
                    // Each language falls back when its text is null or empty: fi to en, en to fi,
                    // sv to en and then fi, and unknown codes act as fi. For example, an item with
                    // an empty sv and an en of "Start" yields "Start" for sv.
                    switch (language) {
                        case "fi":
                            text = item.fi;
                            if (string.IsNullOrEmpty(text)) {
                                text = item.en;
                            }
                            break;
                        case "en":
                            text = item.en;
                            if (string.IsNullOrEmpty(text)) {
                                text = item.fi;
                            }
                            break;

                        case "sv":
                            text = item.sv;
                            if (string.IsNullOrEmpty(text)) {
                                text = item.en;
                            }
                            if (string.IsNullOrEmpty(text)) {
                                text = item.fi;
                            }
                            break;

                        default:
                            text = item.fi;
                            if (string.IsNullOrEmpty(text)) {
                                text = item.en;
                            }
                            break;
                    }

                    localizedText.Add(item.key, text);
                }
                else {
                    Debug.LogWarning("Localization file contains key multiple times: " + item.key);
                }
            }

            currentLanguage = language;
        }
        else {
            Debug.LogError("File not present");
        }

        isReady = true;
    }

    public string GetLocalization(string key) {
        string value = key;
        // A key absent from the loaded file, such as menu_title, is returned unchanged as
        // "menu_title".
        if (localizedText != null && localizedText.ContainsKey(key)) {
            value = localizedText[key];
        }

        return value;
    }

    public string GetLocalization(string key, params object[] args) {
        // The looked-up text is used as a composite format string, so "Score {0}" with 5 becomes
        // "Score 5". A missing key is itself used as the format.
        return string.Format(GetLocalization(key), args);
    }

    public void ChangeLanguge(string language) {
        // Loading must come first so that handlers calling GetLocalization during the event see
        // the new language.
        LoadLocalizedText(language);
        OnUpdateLocalizationTexts?.Invoke();
    }
}
