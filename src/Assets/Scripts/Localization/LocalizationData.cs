using System;
using System.Collections.Generic;

[Serializable]
public class LocalizationData
{
    public List<LocalizationItem> items;
}

[Serializable]
public class LocalizationItem
{
    public string key;

    [UnityEngine.TextAreaAttribute(minLines: 1, maxLines: 20)]
    public string fi;

    [UnityEngine.TextAreaAttribute(minLines: 1, maxLines: 20)]
    public string en;

    [UnityEngine.TextAreaAttribute(minLines: 1, maxLines: 20)]
    public string sv;

}
