/*
 * Plain data holder for an item's name, asset bundle name, download URL and image URL.
 */
using UnityEngine;

public class ItemBean
{
    public ItemBean()
    {
    }

    public string Name { get; set; }

    public string AssetBundleName { get; set; }

    public string DownloadUrl { get; set; }

    public string ImgUrl { get; set; }
}
