/*
 * Holds the Android leaderboard id and the Facebook app id, name, image and link as mutable static
 * strings.
 */
using UnityEngine;

public class Consts
{
    public static string ANDROID_LEADERBOARD = "YOUR_LEADERBOARD_ID";
        
    public static string FACEBOOK_APP_ID ="YOUR_FACEBOOK_APP_ID";
    public static string FACEBOOK_APP_NAME = "Pokitaire";
    public static string FACEBOOK_APP_IMAGE = string.Empty;
    public static string FACEBOOK_APP_URL = "https://www.facebook.com/games/?app_id=YOUR_FACEBOOK_APP_ID";
}
