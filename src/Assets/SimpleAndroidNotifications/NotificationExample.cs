/*
 * Schedules local reminder notifications for the game. On Start it cancels every pending
 * notification and picks one of twenty title and message pairs into the public fields. It then
 * queues reminders roughly one to two days out and three to five days out. On the very first
 * launch it also queues one two to six hours out. Quitting the app queues another two-to-six-hour
 * reminder. Each scheduling method copies the fields when it is called, so all reminders in a
 * session share the same text.
 */
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	public class NotificationExample : MonoBehaviour
	{
		/// <summary>
		/// Set by RanDomNoti during Start, so any value entered in the inspector is overwritten
		/// before the first notification is built.
		/// </summary>
		public string title;
		public string message;

		/// <summary>
		/// Uses the text picked in Start, because nothing changes the fields afterwards.
		/// </summary>
		private void OnApplicationQuit()
		{

			ScheduleCustom ();

		}

		void Start ()
		{
			// Cancelling first means reminders from earlier sessions, including the one queued at
			// quit, are replaced rather than piling up.
			CancelAll();

			RanDomNoti ();
			// GetInt returns 0 when the key has never been saved, so this branch runs on first
			// launch and then the flag blocks it.
			int hasPlayed = PlayerPrefs.GetInt ("HasPlayed");
			if (hasPlayed == 0) {
				
				ScheduleCustom();
				PlayerPrefs.SetInt ("HasPlayed", 1);
			}
			// RanDomNoti has already filled title and message, so these two reminders carry this
			// session's text.
			ScheduleCustomStart ();
			ScheduleCustomStartLong ();

		}

		public void RanDomNoti(){
			// The upper bound is exclusive, so the value is 1 to 20, and 20 is the case handled by
			// the final else.
			int randomIndex = Random.Range (1, 21);

			if (randomIndex == 1) {
				title = "Hurry up!!! Play now!";
				message = "The Zombie are back!";
			} else if (randomIndex == 2) {
				title = "Get your free bonus!";
				message = "Play now! Ok.";
			} else if (randomIndex == 3) {
				title = "Rewards available!";
				message = "Play now! Ok.";
			} else if (randomIndex == 4) {
				title = "Free to play!";
				message = "Play now! Ok.";
			} else if (randomIndex == 5) {
				title = "Greatly addictive!";
				message = "Play now! Ok.";
			} else if (randomIndex == 6) {
				title = "You can do it!";
				message = "Play now! Ok.";
			} else if (randomIndex == 7) {
				title = "Get your power back!";
				message = "Play now! Ok.";
			} else if (randomIndex == 8) {
				title = "Get your new update!";
				message = "Play now! Ok.";
			} else if (randomIndex == 9) {
				title = "Play for free now!";
				message = "Play now! Ok.";
			} else if (randomIndex == 10) {
				title = "Enjoy your time!";
				message = "Play now! Ok.";
			} else if (randomIndex == 11) {
				title = "Thanks for playing!";
				message = "My friend!";
			} else if (randomIndex == 12) {
				title = "Can you play? Level 47!";
				message = "Play now! Ok.";
			} else if (randomIndex == 13) {
				title = "My friend! Love You!";
				message = "Play now! Ok.";
			} else if (randomIndex == 14) {
				title = "Get your 9 weapons free!";
				message = "Play now! Ok.";
			} else if (randomIndex == 15) {
				title = "Update to the latest version!";
				message = "Play now! Ok.";
			} else if (randomIndex == 16) {
				title = "Get your free bonus!";
				message = "Play now! Ok.";
			} else if (randomIndex == 17) {
				title = "Level 16 or 47?";
				message = "How many levels can you play?";
			} else if (randomIndex == 18) {
				title = "We love you!";
				message = "Can you play? Level 26!";
			} else if (randomIndex == 19) {
				title = "After 23 tries, I reached level 47";
				message = "Can you play? Level 26!";
			} else  {
				title = "The Zombie are back!";
				message = "Play now! Ok.";
			} 

		}

		public void ScheduleCustom()
		{
			// Delay in seconds: 7200 to 21599, which is two hours to just under six hours.
			int time = Random.Range (7200, 21600);


			// Title and Message are read from the fields at call time, so RanDomNoti must run
			// before this.
			NotificationParams param = new NotificationParams
			{
				Id = Random.Range(0, int.MaxValue),
				Delay = System.TimeSpan.FromSeconds(time),
				Title = title,
				Message = message,
				Ticker = "Zombie Smacker",
				Sound = true,
				Vibrate = true,
				Light = true,
				SmallIcon = NotificationIcon.Event,
				SmallIconColor = new Color(0, 0.5f, 0),
				LargeIcon = "app_icon"
			};

			NotificationManager.SendCustom(param);
		}

		public void ScheduleCustomStart()
		{
			// 93600 to 179999 seconds, which is 26 hours to just under 50 hours after launch.
			int time = Random.Range (93600, 180000);

			NotificationParams param = new NotificationParams
			{
				Id = Random.Range(0, int.MaxValue),
				Delay = System.TimeSpan.FromSeconds(time),
				Title = title,
				Message = message,
				Ticker = "Zombie Smacker",
				Sound = true,
				Vibrate = true,
				Light = true,
				SmallIcon = NotificationIcon.Event,
				SmallIconColor = new Color(0, 0.5f, 0),
				LargeIcon = "app_icon"
			};

			NotificationManager.SendCustom(param);
		}

		public void ScheduleCustomStartLong()
		{
			// 273600 to 446399 seconds, which is 76 hours to just under 124 hours after launch.
			int time = Random.Range (273600, 446400);

			NotificationParams param = new NotificationParams
			{
				Id = Random.Range(0, int.MaxValue),
				Delay = System.TimeSpan.FromSeconds(time),
				Title = title,
				Message = message,
				Ticker = "Zombie Smacker",
				Sound = true,
				Vibrate = true,
				Light = true,
				SmallIcon = NotificationIcon.Event,
				SmallIconColor = new Color(0, 0.5f, 0),
				LargeIcon = "app_icon"
			};

			NotificationManager.SendCustom(param);
		}

		public void CancelAll()
		{
			NotificationManager.CancelAll();
		}
	}

	/// <summary>
	/// Data passed to NotificationManager.SendCustom. Sound, Vibrate and Light default to true when
	/// an initializer leaves them unset.
	/// </summary>
	public class NotificationParams
	{
		public int Id;
		public System.TimeSpan Delay;
		public string Title;
		public string Message;
		public string Ticker;
		public bool Sound = true;
		public bool Vibrate = true;
		public bool Light = true;
		public NotificationIcon SmallIcon;
		public Color SmallIconColor;
		public string LargeIcon;
	}
}
