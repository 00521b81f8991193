/*
 * Bundles a visibility flag with a banner name and URL, all set by the constructor and still
 * writable afterward.
 */
using System.Xml.Serialization;
using LitJson;
using UnityEngine;


public class BannerConfig
{
    public BannerConfig(bool isShow, string bannerName, string bannerUrl)
    {
        IsShow = isShow;
        BannerName = bannerName;
        BannerUrl = bannerUrl;
    }

    public bool IsShow { get; set; }
    public string BannerName { get; set; }
    public string BannerUrl { get; set; }
}
