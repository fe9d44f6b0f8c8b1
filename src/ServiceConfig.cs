/*
 * Static endpoint and key settings. SERVER_ADS_URL is joined once when the class initializes, so
 * later changes to the root or the name do not update it.
 */
using UnityEngine;

public static class ServiceConfig
{
    public static string ACCESS_DATA_KEY = "YOUR_ACCESS_KEY";
    public static string sKey = "YOUR_ENCRYPTION_KEY";
    public static string SERVICES_ADS_NAME = "Services.asmx";
    public static string SERVER_ROOT_ADS_SERVICE = "https://ads-service.example/ads/";
    public static string SERVER_ADS_URL = SERVER_ROOT_ADS_SERVICE + SERVICES_ADS_NAME;
}
