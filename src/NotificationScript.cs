/*
 * Keeps one instance across scene loads and, on launch, reschedules four Android notifications.
 * Each one shows a "meow" text chosen from the system language. The static exist flag lets only
 * the first object persist; later copies are destroyed in Awake. Because Start cancels everything
 * before scheduling, each launch pushes the reminders forward from that moment.
 */
using UnityEngine;
using System;
using Assets.SimpleAndroidNotifications;

public class NotificationScript : MonoBehaviour {

	int notifications_time;
	int time_between_launch;
	static bool exist;

	int notificationID_day0;
	int notificationID_day1;
	int notificationID_day3;
	int notificationID_day7;
	int notificationID_day21;

	string language;
	string meow = "Meow";

	void Awake() {
		// exist is static, so it stays true for the rest of the app session.
		if(!exist) {
			exist= true;
			DontDestroyOnLoad (gameObject);
		}
		else {
			DestroyImmediate(gameObject);
		}

		language = Application.systemLanguage.ToString();
		// Languages not listed keep the default "Meow".
		if(language=="Korean"){meow = "Nyaong !!";
			}else if(language=="Russian"){meow = "мяу";
				}else if(language=="ChineseSimplified" || language=="ChineseTraditional" || language=="Chinese"){meow = "喵";
					}else if(language=="French"){meow = "Miaouuu";
						}
				
	}

	void Start () {
		// A saved notif value of 0 turns scheduling off. Notifications already pending are not
		// cancelled in that case.
		if(PlayerPrefs.GetInt("notif", 1)==0){
			return;
		}

		notificationID_day0 = PlayerPrefs.GetInt ("notificationID_day0", -1);
		notificationID_day1 = PlayerPrefs.GetInt ("notificationID_day1", -1);
		notificationID_day3 = PlayerPrefs.GetInt ("notificationID_day3", -1);
		notificationID_day7 = PlayerPrefs.GetInt ("notificationID_day7", -1);
		notificationID_day21 = PlayerPrefs.GetInt ("notificationID_day21", -1);

		string msg = meow;

		// Clears earlier schedules so repeated launches don't stack duplicates.
		NotificationManager.CancelAll();


		NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(21600), msg, "", new Color(0, 0.6f, 1), NotificationIcon.Heart, true);	//21600 seconds = 6 hours
		// The other delays are 1 day (86400), 7 days (604800) and 21 days (1814400).
		NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(86400), msg, "", new Color(0, 0.6f, 1), NotificationIcon.Heart, true);
		NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(604800), msg, "", new Color(0, 0.6f, 1), NotificationIcon.Heart, true);
		NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(1814400), msg, "", new Color(0, 0.6f, 1), NotificationIcon.Heart, true);
	}

	public void CancelAllNotifications(){
		
	}

}
