using UnityEngine;

namespace NE.Hsp
{
	/// <summary>
	/// Hsp profile impl class
	/// </summary>
	public class HspProfileImpl
	{
		/// <summary>
		/// Created lazily on first access to Instance, with no locking.
		/// </summary>
		static HspProfileImpl _instance;
		public static HspProfileImpl Instance
		{
			get {
				if (_instance == null)
				{
					_instance = new HspProfileImpl();
				}

				return _instance;
			}
		}
		
		/// <summary>
		/// Loads the profile.
		/// </summary>
		/// <param name="memberNos">Member nos.</param>
		/// <param name="count">Count.</param>
		/// <param name="handle">Handle.</param>
		public void LoadProfile(long[] memberNos, int count, int handle) {

		}

		public void LoadDetailProfile(int profileNum, int handle) {
           
		}

		/// <summary>
		/// Loads the profile my.
		/// </summary>
		public void LoadMyProfile (HSPMyProfile.HSPLoadMyProfileCB callback) {

        }

		/// <summary>
		/// Gets the member no.
		/// </summary>
		/// <returns>The member no.</returns>
		public long GetMemberNo (int index) {
            // This returns -1 for every index, so callers must treat -1 as no member number.
            return -1;
        }

		/// <summary>
		/// Gets the nickname.
		/// </summary>
		/// <returns>The nickname.</returns>
		public string GetNickname (int index) {
            // The string getters return null for every index, so callers must handle null as no
            // data.
            return null;
        }

		/// <summary>
		/// Gets the profile image URL.
		/// </summary>
		/// <returns>The profile image URL.</returns>
		/// <param name="index">Index.</param>
		/// <param name="isThumbnail">If set to <c>true</c> is thumbnail.</param>
		public string GetProfileImageURL (int index, bool isThumbnail) {
            return null;
        }

		/// <summary>
		/// Gets the last login date.
		/// </summary>
		/// <returns>The last login date.</returns>
		public string GetLastLoginDate (int index) {
            return null;
        }

		/// <summary>
		/// Gets the age.
		/// </summary>
		/// <returns>The age.</returns>
		public int GetAge (int index) {
            // The age is -1 for every index, matching the member-number sentinel.
            return -1;
        }

		/// <summary>
		/// Gets the gender.
		/// </summary>
		/// <returns>The gender.</returns>
		public int GetGender (int index) {
            // The gender is 0 for every index.
            return 0;
        }

		/// <summary>
		/// Gets the today words.
		/// </summary>
		/// <returns>The today words.</returns>
		/// <param name="index">Index.</param>
		public string GetTodayWords (int index) {
            return null;
        }

		/// <summary>
		/// Reports the nickname.
		/// </summary>
		/// <param name="nickname">Nickname.</param>
		/// <param name="handle">Handle.</param>
		public void ReportNickname (string nickname, int handle) {

		}

		/// <summary>
		/// Reports the birth date.
		/// </summary>
		/// <param name="year">Year.</param>
		/// <param name="month">Month.</param>
		/// <param name="day">Day.</param>
		/// <param name="handle">Handle.</param>
		public void ReportBirthDate (int year, int month, int day, int handle) {

		}

		/// <summary>
		/// Reports the gender.
		/// </summary>
		/// <param name="gender">Gender.</param>
		/// <param name="handle">Handle.</param>
		public void ReportGender (HSPDetailedProfile.HSPGender gender, int handle) {

		}

		/// <summary>
		/// Reports the today words.
		/// </summary>
		/// <param name="todayWords">Today words.</param>
		/// <param name="handle">Handle.</param>
		public void ReportTodayWords (string todayWords, int handle) {

		}
	}
}
