/*
 * Shows the localized string for a serialized key in a UI Text on the same object, optionally
 * changing its letter case. It refreshes whenever the localization manager raises its update event
 * while the component is enabled.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public enum TextTransformType { None, Uppercase, Lowercase, Capitalize }

public class LocalizedText : MonoBehaviour {
    [SerializeField]
    private string key = "";

    [SerializeField]
    private TextTransformType transformType;

    public string Key { get => key; set => key = value; }
    public TextTransformType TransformType { get => transformType; set => transformType = value; }

    private void OnEnable() {
        SetText();
        // Subscribed only while enabled and removed in OnDisable, so disabled or destroyed objects
        // are not called on language changes.
        LocalizationManager.OnUpdateLocalizationTexts += SetText;
    }

    private void OnDisable() {
        LocalizationManager.OnUpdateLocalizationTexts -= SetText;
    }

    public string Localization {
        get {
            string text = key != ""
                ? LocalizationManager.Instance.GetLocalization(key)
                : "";
            if (text != "") {
                switch (transformType) {
                    case TextTransformType.Uppercase:
                        text = text.ToUpper();
                        break;

                    case TextTransformType.Lowercase:
                        text = text.ToLower();
                        break;

                    case TextTransformType.Capitalize:
                        // Upper-cases only the first character: "hello world" becomes "Hello
                        // world".
                        text = text.Substring(0, 1).ToUpper() + text.Substring(1);
                        break;
                }
            }
            return text;
        }
    }

    public void SetText() {
        string localization = Localization;
        // An empty key or empty result leaves the Text's current content in place.
        if (localization != "") {
            GetComponent<Text>().text = localization;
        }
    }
}
