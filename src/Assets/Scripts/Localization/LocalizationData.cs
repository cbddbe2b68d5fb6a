/*
 * Serializable data for localized text: a list of items, each pairing a key with Finnish, English
 * and Swedish strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LocalizationData
{
    public List<LocalizationItem> items;
}

[Serializable]
public class LocalizationItem
{
    public string key;

    [TextArea(1, 20)]
    public string fi;

    [TextArea(1, 20)]
    public string en;

    [TextArea(1, 20)]
    public string sv;

}
