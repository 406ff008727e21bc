/*
 * Schedules Android reminder notifications when the app is paused and cancels them when it
 * resumes, and connects Google Cloud Messaging callbacks that show popups. On pause, Local
 * schedules four reminders and the current time is saved to PlayerPrefs under "sysString". On
 * resume, Start reads that time back to work out how long the app was away, the MainMenu cash and
 * gold labels are refreshed from PlayerPrefs, and the reminders are cancelled by id. Awake
 * subscribes the push handlers, so results from Reg and LoadLastMessage arrive in the event
 * methods at the end.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;



public class NotificationsExample : MonoBehaviour {


    private int LastNotificationId = 0;
    public static NotificationsExample Instance;

    DateTime currentDate;
    DateTime oldDate;
    TimeSpan difference;

    /// <summary>
    /// Both handlers are attached before Init runs, so results the service raises after starting
    /// reach this class.
    /// </summary>
    private void Awake() {
        //Google Cloud Message service activation
        GoogleCloudMessageService.ActionCMDRegistrationResult += HandleActionCMDRegistrationResult;
        GoogleCloudMessageService.ActionCouldMessageLoaded += OnMessageLoaded;
        SA_Singleton<GoogleCloudMessageService>.Instance.Init();


    }


    void Start () {
        currentDate = System.DateTime.Now;

        // "sysString" must hold a long in the form made by DateTime.ToBinary, because it is read
        // back with FromBinary. Until the first pause has saved it, the current time is read.
        temp = Convert.ToInt64(PlayerPrefs.GetString("sysString", currentDate.ToBinary().ToString()));

        DateTime oldDate = DateTime.FromBinary(temp);

        print("oldDate: " + oldDate);

        // On the first run this is about zero, because the default value is the current time.
        difference = currentDate.Subtract(oldDate);

        print("Difference: " + difference);

        print("Difference: " + difference.Seconds);
    }

    void OnApplicationPause(bool PauseStatus) {
        // The time is saved after Local has run, and Start reads it back when the app resumes.
        if (PauseStatus) {
            Local();
            PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
        }
        else {
            // Start is run again so that difference is recomputed from the time saved at the last
            // pause.
            Start();

            // The defaults of 500 coins and 2 gold apply when these keys have never been set.
            MainMenu.Instance.Cash_Text.text = PlayerPrefs.GetInt("TotalCoins", 500).ToString();
            MainMenu.Instance.Gold_Text.text = PlayerPrefs.GetInt("TotalGold", 2).ToString();

            // This cancels the reminders scheduled at pause once the app is back in front.
            CanselLocal();
        }

    }

    private void Toast() {
        AndroidToast.ShowToastNotification("Hello Toast", 1);
    }

    //=================
    // LOCAL
    //=================

    AndroidNotificationBuilder builder;
    AndroidNotificationBuilder builder1;
    AndroidNotificationBuilder builder2;
    AndroidNotificationBuilder builder3;
    AndroidNotificationBuilder builder4;

    private void Local() {

        

        builder = new AndroidNotificationBuilder(1, "Elite Army Killer", "Soldier! Return and Get 250 Cash!", 5);
        // The delays 86400, 259200, 432000 and 604800 are one, three, five and seven days if
        // counted in seconds, and the ids 1 to 4 match the loop in CanselLocal.
        builder1 = new AndroidNotificationBuilder(1, "Elite Army Killer", "Soldier! Return and Get 250 Cash!", 86400);
        builder2 = new AndroidNotificationBuilder(2, "Elite Army Killer", "Soldier! Return and Get 750 Cash!", 259200);
        builder3 = new AndroidNotificationBuilder(3, "Elite Army Killer", "Soldier! Return and Get 1000 Cash and 3 Golds!", 432000);
        builder4 = new AndroidNotificationBuilder(4, "Elite Army Killer", "Soldier! Return and Get 1500 Cash and 5 Golds!", 604800);

        foreach (AndroidNotificationBuilder reminder in new[] { builder, builder1, builder2, builder3, builder4 }) {
            reminder.SetIconName("notification_icon_name");
            reminder.SetSoundName("notification_sound_name");
            reminder.SetVibration(true);
        }

        SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(builder1);
        SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(builder2);
        SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(builder3);
        // Only the id returned for the last reminder is kept, and CanselLocal counts up to it.
        LastNotificationId = SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(builder4);

    }

    /// <summary>
    /// Holds the ToBinary value that Start parsed from PlayerPrefs.
    /// </summary>
    private long temp;

    // Checks whether the app was launched from a local notification
    private void LoadLaunchNotification() {
        // The handler is subscribed before the request, so the loaded id is delivered to
        // OnNotificationIdLoaded.
        SA_Singleton<AndroidNotificationManager>.instance.OnNotificationIdLoaded += OnNotificationIdLoaded;
        SA_Singleton<AndroidNotificationManager>.instance.LocadAppLaunchNotificationId();
    }


    /// <summary>
    /// LastNotificationId is an instance field set only in Local, so it is 0 until a pause has
    /// scheduled reminders, and until then the loop cancels nothing.
    /// </summary>
    private void CanselLocal() {
        // The reminders have the ids 1 to LastNotificationId.
        for (int id = 1; id <= LastNotificationId; id++) {
            SA_Singleton<AndroidNotificationManager>.instance.CancelLocalNotification(id, true);
        }
    }

    private void CancelAll() {
        SA_Singleton<AndroidNotificationManager>.instance.CancelAllLocalNotifications();
    }


    //==================
    // PUSH
    //==================

    private void Reg() {
        // The outcome arrives through ActionCMDRegistrationResult, which Awake connected to
        // HandleActionCMDRegistrationResult.
        SA_Singleton<GoogleCloudMessageService>.instance.RgisterDevice();
    }

    private void LoadLastMessage() {
        SA_Singleton<GoogleCloudMessageService>.instance.LoadLastMessage();
    }

    private void LocalNitificationsListExample() {

    }




    //Events 
    private void HandleActionCMDRegistrationResult(GP_GCM_RegistrationResult res) {

        if (res.isSuccess) {
            //this will show the reg id
            AN_PoupsProxy.showMessage("Regstred", "GCM REG ID: " + SA_Singleton<GoogleCloudMessageService>.instance.registrationId);
        } else {
            AN_PoupsProxy.showMessage("Reg Failed", "GCM Registration failed :(");
        }
    }


    private void OnNotificationIdLoaded(int notificationid) {
        AN_PoupsProxy.showMessage("Loaded", "App was laucnhed with notification id: " + notificationid);
    }

    private void OnMessageLoaded(string msg) {
        // The popup shows the service's lastMessage rather than the msg argument.
        AN_PoupsProxy.showMessage("Message Loaded", "Last GCM Message: " + SA_Singleton<GoogleCloudMessageService>.instance.lastMessage);
    }
}
