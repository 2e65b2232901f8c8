/*
 * Keeps one persistent instance that wraps the native Android plugin for saving and sharing
 * images, a repeating daily local notification, and a progress dialog. Images are written under
 * Constants.FILE_PATH, and the notification-received handler schedules the next notification, so
 * each delivery sets up another one.
 */
using UnityEngine;
using System.IO;

public class EtceteraInterface : MonoBehaviour
{

    public static EtceteraInterface instance;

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

        // Subscribed in Awake and removed in OnDestroy, which a later copy reaches at once.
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

    public void SaveImageToGallary(byte[] bytes, string fileName)
    {
        string filePath = Path.Combine(Constants.FILE_PATH, fileName);
        // The file is written first because the gallery call is given its path; an existing file
        // with the same name is overwritten.
        File.WriteAllBytes(filePath, bytes);

        EtceteraAndroid.saveImageToGallery(filePath, fileName);
    }

    public void ShareImageWithNativeShareIntent(string fileName)
    {
        // Builds the same path as SaveImageToGallary, so the image must already have been saved
        // under this file name.
        string filePath = Path.Combine(Constants.FILE_PATH, fileName);
        EtceteraAndroid.shareImageWithNativeShareIntent(filePath, string.Empty);
    }


    //  LocalNotifications
    public void ScheduleNotification()
    {
        // Cancelling first leaves only the one notification scheduled here pending; its delay of
        // 86400 seconds places it 24 hours ahead.
        EtceteraAndroid.cancelAllNotifications();
        EtceteraAndroid.scheduleNotification(86400, "DBB", "Join Detective Byomkesh Bakshy in solving crimes!", "", "", -1);
    }

    public void CheckForNotification()
    {
        EtceteraAndroid.checkForNotifications();
    }

    public void DisplayProgressDialog(string title, string message)
    {
        EtceteraAndroid.showProgressDialog(title, message);
    }

    public void HideProgressDialog()
    {
        EtceteraAndroid.hideProgressDialog();
    }

    //  Events
    public void AddEvents()
    {
        EtceteraAndroidManager.notificationReceivedEvent += NotificationReceivedEvent;
    }

    public void RemoveEvents()
    {
        EtceteraAndroidManager.notificationReceivedEvent -= NotificationReceivedEvent;
    }

    void NotificationReceivedEvent(string extraData)
    {
        ScheduleNotification();
    }
}
