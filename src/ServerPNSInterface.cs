/*
 * Keeps one persistent instance that registers the device for cloud push messages and reports the
 * registration ID to a server. When registration succeeds, OnRegistrationReceived builds an
 * escaped query string in regURL and starts the RegDeviceForPush coroutine, which sends it.
 * Incoming notifications set the app badge and may open a link. Handlers are added in Awake and
 * removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Collections.Generic;

public class ServerPNSInterface : MonoBehaviour
{

    const string host = "androidpns.pushhost.example/android_devices/add"; 
    const string pnsID = "47";
    const string pnsEnvironment = "production";
    const string pnsAppVersion = "1.0";

    public static ServerPNSInterface instance;
    string regURL;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(this);

        AddEvents();
    }

    // Use this for initialization
    void Start()
    {

    }

    void OnDestroy()
    {
        RemoveEvents();
    }

    public void Initialize()
    {
        GoogleCloudMessaging.checkForNotifications();
        GoogleCloudMessaging.register("YOUR_GCM_SENDER_ID");
        ShowBadge();
    }


    //Events
    void AddEvents()
    {
        GoogleCloudMessagingManager.notificationReceivedEvent += OnNotificationReceived;
        GoogleCloudMessagingManager.registrationSucceededEvent += OnRegistrationReceived;
    }

    void RemoveEvents()
    {
        GoogleCloudMessagingManager.notificationReceivedEvent -= OnNotificationReceived;
        GoogleCloudMessagingManager.registrationSucceededEvent -= OnRegistrationReceived;
    }

    //  Dummy For Checking
    int GetBadge()
    {
        return GoogleCloudMessaging.getBadge();
    }

    void ClearBadge()
    {
        GoogleCloudMessaging.clearBadge();
    }

    void OnNotificationReceived(Dictionary<string, object> jsonDict)
    {
        // The payload must carry badge as integer text and an open_url key; a missing key or
        // non-numeric badge throws before the badge is set.
        int badge = int.Parse(jsonDict["badge"].ToString());
        string openURL = jsonDict["open_url"].ToString();
        if (!string.IsNullOrEmpty(openURL))
        {
            Application.OpenURL(openURL);
        }

        GoogleCloudMessaging.setBadge(badge);
        GoogleCloudMessaging.cancelAll();
        ShowBadge();
    }

    void OnRegistrationReceived(string regID)
    {
        StringBuilder regParams = new StringBuilder();
        // Each value is URL-escaped and appended in turn, giving
        // ?registration_id=<id>&app_id=...&app_version=...&apns_env=... in regURL.
        regParams.AppendFormat("?registration_id={0}",WWW.EscapeURL(regID));
        regParams.AppendFormat("&app_id={0}",WWW.EscapeURL(pnsID));
        regParams.AppendFormat("&app_version={0}",WWW.EscapeURL(pnsAppVersion));
        regParams.AppendFormat("&apns_env={0}",WWW.EscapeURL(pnsEnvironment));
        regURL = regParams.ToString();

        // Started by name, so this string must match the coroutine method's name exactly.
        StartCoroutine("RegDeviceForPush");

        Debug.Log("OnRegistrationReceived " + regID);
    }

    private IEnumerator RegDeviceForPush()
    {

        // The query goes in the URL and again as a UTF-8 body; passing a body makes WWW send a
        // POST. The response is awaited but not inspected.
        WWW w = new WWW("http://"+host+regURL, Encoding.UTF8.GetBytes(regURL));

        yield return w;

    }

    void ShowBadge()
    {
        if (GoogleCloudMessaging.getBadge() > 0)
        {
        }
    }


}
