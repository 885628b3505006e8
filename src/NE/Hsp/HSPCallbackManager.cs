/*
 * Turns packed string messages into typed results and hands them to the callbacks or listeners
 * registered elsewhere in the SDK. Most public methods share one path: read an int handle from the
 * front of the string, look up the object stored under that handle in HSPCallbackHandler, read the
 * remaining fields in a fixed order, read the trailing result block through ExtractHSPResult, log
 * the outcome, invoke the callback and unregister the handle. The Before/After, profile-change,
 * UI, message, packet and push methods instead call every listener in a collection held by
 * HSPEventListener. Login, logout, reset, withdraw, mapping and guest-number handlers also write
 * the session fields of HspCoreImpl.Instance, and a successful login is finished later through the
 * CheckLoginState coroutine.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using System.Linq;
using Object = System.Object;
using static NE.Hsp.NativePluginUtil;

namespace NE.Hsp{
	/// <summary>
	/// Holds no fields of its own; the state it touches lives in HSPCallbackHandler (handle to
	/// callback lookup), HSPEventListener (listener collections) and HspCoreImpl.Instance (session
	/// values). Being a MonoBehaviour is what lets onLogin call StartCoroutine, so the login path
	/// needs this component to sit on an active GameObject.
	/// </summary>
	public class HSPCallbackManager : MonoBehaviour {
		/// <summary>
		/// Reads the four result fields in the order message, code, rank, exception text and wraps
		/// them in an HSPResult. Every caller reads its own payload first and this block last, so
		/// moving the call earlier in a handler would shift each later read onto the wrong field.
		/// </summary>
		private HSPResult ExtractHSPResult (ref String source) {
			String message = StringBuilder.GetStringValue (ref source);
			int code = StringBuilder.GetIntValue (ref source); // include reason.
			int rank = StringBuilder.GetIntValue (ref source);
			String exceptionString = StringBuilder.GetStringValue (ref source);

			return new HSPResult (message, code, rank, exceptionString);
		}

		/// <summary>
		/// The text after the handle decides the callback shape: an empty remainder means the
		/// operation reports nothing and a VoidDelegate is expected, anything else is parsed as a
		/// result block for a ResultDelegate. Because the lookup uses 'as', a callback registered
		/// under the other delegate type is skipped silently, and the handle is still released at
		/// the end.
		/// </summary>
		public void onCompleted (String res) {
			int handle = StringBuilder.GetIntValue (ref res);

			if (String.IsNullOrEmpty (res)) {
				var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.VoidDelegate;
				if (callback != null)
					callback ();
			} else {
				var result = ExtractHSPResult (ref res);

				var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.ResultDelegate;
				if (callback != null)
					callback (result);
			}
			
			// Runs whether or not a callback was found, so a mistyped or unknown handle is cleared
			// as well. If the callback throws, this line is not reached and the entry remains
			// registered.
			HSPCallbackHandler.UnregisterCallback (handle);
		}

		/// <summary>
		/// Same parsing and dispatch as onCompleted, but the handle is never passed to
		/// UnregisterCallback, so the callback stays reachable and a later message carrying the
		/// same handle reaches it again.
		/// </summary>
		public void OnEventCall (String res) {
			int handle = StringBuilder.GetIntValue (ref res);

			if (String.IsNullOrEmpty (res)) {
				var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.VoidDelegate;
				if (callback != null)
					callback ();
			} else {
				var result = ExtractHSPResult (ref res);
				
				var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.ResultDelegate;
				if (callback != null)
					callback (result);
			}
		}

		/// <summary>
		/// Unlike most handlers, the payload is parsed and the session written before any callback
		/// check, so a successful login is recorded in HspCoreImpl.Instance even when nothing is
		/// registered under the handle. Field order: handle, a bool, login type, member number,
		/// ticket, then the result block.
		/// </summary>
		public void onLogin (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			// Fetched here only for the failure branch; the success branch hands the handle to
			// CheckLoginState, which performs its own lookup.
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.ResultDelegate;

			// The boolean is read only to step past it; its value is discarded.
			StringBuilder.GetBoolValue (ref res);
			int lt = StringBuilder.GetIntValue (ref res);
			long no = StringBuilder.GetLongValue (ref res);
			String ticket = StringBuilder.GetStringValue (ref res);

			HSPResult result = ExtractHSPResult(ref res);

			if (result.IsSuccess ()) {
				HSPLog.Debug("Login success");

				HspCoreImpl.Instance.IsLoggedIn = true;
				// The int is cast to HSPLoginType with no range check, so a number without a named
				// member still becomes that numeric enum value.
				HspCoreImpl.Instance.LoginType = (HSPCore.HSPLoginType)lt;
				HspCoreImpl.Instance.MemberNo = no;
				HspCoreImpl.Instance.Ticket = ticket;

				// Success does not call back here: CheckLoginState invokes the callback and
				// unregisters the handle. StartCoroutine runs the coroutine synchronously up to
				// its first yield, so when the core is already online the callback fires before
				// onLogin returns.
				StartCoroutine (CheckLoginState (result, handle));
			} else {
				// {0:x} writes the code as lowercase hexadecimal; a code of 4096 is logged as 1000
				// and 255 as ff.
				HSPLog.Debug(String.Format("Failed to login. Err code : {0:x}", result.GetCode()));
				// On failure the session fields keep their previous values, and the handle is
				// released only when a ResultDelegate was found.
				if (callback != null) {
					callback (result);
					HSPCallbackHandler.UnregisterCallback (handle);
				}
			}
		}

		/// <summary>
		/// Delays the login callback by at most one frame: if HSPCore is not yet HSP_STATE_ONLINE
		/// it yields once and then continues whatever the state, without looping. It then asks the
		/// Java CallbackManager singleton to run its waiting callbacks before the game's own login
		/// callback, so those queued actions run first.
		/// </summary>
		private System.Collections.IEnumerator CheckLoginState(HSPResult result, int handle) {
			// Looked up on the coroutine's first step, which executes inside the StartCoroutine
			// call in onLogin, not after the yield.
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.ResultDelegate;

			// This code is to make handle the onlogin timing within Unity
			if (HSPCore.GetInstance().GetState() != HSPCore.HSPState.HSP_STATE_ONLINE) {
				// Yielding null resumes on the next frame; the state is not checked again
				// afterwards.
				yield return null;
			}

			// to call Action in wait queue.
			using (AndroidJavaClass jc = new AndroidJavaClass("com.evlerel.hsp.unity.CallbackManager")) {
				// The AndroidJavaObject returned by getInstance is not covered by the using block,
				// which only owns the class wrapper, so it is disposed explicitly after the call.
				AndroidJavaObject jo = jc.CallStatic<AndroidJavaObject>("getInstance");
				jo.Call("callWaitingCallbacks");
				jo.Dispose();
			}
		
			// Mirrors the failure branch of onLogin: release happens only when a ResultDelegate is
			// registered under the handle.
			if (callback != null) {
				callback (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Everything, including the session reset, sits inside the callback check: with no
		/// ResultDelegate under the handle the message is ignored and HspCoreImpl.Instance keeps
		/// its logged-in values.
		/// </summary>
		public void onLogout (String res) {
			int handle = StringBuilder.GetIntValue (ref res);

			var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.ResultDelegate;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug("Logout success");

					// Resets the four session fields to their logged-out values: not logged in,
					// UNKNOWN type, member number -1 and no ticket. onAccountReset and
					// onAccountWithdraw apply the same four assignments on success.
					HspCoreImpl.Instance.IsLoggedIn = false;
					HspCoreImpl.Instance.LoginType = HSPCore.HSPLoginType.UNKNOWN;
					HspCoreImpl.Instance.MemberNo = -1;
					HspCoreImpl.Instance.Ticket = null;
				} else {
					HSPLog.Debug(String.Format("Failed to logout. Err code : {0:x}", result.GetCode()));
				}
				// Called on success and failure alike; the receiver distinguishes them through the
				// result.
				callback (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Payload is one string read before the result block; the DataDelegate receives the result
		/// first and that string second, on both outcomes.
		/// </summary>
		public void onShortTermTicketLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.DataDelegate;
			if (callback != null) {
				String data = StringBuilder.GetStringValue(ref res);
				HSPResult result = ExtractHSPResult(ref res);

				if (result.IsSuccess ()) {
					HSPLog.Debug("Load short-term ticket success");
				} else {
					HSPLog.Debug(String.Format("Failed to load short-term ticket. Err code : {0:x}", result.GetCode()));
				}
				callback (result, data);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Same layout as onShortTermTicketLoad: handle, one data string, result block, delivered
		/// to a DataDelegate and then released.
		/// </summary>
		public void onTransferKey (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.DataDelegate;
			if (callback != null) {
				String data = StringBuilder.GetStringValue(ref res);
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Transfer key success");
				} else {
					HSPLog.Debug(String.Format("Failed to transfer key. Err code : {0:x}", result.GetCode()));
				}
				callback (result, data);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Result-only message: the handle is followed directly by the result block, delivered
		/// through OnSuspend of an HSPSuspendCB.
		/// </summary>
		public void onSuspend (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.HSPSuspendCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Suspend success");
				} else {
					HSPLog.Debug(String.Format("Failed to suspend. Err code : {0:x}", result.GetCode()));
				}
				callback.OnSuspend (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// On success the session is cleared exactly as in onLogout; on failure it is untouched.
		/// Both outcomes reach OnAccountReset and release the handle, but only when an
		/// HSPResetAccountCB is registered.
		/// </summary>
		public void onAccountReset (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.HSPResetAccountCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Reset account success");

					HspCoreImpl.Instance.IsLoggedIn = false;
					HspCoreImpl.Instance.LoginType = HSPCore.HSPLoginType.UNKNOWN;
					HspCoreImpl.Instance.MemberNo = -1;
					HspCoreImpl.Instance.Ticket = null;
				} else {
					HSPLog.Debug(String.Format("Failed to reset account. Err code : {0:x}", result.GetCode()));
				}
				callback.OnAccountReset (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Same flow as onAccountReset with an HSPWithdrawAccountCB: a successful withdraw resets
		/// the session fields, any outcome is reported and the handle released.
		/// </summary>
		public void onAccountWithdraw (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.HSPWithdrawAccountCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Withdraw account success");

					HspCoreImpl.Instance.IsLoggedIn = false;
					HspCoreImpl.Instance.LoginType = HSPCore.HSPLoginType.UNKNOWN;
					HspCoreImpl.Instance.MemberNo = -1;
					HspCoreImpl.Instance.Ticket = null;
				} else {
					HSPLog.Debug(String.Format("Failed to withdraw account. Err code : {0:x}", result.GetCode()));
				}
				callback.OnAccountWithdraw (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Reads login type, member number and ticket before the result block. On success these
		/// replace the session values but IsLoggedIn is not written, so the logged-in flag keeps
		/// what the earlier login set.
		/// </summary>
		public void onAccountMapping (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.HSPRequestMappingToAccountCB;
			if (callback != null) {
				// These reads happen on failure too, because the cursor has to reach the result
				// block; the values are then simply not stored.
				int lt = StringBuilder.GetIntValue (ref res);
				long no = StringBuilder.GetLongValue (ref res);
				String ticket = StringBuilder.GetStringValue (ref res);
				HSPResult result = ExtractHSPResult(ref res);

				if (result.IsSuccess ()) {
					HSPLog.Debug("Mapping to account success");

					HspCoreImpl.Instance.LoginType = (HSPCore.HSPLoginType)lt;
					HspCoreImpl.Instance.MemberNo = no;
					HspCoreImpl.Instance.Ticket = ticket;
				} else {
					HSPLog.Debug(String.Format("Failed to map to account. Err code : {0:x}", result.GetCode()));
				}
				callback.OnIdpIDMap (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Like onAccountMapping with one extra leading long, the member number before remapping.
		/// It is read first and passed to OnIdpIDMap together with the result on both outcomes.
		/// </summary>
		public void onAccountRemapping (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.HSPReMappingAndMemberNoCB;
			if (callback != null) {
				long oldNo = StringBuilder.GetLongValue (ref res);
				int lt = StringBuilder.GetIntValue (ref res);
				long no = StringBuilder.GetLongValue (ref res);
				String ticket = StringBuilder.GetStringValue (ref res);
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Mapping to account success");

					HspCoreImpl.Instance.LoginType = (HSPCore.HSPLoginType)lt;
					HspCoreImpl.Instance.MemberNo = no;
					HspCoreImpl.Instance.Ticket = ticket;
				} else {
					HSPLog.Debug(String.Format("Failed to map to account. Err code : {0:x}", result.GetCode()));
				}
				callback.OnIdpIDMap (result, oldNo);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Reads the result block first and the time string after it, the reverse of the
		/// payload-then-result order used by most handlers here.
		/// </summary>
		public void onServerUtcReceive (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.HSPRequestServerUTCCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);

				if (result.IsSuccess ()) {
					HSPLog.Debug("Request server time success");
				} else {
					HSPLog.Debug(String.Format("Failed to request server time. Err code : {0:x}", result.GetCode()));
				}
				// ParseExact with a null provider uses the current culture and requires exactly
				// fourteen digits in the yyyyMMddHHmmss layout, otherwise it throws
				// FormatException before the callback runs; this parse happens on failure results
				// too. The DateTime produced has Kind Unspecified.
				DateTime dataTime = DateTime.ParseExact (StringBuilder.GetStringValue(ref res), "yyyyMMddHHmmss", null);
				callback.OnServerUTCReceive (dataTime, result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}		
		}

		/// <summary>
		/// Replaces only the session member number and ticket on success; login type and the
		/// logged-in flag are left alone. Field order: member number, ticket, result block.
		/// </summary>
		public void onGuestMemberNoChange (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.HSPRequestChangeGuestMemberNoCB;
			if (callback != null) {
				long no = StringBuilder.GetLongValue (ref res);
				String ticket = StringBuilder.GetStringValue (ref res);
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Change Guest member no success");

					HspCoreImpl.Instance.MemberNo = no;
					HspCoreImpl.Instance.Ticket = ticket;
				} else {
					HSPLog.Debug(String.Format("Failed to change Guest member no. Err code : {0:x}", result.GetCode()));
				}
				callback.OnChangeGuestMemberNo (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}		
		}

		/// <summary>
		/// The Before/After event methods ignore their string and call every listener in the
		/// matching HSPEventListener collection, in that collection's enumeration order;
		/// HSPCallbackHandler is not involved and an empty collection does nothing.
		/// </summary>
		public void onAfterLogin (String res) {
			foreach (var item in HSPEventListener.afterLoginListenerList) {
				item.OnAfterLogin();
			}
		}

		/// <summary>
		/// Same fan-out over the after-logout listeners; the argument is unused.
		/// </summary>
		public void onAfterLogout (String res) {
			foreach (var item in HSPEventListener.afterLogoutListenerList) {
				item.OnAfterLogout();
			}
		}

		/// <summary>
		/// Fan-out to the after-reset-account listeners; no payload is read.
		/// </summary>
		public void onAfterResetAccount (String res) {
			foreach (var item in HSPEventListener.afterResetAccountListenerList) {
				item.OnAfterResetAccount();
			}
		}

		/// <summary>
		/// Fan-out to the after-mapping listeners; no payload is read.
		/// </summary>
		public void onAfterMappingToAccount (String res) {
 			foreach (var item in HSPEventListener.afterMappingToAccountListenerList) {
				item.OnAfterMappingToAccount();
			}
		}

		/// <summary>
		/// Before events iterate the sReceive...ListenerSet collections instead of the
		/// after...ListenerList ones; dispatch is otherwise the same.
		/// </summary>
		public void onBeforeLogin (String res) {
			foreach (var item in HSPEventListener.sReceiveBeforeLoginListenerSet) {
				item.OnBeforeLogin();
			}
		}

		/// <summary>
		/// Fan-out to the before-logout listeners; no payload is read.
		/// </summary>
		public void onBeforeLogout (String res) {
			foreach (var item in HSPEventListener.sReceiveBeforeLogoutListenerSet) {
				item.OnBeforeLogout();
			}
		}

		/// <summary>
		/// Fan-out to the before-reset-account listeners; no payload is read.
		/// </summary>
		public void onBeforeResetAccount (String res) {
 			foreach (var item in HSPEventListener.sReceiveBeforeResetAccountListenerSet) {
				item.OnBeforeResetAccount();
			}
		}

		/// <summary>
		/// Fan-out to the before-mapping listeners; no payload is read.
		/// </summary>
		public void onBeforeMappingToAccount (String res) {
 			foreach (var item in HSPEventListener.sReceiveBeforeMappingToAccountListenerSet) {
				item.OnBeforeMappingToAccount();
			}
		}

		/// <summary>
		/// Payload: requesting member number, item count, then five fields per item (GUID string,
		/// sequence long, amount int, data string, time long), then a message string and the result
		/// block. A count of 2 consumes ten fields before the message; zero or a negative count
		/// skips the loop and reads the message next.
		/// </summary>
		public void onItemDeliveryRequest (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPItemDelivery.HSPRequestItemDeliveryCB;
			if (callback != null) {
				List<HSPItemDelivery.HSPItemInfo> itemInfos = new List<HSPItemDelivery.HSPItemInfo>();
				long requestMemberNo = StringBuilder.GetLongValue (ref res);
				int count = StringBuilder.GetIntValue (ref res);

				for (int i = 0; i < count; ++i) {
					String itemGUID = StringBuilder.GetStringValue(ref res);
					long itemSeq = StringBuilder.GetLongValue(ref res);
					int itemAmount = StringBuilder.GetIntValue(ref res);
					String itemData = StringBuilder.GetStringValue(ref res);
					long itemTime = StringBuilder.GetLongValue(ref res);
					HSPItemDelivery.HSPItemInfo itemInfo = new HSPItemDelivery.HSPItemInfo(itemGUID, itemSeq, itemAmount, itemData, itemTime);
					itemInfos.Add (itemInfo);
				}

				String msg = StringBuilder.GetStringValue (ref res);
				HSPResult result = ExtractHSPResult(ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug("Request item delivery success");

					// Logs the count read from the payload, which equals itemInfos.Count because
					// each pass adds exactly one item.
					HSPLog.Debug(String.Format("ItemInfos count : {0}", count));
				} else {
					HSPLog.Debug(String.Format("Failed to request item delivery. Err code : {0:x}", result.GetCode()));
				}
				// The list goes to the callback on failure as well and may be empty.
				callback.OnRequestItemDelivery (result, requestMemberNo, itemInfos, msg);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Result-only: handle then result block, delivered through OnPushNotificationSend.
		/// </summary>
		public void onPushNotificationSend (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPMessage.HSPSendPushNotificationCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Send push notification success");
				} else {
					HSPLog.Debug(String.Format("Failed to send push notification. Err code : {0:x}", result.GetCode()));
				}
				callback.OnPushNotificationSend (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Result-only: handle then result block, delivered through OnPushNotificationSet.
		/// </summary>
		public void onPushNotificationSet (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPMessage.HSPSetPushNotificationCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Set push notification success");
				} else {
					HSPLog.Debug(String.Format("Failed to set push notification. Err code : {0:x}", result.GetCode()));
				}
				callback.OnPushNotificationSet (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// The profile object is built from a single int read right after the handle and is handed
		/// over together with the result whether or not the load succeeded.
		/// </summary>
		public void onMyProfileLoad(String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPMyProfile.HSPLoadMyProfileCB;
			if (callback != null) {
				HSPMyProfile myProfile = new HSPMyProfile(StringBuilder.GetIntValue(ref res));
				HSPResult result = ExtractHSPResult(ref res);

				if (result.IsSuccess ()) {
					HSPLog.Debug("Load my profile success");
				} else {
					HSPLog.Debug(String.Format("Failed to load my profile. Err code : {0:x}", result.GetCode()));
				}
				callback.OnMyProfileLoad (myProfile, result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Result-only report handler; like the others below it differs only in callback type, log
		/// text and the method invoked.
		/// </summary>
		public void onNicknameReport(String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPMyProfile.HSPReportNicknameCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Report nickname success");
				} else {
					HSPLog.Debug(String.Format("Failed to report nickname. Err code : {0:x}", result.GetCode()));
				}
				callback.OnReport (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Result-only, reported through OnReport of an HSPReportTodayWordsCB.
		/// </summary>
		public void onTodayWordsReport(String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPMyProfile.HSPReportTodayWordsCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Report today words success");
				} else {
					HSPLog.Debug(String.Format("Failed to report today words. Err code : {0:x}", result.GetCode()));
				}
				callback.OnReport (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Result-only, reported through OnUpload.
		/// </summary>
		public void onProfileImageUpload(String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPMyProfile.HSPUploadProfileImageCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Upload profile image success");
				} else {
					HSPLog.Debug(String.Format("Failed to upload profile image. Err code : {0:x}", result.GetCode()));
				}
				callback.OnUpload (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Result-only, reported through OnDelete.
		/// </summary>
		public void onProfileImageDelete(String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPMyProfile.HSPDeleteProfileImageCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Delete profile image success");
				} else {
					HSPLog.Debug(String.Format("Failed to delete profile image. Err code : {0:x}", result.GetCode()));
				}
				callback.OnDelete (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Result-only; although the name speaks of loading, no value besides the result block is
		/// read and OnReport receives only that.
		/// </summary>
		public void onCertNoLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPMyProfile.HSPRequestCertificationNoCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Request cert no success");
				} else {
					HSPLog.Debug(String.Format("Failed to request cert no. Err code : {0:x}", result.GetCode()));
				}
				callback.OnReport (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Result-only, reported through OnReport of an HSPReportPhoneNoCB.
		/// </summary>
		public void onMyPhoneNoReport (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPMyProfile.HSPReportPhoneNoCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Report phone no success");
				} else {
					HSPLog.Debug(String.Format("Failed to report phone no. Err code : {0:x}", result.GetCode()));
				}
				callback.OnReport (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Result-only, reported through OnReport of an HSPReportBirthDateCB.
		/// </summary>
		public void onMyBirthDataReport (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPMyProfile.HSPReportBirthDateCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Report birthdate success");
				} else {
					HSPLog.Debug(String.Format("Failed to report birthdate. Err code : {0:x}", result.GetCode()));
				}
				callback.OnReport (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Result-only, reported through OnReport of an HSPReportGenderCB.
		/// </summary>
		public void onMyGenderReport (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPMyProfile.HSPReportGenderCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Report gender success");
				} else {
					HSPLog.Debug(String.Format("Failed to report gender. Err code : {0:x}", result.GetCode()));
				}
				callback.OnReport (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Result-only, reported through OnReport of an HSPReportIdpIDCB.
		/// </summary>
		public void onMyIdpIdReport (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPMyProfile.HSPReportIdpIDCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Report IDP ID success");
				} else {
					HSPLog.Debug(String.Format("Failed to report IDP ID. Err code : {0:x}", result.GetCode()));
				}
				callback.OnReport (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Result-only, reported through OnReport of an HSPReportGameUserDataCB.
		/// </summary>
		public void onMyGameUserDataReport (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback(handle) as HSPMyProfile.HSPReportGameUserDataCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug("Report game user data success");
				} else {
					HSPLog.Debug(String.Format("Failed to report game user data. Err code : {0:x}", result.GetCode()));
				}
				callback.OnReport (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}			
		}

		/// <summary>
		/// The confirm handlers below are result-only and call OnConfirm on their own callback
		/// type.
		/// </summary>
		public void onExposeOnlineConfirm (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPMyProfile.HSPConfirmToExposeOnlineCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Confirm to expose online success");
				} else {
					HSPLog.Debug(String.Format("Failed to confirm to expose online. Err code : {0:x}", result.GetCode()));
				}
				callback.OnConfirm (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Result-only, delivered through OnConfirm of an HSPConfirmToExposeAgeCB.
		/// </summary>
		public void onExposeAgeConfirm (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPMyProfile.HSPConfirmToExposeAgeCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Confirm to expose age success");
				} else {
					HSPLog.Debug(String.Format("Failed to confirm to expose age. Err code : {0:x}", result.GetCode()));
				}
				callback.OnConfirm (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Result-only, delivered through OnConfirm of an HSPConfirmToExposeGenderCB.
		/// </summary>
		public void onExposeGenderConfirm (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPMyProfile.HSPConfirmToExposeGenderCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Confirm to expose gender success");
				} else {
					HSPLog.Debug(String.Format("Failed to confirm to expose gender. Err code : {0:x}", result.GetCode()));
				}
				callback.OnConfirm (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Result-only, delivered through OnConfirm of an HSPConfirmToExposeIdpIDCB.
		/// </summary>
		public void onExposeIdpIdConfirm (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPMyProfile.HSPConfirmToExposeIdpIDCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Confirm to expose IDP ID success");
				} else {
					HSPLog.Debug(String.Format("Failed to confirm to expose IDP ID. Err code : {0:x}", result.GetCode()));
				}
				callback.OnConfirm (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Result-only, delivered through OnConfirm of an HSPConfirmToUseAddressbookCB.
		/// </summary>
		public void onUseAddressbookConfirm(String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPMyProfile.HSPConfirmToUseAddressbookCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Confirm to use addressbook success");
				} else {
					HSPLog.Debug(String.Format("Failed to confirm to use addressbook. Err code : {0:x}", result.GetCode()));
				}
				callback.OnConfirm (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

        /// <summary>
        /// Empty body: a message with this name is accepted and dropped, the handle is not read and
        /// nothing is unregistered.
        /// </summary>
        public void onLoadGameCenterProfileImage(String res)
        {
        }




        /// <summary>
        /// Result-only: handle then result block, delivered through OnPurchase.
        /// </summary>
        public void onPurchase (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPPayment.HSPPurchaseCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Purchase success");
				} else {
					HSPLog.Debug(String.Format("Failed to purchase. Err code : {0:x}", result.GetCode()));
				}
				callback.OnPurchase (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Each product is built from one int, so a count of N means N ints before the result
		/// block; a negative count reads nothing and yields an empty list.
		/// </summary>
		public void onProductInfosLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPPayment.HSPProductInfosCB;
			if (callback != null) {
				List<HSPPaymentProductInfo> productInfos = new List<HSPPaymentProductInfo>();
				int count = StringBuilder.GetIntValue (ref res);
				
				for (int i = 0; i < count; ++i) {
					HSPPaymentProductInfo productInfo = new HSPPaymentProductInfo(StringBuilder.GetIntValue(ref res));
					productInfos.Add (productInfo);
				}
				
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Request product infos success");
					HSPLog.Debug(String.Format("Product infos count : {0}", count));
				} else {
					HSPLog.Debug(String.Format("Failed to request product infos. Err code : {0:x}", result.GetCode()));
				}
				
				callback.onProductInfos (productInfos, result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Carries no result block: only the handle, a count and seven strings per product
		/// (identifier, price locale, price, description, title, currency code, ISO currency code)
		/// are read, and the callback receives only the list. A count of 3 consumes 21 strings; the
		/// price stays a string.
		/// </summary>
		public void onAppleProductInfosLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback(handle) as HSPPayment.HSPStoreProductInfoCB;

			if (callback != null) {
                List<StoreProductInfo> productInfos = new List<StoreProductInfo>();
				int count = StringBuilder.GetIntValue(ref res);
				
				for (int i = 0; i < count; ++i) {
					StoreProductInfo productInfo = new StoreProductInfo();
					productInfo.mProductIdentifier = StringBuilder.GetStringValue(ref res);
					productInfo.mPriceLocale = StringBuilder.GetStringValue(ref res);
					productInfo.mPrice = StringBuilder.GetStringValue(ref res);
					productInfo.mlocalizedDescription = StringBuilder.GetStringValue(ref res);
					productInfo.mlocalizedTitle = StringBuilder.GetStringValue(ref res);
					productInfo.mCurrencyCode = StringBuilder.GetStringValue(ref res);
					productInfo.mCurrencyIsoCode = StringBuilder.GetStringValue(ref res);
                    productInfos.Add (productInfo);
				}
				
				HSPLog.Debug(String.Format("Apple store product count : {0}", count));
				callback.onProductInfos(productInfos);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Same shape as onAppleProductInfosLoad with its own seven string fields;
		/// mPriceAmountMicro is also kept as a string, and there is no result block.
		/// </summary>
		public void onGoogleProductInfosLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback(handle) as HSPPayment.HSPGoogleProductInfoCB;

			if (callback != null) {
                List<GoogleProductInfo> productInfos = new List<GoogleProductInfo>();
				int count = StringBuilder.GetIntValue(ref res);
				
				for (int i = 0; i < count; ++i) {
					GoogleProductInfo productInfo = new GoogleProductInfo();
					productInfo.mProductId = StringBuilder.GetStringValue(ref res);
					productInfo.mType = StringBuilder.GetStringValue(ref res);
					productInfo.mPrice = StringBuilder.GetStringValue(ref res);
					productInfo.mTitle = StringBuilder.GetStringValue(ref res);
					productInfo.mDescription = StringBuilder.GetStringValue(ref res);
					productInfo.mCurrencyCode = StringBuilder.GetStringValue(ref res);
					productInfo.mPriceAmountMicro = StringBuilder.GetStringValue(ref res);
                    productInfos.Add (productInfo);
				}
				
				HSPLog.Debug(String.Format("Google product count : {0}", count));
				callback.onProductInfos(productInfos);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Uses an early return, so nothing is parsed without a matching callback. Each
		/// subscription reads eight fields: order id, sku, purchase time as long, purchase state as
		/// int, then four strings, autoRenewing among them as text rather than a bool. No result
		/// block follows.
		/// </summary>
		public void onGoogleSubscriptionInfoLoad(String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPPayment.HSPGoogleSubscriptionInfoCB;

			if (callback == null) {
				return;
			}

			List<GoogleSubscriptionInfo> subscriptionInfos = new List<GoogleSubscriptionInfo> ();
			int count = StringBuilder.GetIntValue (ref res);

			for (int i = 0; i < count; i++) {
				GoogleSubscriptionInfo subscriptionInfo = new GoogleSubscriptionInfo ();
				subscriptionInfo.orderId = StringBuilder.GetStringValue(ref res);
				subscriptionInfo.sku = StringBuilder.GetStringValue(ref res);
				subscriptionInfo.purchaseTime = StringBuilder.GetLongValue(ref res);
				subscriptionInfo.purchaseState = StringBuilder.GetIntValue(ref res);
				subscriptionInfo.developerPayload = StringBuilder.GetStringValue(ref res);
				subscriptionInfo.token = StringBuilder.GetStringValue(ref res);
				subscriptionInfo.autoRenewing = StringBuilder.GetStringValue(ref res);
				subscriptionInfo.signature = StringBuilder.GetStringValue(ref res);
				subscriptionInfos.Add(subscriptionInfo);
			}

			HSPLog.Debug(String.Format("Google Subscription count : {0}", count));
			callback.OnSubscriptionInfo(subscriptionInfos);
			HSPCallbackHandler.UnregisterCallback(handle);
		}

		/// <summary>
		/// Reads the amount and the result before checking for a callback, so a missing
		/// DataDelegate only skips the call. The handle is not passed to UnregisterCallback here.
		/// </summary>
		public void onAvailableAmountLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			long amount = StringBuilder.GetLongValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.DataDelegate<long>;
			HSPResult result = ExtractHSPResult(ref res);

			if (callback == null) {
				return;
			}

			callback (result, amount);
		}

		/// <summary>
		/// Transaction ids arrive as a count followed by that many strings, then the result block;
		/// the list is passed after the result. The handle is not unregistered in this handler,
		/// while onSubscriptionNotification with the same layout does release it.
		/// </summary>
		public void onSubscriptionTransactions (String res) {
			int handle = StringBuilder.GetIntValue (ref res);

			var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.DataDelegate<List<String>>;
			if (callback != null) {
				List<String> subTrPIDs = new List<String>();
				int nSubTrPIDs = StringBuilder.GetIntValue(ref res);
				
				for (int i = 0; i < nSubTrPIDs; ++i) {
					subTrPIDs.Add(StringBuilder.GetStringValue(ref res));
				}
				
				HSPResult result = ExtractHSPResult(ref res);

				callback (result, subTrPIDs);
			}
		}

		/// <summary>
		/// Same layout as onSubscriptionTransactions: count, that many strings, result block, then
		/// the handle is released.
		/// </summary>
		public void onSubscriptionNotification (String res) {
				int handle = StringBuilder.GetIntValue (ref res);
			
				var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.DataDelegate<List<String>>;
			if (callback != null) {
					List<String> notifications = new List<String>();
					int nSubNotifications = StringBuilder.GetIntValue(ref res);
				
				for (int i = 0; i < nSubNotifications; ++i) {
					notifications.Add(StringBuilder.GetStringValue(ref res));
				}
				
					HSPResult result = ExtractHSPResult(ref res);
				
					callback (result, notifications);
					HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Builds a map from transaction id to member number. Dictionary.Add throws
		/// ArgumentException if one id appears twice, which aborts before the callback and leaves
		/// the handle registered. Zero or a negative count yields an empty map.
		/// </summary>
		public void onMemberNOsForSubscription (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.DataDelegate<Dictionary<String, long>>;
			if (callback != null) {
				int nSubTrMemNos = StringBuilder.GetIntValue(ref res);
				Dictionary<String, long> subTrMemNos = new Dictionary<String, long>();
				
				if (nSubTrMemNos > 0) {
					for (int i = 0; i < nSubTrMemNos; ++i) {
						String subTrPID = StringBuilder.GetStringValue(ref res);
						long subTrMemNo = StringBuilder.GetLongValue(ref res);
						subTrMemNos.Add(subTrPID, subTrMemNo);
					}
				}
				
				HSPResult result = ExtractHSPResult(ref res);
				
				callback (result, subTrMemNos);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Parsing is identical to onMemberNOsForSubscription, pairs of (string, long) keyed by the
		/// string, and the same DataDelegate type is expected.
		/// </summary>
		public void onMemberNOsForSubscriptionTransactionIDs (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.DataDelegate<Dictionary<String, long>>;
			if (callback != null) {
				int nSubTrMemNos = StringBuilder.GetIntValue(ref res);
				Dictionary<String, long> subTrMemNos = new Dictionary<String, long>();
				
				if (nSubTrMemNos > 0) {
					for (int i = 0; i < nSubTrMemNos; ++i) {
						String subTrPID = StringBuilder.GetStringValue(ref res);
						long subTrMemNo = StringBuilder.GetLongValue(ref res);
						subTrMemNos.Add(subTrPID, subTrMemNo);
					}
				}
				
				HSPResult result = ExtractHSPResult(ref res);
				
				callback (result, subTrMemNos);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Count followed by that many URL strings, then the result block; the list is passed first
		/// and the result second.
		/// </summary>
		public void onProfileImageUrlsLoad(String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPProfile.HSPRequestProileImageUrlsCB;
			if (callback != null) {
				List<String> vecURLs = new List<String>();
				int count = StringBuilder.GetIntValue(ref res);

				for (int i = 0; i < count; ++i) {
					vecURLs.Add(StringBuilder.GetStringValue(ref res));
				}
				
				HSPResult result = ExtractHSPResult(ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug("Load profile img URL success");
					HSPLog.Debug(String.Format("URL count : {0}", count));
				} else {
					HSPLog.Debug(String.Format("Failed to load profile img URL. Err code : {0:x}", result.GetCode()));
				}
				callback.OnProfileImageUrlsReceive (vecURLs, result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Each profile is built from one int; count, that many ints, then the result block.
		/// </summary>
		public void onProfilesLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPProfile.HSPLoadProfilesCB;
			if (callback != null) {
				List<HSPProfile> profiles = new List<HSPProfile>();
				int count = StringBuilder.GetIntValue(ref res);

				for (int i = 0; i < count; ++i) {
					HSPProfile profile = new HSPProfile(StringBuilder.GetIntValue(ref res));
					profiles.Add (profile);
				}
				
				HSPResult result = ExtractHSPResult(ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug("Load profile success");
					HSPLog.Debug(String.Format("Profile count : {0}", count));
				} else {
					HSPLog.Debug(String.Format("Failed to load profile. Err code : {0:x}", result.GetCode()));
				}
				callback.OnProfilesLoad (profiles, result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Map from member number (long) to current game number (int), read as count pairs; a
		/// repeated member number makes Add throw before the callback.
		/// </summary>
		public void onCurrentGameNosLoad(String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPProfile.HSPQueryCurrentGameNosCB;
			if (callback != null) {
				Dictionary<long, int> curGameNos = new Dictionary<long, int>();
				int count = StringBuilder.GetIntValue(ref res);
				
				for (int i = 0; i < count; ++i) {
					long memberNo = StringBuilder.GetLongValue(ref res);
					int curGameNo = StringBuilder.GetIntValue(ref res);
					curGameNos.Add(memberNo, curGameNo);
				}
				
				HSPResult result = ExtractHSPResult(ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug("Load current game nos success");
					HSPLog.Debug(String.Format("Current game no count : {0}", count));
				} else {
					HSPLog.Debug(String.Format("Failed to load current game nos. Err code : {0:x}", result.GetCode()));
				}
				callback.OnCurrentGameNosReceive (curGameNos, result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// One int builds the detailed profile, then the result block; the object is delivered on
		/// both outcomes.
		/// </summary>
		public void onDetailedProfileLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPProfile.HSPLoadDetailedProfileCB;
			if (callback != null) {
				HSPDetailedProfile detailProfile = new HSPDetailedProfile(StringBuilder.GetIntValue(ref res));
				HSPResult result = ExtractHSPResult(ref res);

				if (result.IsSuccess ()) {
					HSPLog.Debug("Load detail profile success");
				} else {
					HSPLog.Debug(String.Format("Failed to load detail profile. Err code : {0:x}", result.GetCode()));
				}
				callback.OnDetailedProfileLoad (detailProfile, result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// After the rankings list come two ints: a rep factor passed on unchanged and a period
		/// cast to HSPRanking.HSPRankingPeriod without range checking. Order: count, that many
		/// ints, factor, period, result block.
		/// </summary>
		public void onRankingsLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPRanking.HSPLoadRankingsCB;

			if (callback != null) {
				List<HSPRanking> rankings = new List<HSPRanking>();
				int count = StringBuilder.GetIntValue (ref res);
				
				for (int i = 0; i < count; ++i) {
					HSPRanking ranking = new HSPRanking(StringBuilder.GetIntValue(ref res));
					rankings.Add (ranking);
				}
				
				int repFactor = StringBuilder.GetIntValue (ref res);
				int repPeriod = StringBuilder.GetIntValue (ref res);
				
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Load rankings success");
					HSPLog.Debug(String.Format("Ranking count : {0}, Rep factor : {1}, Rep period : {2}", count, repFactor, repPeriod));
				} else {
					HSPLog.Debug(String.Format("Failed to load ranking. Err code : {0:x}", result.GetCode()));
				}
				
				callback.OnRankingsLoad (rankings, repFactor, (HSPRanking.HSPRankingPeriod)repPeriod, result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}
		
		/// <summary>
		/// Single ranking built from one int, then the result block.
		/// </summary>
		public void onRankingLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPRanking.HSPLoadRankingCB;
			if (callback != null) {
				HSPRanking ranking = new HSPRanking(StringBuilder.GetIntValue(ref res));
				HSPResult result = ExtractHSPResult(ref res);

				if (result.IsSuccess ()) {
					HSPLog.Debug("Load ranking success");
				} else {
					HSPLog.Debug(String.Format("Failed to load ranking. Err code : {0:x}", result.GetCode()));
				}
				callback.OnRankingLoad (ranking, result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Count, that many score ints, then the result block; delivered through OnScoresReceive
		/// with list first.
		/// </summary>
		public void onRankingScoresLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPRanking.HSPQueryScoresCB;
			if (callback != null) {
				List<HSPScore> scores = new List<HSPScore>();
				int count = StringBuilder.GetIntValue (ref res);
				
				for (int i = 0; i < count; ++i) {
					HSPScore score = new HSPScore(StringBuilder.GetIntValue(ref res));
					scores.Add (score);
				}
				
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Query scores success");
					HSPLog.Debug(String.Format("Score count : {0}", count));
				} else {
					HSPLog.Debug(String.Format("Failed to query scores. Err code : {0:x}", result.GetCode()));
				}
				
				callback.OnScoresReceive (scores, result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Result-only, reported through OnRankingReport.
		/// </summary>
		public void onRankingReport (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPRanking.HSPReportRankingCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Report ranking score success");
				} else {
					HSPLog.Debug(String.Format("Failed to report ranking score. Err code : {0:x}", result.GetCode()));
				}
				
				callback.OnRankingReport (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Reads one int for a separate user score before the list; the list's count and items
		/// follow, then the result block. With count 2 the reads are user score, count, two ints
		/// and the result.
		/// </summary>
		public void onRankingScoresOfUsersLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPRanking.HSPQueryScoresByScopeCB;
			if (callback != null) {
				HSPScore userScore = new HSPScore(StringBuilder.GetIntValue(ref res));
				
				List<HSPScore> scores = new List<HSPScore>();
				int count = StringBuilder.GetIntValue (ref res);
				
				for (int i = 0; i < count; ++i) {
					HSPScore score = new HSPScore(StringBuilder.GetIntValue(ref res));
					scores.Add (score);
				}
				
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Query scores success");
					HSPLog.Debug(String.Format("Scores count : {0}", count));
				} else {
					HSPLog.Debug(String.Format("Failed to query scores. Err code : {0:x}", result.GetCode()));
				}
				
				callback.OnScoresReceive (userScore, scores, result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}
		
		/// <summary>
		/// Count, that many score ints, result block; the same shape as onRankingScoresLoad with a
		/// different callback type.
		/// </summary>
		public void onRankingScoresOfAroundLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPRanking.HSPQueryScoresAroundMemberNoCB;
			if (callback != null) {
				List<HSPScore> vecScore = new List<HSPScore>();
				int count = StringBuilder.GetIntValue (ref res);
				
				for (int i = 0; i < count; ++i) {
					HSPScore score = new HSPScore(StringBuilder.GetIntValue(ref res));
					vecScore.Add (score);
				}
				
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Query scores around member success");
					HSPLog.Debug(String.Format("Scores count : {0}", count));
				} else {
					HSPLog.Debug(String.Format("Failed to query scores around member. Err code : {0:x}", result.GetCode()));
				}
				
				callback.OnScoresReceive (vecScore, result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}			
		}

		/// <summary>
		/// Result-only: handle then result block, delivered through OnServicePropertiesLoad.
		/// </summary>
		public void onServicePropertiesLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPServiceProperties.HSPLoadServicePropertiesCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug("Load service properties success");
				} else {
					HSPLog.Debug(String.Format("Failed to load service properties. Err code : {0:x}", result.GetCode()));
				}
				
				callback.OnServicePropertiesLoad (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Map from key string to member number, read as count pairs of (string, long); a repeated
		/// key makes Add throw before the callback.
		/// </summary>
		public void onHSPMemberNosLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPSocial.HSPQueryHSPMemberNosCB;
			if (callback != null) {
				int count = StringBuilder.GetIntValue (ref res);
				Dictionary<string, long> vecKeyAndMemberNo = new Dictionary<string, long>();
				
				for (int i = 0; i < count; ++i) {
					string key = StringBuilder.GetStringValue(ref res);
					long memberNo = StringBuilder.GetLongValue(ref res);
					vecKeyAndMemberNo.Add(key, memberNo);
				}
				
				HSPResult result = ExtractHSPResult(ref res);
				
				callback.onHSPMemberNosReceive (vecKeyAndMemberNo, result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Reverse of onHSPMemberNosLoad: each pair is read long first, string second, and the map
		/// is keyed by member number.
		/// </summary>
		public void onIdpIdsLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPSocial.HSPQueryIdpIdsCB;
			if (callback != null) {
				int count = StringBuilder.GetIntValue (ref res);
				Dictionary<long, string> vecMemberNoAndKey = new Dictionary<long, string>();
				
				for (int i = 0; i < count; ++i) {
					long memberNo = StringBuilder.GetLongValue(ref res);
					string key = StringBuilder.GetStringValue(ref res);
					vecMemberNoAndKey.Add(memberNo, key);
				}
				
				HSPResult result = ExtractHSPResult(ref res);
				
				callback.onOauthIDsReceive (vecMemberNoAndKey, result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Count, one int per friend profile, then the result block; delivered through
		/// onCompletion.
		/// </summary>
		public void onIdpFriendsLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPSocial.HSPLoadFriendsCB;
			if (callback != null) {
				List<SocialFriendProfile> vecProfiles = new List<SocialFriendProfile>();
				int count = StringBuilder.GetIntValue (ref res);
				
				for (int i = 0; i < count; ++i) {
					SocialFriendProfile profile = new SocialFriendProfile(StringBuilder.GetIntValue(ref res));
					vecProfiles.Add (profile);
				}
				
				HSPResult result = ExtractHSPResult(ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug("Load friends success");
					HSPLog.Debug(String.Format("Friends count : {0}", count));
				} else {
					HSPLog.Debug(String.Format("Failed to load friends. Err code : {0:x}", result.GetCode()));
				}
				callback.onCompletion (vecProfiles, result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// No result block: one int after the handle, cast to HSPAgeRequirement without range
		/// checking, then logged and passed on.
		/// </summary>
		public void onAgeRequirementCheck (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPUtil.HSPAlertViewWithAgeRequirementCB;
			if (callback != null) {
				int rAge = StringBuilder.GetIntValue (ref res);
				HSPLog.Debug(String.Format("Result : {0}", (HSPUtil.HSPAgeRequirement)rAge));
				callback.OnCheckResult ((HSPUtil.HSPAgeRequirement)rAge);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Same shape as onAgeRequirementCheck: one int cast to HSPJogaResult, no result block.
		/// </summary>
		public void onJogaWebviewCheck (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPUtil.HSPJogaWebViewCB;
			if (callback != null) {
				int result = StringBuilder.GetIntValue (ref res);
				HSPLog.Debug(String.Format("Result : {0}", (HSPUtil.HSPJogaResult)result));
				callback.onResult ((HSPUtil.HSPJogaResult)result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// One bool after the handle and no result block; it is logged and passed to onCheckResult.
		/// </summary>
		public void onToastTermsCheck (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPUtil.HSPAlertViewWithToastTermsCB;
			if (callback != null) {
				bool isAgree = StringBuilder.GetBoolValue (ref res);
				HSPLog.Debug(String.Format("Is agree? {0}", isAgree));
				callback.onCheckResult (isAgree);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Early-return shape, so nothing is parsed without an HSPAddressBookInfosCB. Count then
		/// name and phone string pairs, then the result block; count 3 reads six strings.
		/// </summary>
		public void onGetAddressBookInfos (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPUtil.HSPAddressBookInfosCB;

			if (callback == null) {
				return;
			}

			List<HSPAddressBookPersonalInfo> personalInfos = new List<HSPAddressBookPersonalInfo> ();
			int count = StringBuilder.GetIntValue (ref res);

			for (int i = 0; i < count; i++) {
				String name = StringBuilder.GetStringValue(ref res);
				String phoneNumber = StringBuilder.GetStringValue(ref res);
				HSPAddressBookPersonalInfo personalInfo = new HSPAddressBookPersonalInfo(name, phoneNumber);
				personalInfos.Add(personalInfo);
			}

			HSPResult result = ExtractHSPResult(ref res);

			if (result.IsSuccess ()) {
				HSPLog.Debug("Read addressbook info success");
			} else {
				HSPLog.Debug(String.Format("Failed to read addressbook info. Err code : {0:x}", result.GetCode()));
			}

			callback.onReceive (personalInfos, result);
			HSPCallbackHandler.UnregisterCallback (handle);
		}

		/// <summary>
		/// Count and result are read before the DataDelegate&lt;int&gt; check; the handle is not
		/// released here.
		/// </summary>
		public void onGetAddressBookInfosCount (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			int count = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.DataDelegate<int>;
			HSPResult result = ExtractHSPResult(ref res);
			
			if (callback == null) {
				return;
			}
			
			callback (result, count);
		}

		/// <summary>
		/// Phone string and result are read before the callback check; the
		/// DataDelegate&lt;String&gt; receives the result first, and the handle is not released
		/// here.
		/// </summary>
		public void onGetMyPhoneNumber (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			String curPhone = StringBuilder.GetStringValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.DataDelegate<String>;
			HSPResult result = ExtractHSPResult(ref res);
			
			if (callback == null) {
				return;
			}
			
			callback (result, curPhone);
		}

		/// <summary>
		/// Same layout and ordering as onGetMyPhoneNumber, read before the callback check.
		/// </summary>
		public void onGetRegisteredPhoneNumberByMemberNo (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			String phone = StringBuilder.GetStringValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPCore.DataDelegate<String>;
			HSPResult result = ExtractHSPResult(ref res);
			
			if (callback == null) {
				return;
			}
			
			callback (result, phone);
		}

		/// <summary>
		/// Count, one int per game log, then the result block; delivered through OnGameLogsLoad.
		/// </summary>
		public void onGameLogsLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPGameLog.HSPLoadGameLogsCB;
			if (callback != null) {
				List<HSPGameLog> vecGameLogs = new List<HSPGameLog>();
				int count = StringBuilder.GetIntValue (ref res);
				
				for (int i = 0; i < count; ++i) {
					HSPGameLog gameLog = new HSPGameLog(StringBuilder.GetIntValue(ref res));
					vecGameLogs.Add (gameLog);
				}
				
				HSPResult result = ExtractHSPResult(ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug("Load game log success");
				} else {
					HSPLog.Debug(String.Format("Failed to load game log. Err code : {0:x}", result.GetCode()));
				}
				callback.OnGameLogsLoad (vecGameLogs, result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Result-only: handle then result block, delivered through OnGameMetaInfoReport.
		/// </summary>
		public void onGameMetaInfoReport (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPBip.HSPReportGameMetaInfoCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug("Report game meta info success");
				} else {
					HSPLog.Debug(String.Format("Failed to report game meta info. Err code : {0:x}", result.GetCode()));
				}
				callback.OnGameMetaInfoReport (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Result-only: handle then result block, delivered through OnInflowStepReport.
		/// </summary>
		public void onInflowStepReport (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPBip.HSPReportInflowStepCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug("Report inflow step success");
				} else {
					HSPLog.Debug(String.Format("Failed to report inflow step. Err code : {0:x}", result.GetCode()));
				}
				callback.OnInflowStepReport (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Result-only: handle then result block, delivered through OnConnectedInfoReport.
		/// </summary>
		public void onConnectedInfoReport (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPBip.HSPReportConnectedInfoCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug("Report connected info success");
				} else {
					HSPLog.Debug(String.Format("Failed to report connected info. Err code : {0:x}", result.GetCode()));
				}
				callback.OnConnectedInfoReport (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}			
		}

		/// <summary>
		/// The output string is read before the result block and passed first to OnResult.
		/// </summary>
		public void onWebClientProcess (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPWebClient.HSPWebClientCB;

			if (callback != null) {
				String strOut = StringBuilder.GetStringValue (ref res);
				HSPResult result = ExtractHSPResult(ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug("Process success");
				} else {
					HSPLog.Debug(String.Format("Failed to process. Err code : {0:x}", result.GetCode()));
				}
				callback.OnResult (strOut, result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Count, one int per game, then the result block; delivered through OnGamesLoad.
		/// </summary>
		public void onGamesLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPGame.HSPLoadGamesCB;
			if (callback != null) {
				List<HSPGame> vecGames = new List<HSPGame>();
				int count = StringBuilder.GetIntValue (ref res);
				
				for (int i = 0; i < count; ++i) {
					HSPGame game = new HSPGame(StringBuilder.GetIntValue(ref res));
					vecGames.Add (game);
				}
				
				HSPResult result = ExtractHSPResult(ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug("Load games success");
				} else {
					HSPLog.Debug(String.Format("Failed to load games. Err code : {0:x}", result.GetCode()));
				}
				callback.OnGamesLoad (vecGames, result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// The callback is a plain Action&lt;HSPResult, string, bool&gt;; the auth string and bool
		/// are read before the result block, yet the Action receives the result first.
		/// </summary>
		public void onHangameUserAuthValid(String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as Action<HSPResult, string, bool>;
			if (callback != null) {
				String userAuth = StringBuilder.GetStringValue (ref res);
				bool bIsHanUserID = StringBuilder.GetBoolValue (ref res);
				HSPResult result = ExtractHSPResult(ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug("Hangame User AuthValid success");
				} else {
					HSPLog.Debug(String.Format("Failed to authorize user. Err code : {0:x}", result.GetCode()));
				}
				callback (result, userAuth, bIsHanUserID);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Same layout and Action type as onHangameUserAuthValid.
		/// </summary>
		public void onToastUserAuthValid(String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as Action<HSPResult, string, bool>;
			if (callback != null) {
				String userAuth = StringBuilder.GetStringValue (ref res);
				bool bIsHanUserID = StringBuilder.GetBoolValue (ref res);
				HSPResult result = ExtractHSPResult(ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug("Toast User AuthValid success");
				} else {
					HSPLog.Debug(String.Format("Failed to authorize user. Err code : {0:x}", result.GetCode()));
				}
				callback (result, userAuth, bIsHanUserID);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Two bools then the result block; this Action takes the two bools first and the result
		/// last, the reverse of the auth handlers above.
		/// </summary>
		public void onAdPushAgreement(String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as Action<bool, bool, HSPResult>;
			if (callback != null) {
				bool isAvailable = StringBuilder.GetBoolValue (ref res);
				bool isCheckedNight = StringBuilder.GetBoolValue (ref res);
				HSPResult result = ExtractHSPResult(ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug("AdPushAgreement success");
				} else {
					HSPLog.Debug(String.Format("Failed to check the agreement of Ad Push. Err code : {0:x}", result.GetCode()));
				}
				callback (isAvailable, isCheckedNight, result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// One bool, no result block, delivered to an Action&lt;bool&gt;.
		/// </summary>
		public void onShowTermsView(String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as Action<bool>;
			if (callback != null) {
				bool isAgree = StringBuilder.GetBoolValue (ref res);
				callback (isAgree);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Profile-change events go to every listener in sChangeMyProfileListenerSet. Those
		/// carrying a value return early on an empty set so the string is not parsed; those without
		/// a value, like this one, just loop and do nothing when the set is empty.
		/// </summary>
		public void onMyProfileAllPropertiesChange(String res) {
			foreach (var l in HSPEventListener.sChangeMyProfileListenerSet) {
				l.OnMyProfileAllPropertiesChange ();
			}
		}		
		
		/// <summary>
		/// The new birth date arrives as one int and is passed unchanged.
		/// </summary>
		public void onMyProfileBirthDateChange(String res) {
			if (HSPEventListener.sChangeMyProfileListenerSet.Count == 0) {
				return;
			}

			int newBirthDate = StringBuilder.GetIntValue (ref res);
			
			foreach (var l in HSPEventListener.sChangeMyProfileListenerSet) {
				l.OnMyProfileBirthDateChange (newBirthDate);
			}
		}

		/// <summary>
		/// One bool for the new expose-age setting.
		/// </summary>
		public void onMyProfileExposeAgeChange(String res) {
			if (HSPEventListener.sChangeMyProfileListenerSet.Count == 0) {
				return;
			}

			bool exposeAge = StringBuilder.GetBoolValue (ref res);

			foreach (var l in HSPEventListener.sChangeMyProfileListenerSet) {
				l.OnMyProfileExposeAgeChange (exposeAge);
			}
		}

		/// <summary>
		/// One bool for the new expose-gender setting.
		/// </summary>
		public void onMyProfileExposeGenderChange(String res) {
			if (HSPEventListener.sChangeMyProfileListenerSet.Count == 0) {
				return;
			}

			bool exposeGender = StringBuilder.GetBoolValue (ref res);
			
			foreach (var l in HSPEventListener.sChangeMyProfileListenerSet) {
				l.OnMyProfileExposeGenderChange (exposeGender);
			}
		}

		/// <summary>
		/// No value is read; listeners are only told that the setting changed.
		/// </summary>
		public void onMyProfileExposeIdpIdChange(String res) {
			foreach (var l in HSPEventListener.sChangeMyProfileListenerSet) {
				l.OnMyProfileExposeIdpIDChange ();
			}
		}

		/// <summary>
		/// One bool for the new expose-online setting.
		/// </summary>
		public void onMyProfileExposeOnlineChange(String res) {
			if (HSPEventListener.sChangeMyProfileListenerSet.Count == 0) {
				return;
			}

			bool exposeOnline = StringBuilder.GetBoolValue (ref res);
			
			foreach (var l in HSPEventListener.sChangeMyProfileListenerSet) {
				l.OnMyProfileExposeOnlineChange (exposeOnline);
			}
		}

		/// <summary>
		/// One string holding the new game user data.
		/// </summary>
		public void onMyProfileGameUserDataChange (String res) {
			if (HSPEventListener.sChangeMyProfileListenerSet.Count == 0) {
				return;
			}

			String newUserData = StringBuilder.GetStringValue (ref res);
			foreach (var l in HSPEventListener.sChangeMyProfileListenerSet) {
				l.OnMyProfileGameUserDataChange(newUserData);
			}
		}

		/// <summary>
		/// The int is cast to HSPDetailedProfile.HSPGender without checking that it names a member.
		/// </summary>
		public void onMyProfileGenderChange(String res) {
			if (HSPEventListener.sChangeMyProfileListenerSet.Count == 0) {
				return;
			}

			int newGender = StringBuilder.GetIntValue (ref res);
			
			foreach (var l in HSPEventListener.sChangeMyProfileListenerSet) {
				l.OnMyProfileGenderChange ((HSPDetailedProfile.HSPGender)newGender);
			}
		}

		/// <summary>
		/// No value is read; listeners are only told that the IDP ID changed.
		/// </summary>
		public void onMyProfileIdpIdChange(String res) {
			foreach (var l in HSPEventListener.sChangeMyProfileListenerSet) {
				l.OnMyProfileIdpIDChange ();
			}
		}

		/// <summary>
		/// No value is read; listeners are only told that the image changed.
		/// </summary>
		public void onMyProfileImageChange(String res) {
			foreach (var l in HSPEventListener.sChangeMyProfileListenerSet) {
				l.OnMyProfileImageChange ();
			}
		}

		/// <summary>
		/// One string holding the new nickname.
		/// </summary>
		public void onMyProfileNicknameChange(String res) {
			if (HSPEventListener.sChangeMyProfileListenerSet.Count == 0) {
				return;
			}

			String newNickname = StringBuilder.GetStringValue (ref res);
			
			foreach (var l in HSPEventListener.sChangeMyProfileListenerSet) {
				l.OnMyProfileNicknameChange (newNickname);
			}
		}

		/// <summary>
		/// One string holding the new phone number.
		/// </summary>
		public void onMyProfilePhoneNoChange(String res) {
			if (HSPEventListener.sChangeMyProfileListenerSet.Count == 0) {
				return;
			}

			String newNumber = StringBuilder.GetStringValue (ref res);
			
			foreach (var l in HSPEventListener.sChangeMyProfileListenerSet) {
				l.OnMyProfilePhoneNoChange (newNumber);
			}
		}

		/// <summary>
		/// One string holding the new today words.
		/// </summary>
		public void onMyProfileTodayWordsChange(String res) {
			if (HSPEventListener.sChangeMyProfileListenerSet.Count == 0) {
				return;
			}

			String newWords = StringBuilder.GetStringValue (ref res);
			
			foreach (var l in HSPEventListener.sChangeMyProfileListenerSet) {
				l.OnMyProfileTodayWordsChange (newWords);
			}
		}

		/// <summary>
		/// One bool for the new address book setting.
		/// </summary>
		public void onMyProfileUseAddressBookChange(String res) {
			if (HSPEventListener.sChangeMyProfileListenerSet.Count == 0) {
				return;
			}

			bool useAddressBook = StringBuilder.GetBoolValue (ref res);
			
			foreach (var l in HSPEventListener.sChangeMyProfileListenerSet) {
				l.OnMyProfileUseAddressBookChange (useAddressBook);
			}
		}

        /// <summary>
        /// UI events read nothing from the string and call the matching method on every listener in
        /// sUiEventListnerSet.
        /// </summary>
        public void onUiShow(String res)
        {
            foreach (var l in HSPEventListener.sUiEventListnerSet)
            {
                l.OnShow();
            }
        }

        /// <summary>
        /// Calls OnHide on every UI listener; no payload is read.
        /// </summary>
        public void onUiHide(String res)
        {
            foreach (var l in HSPEventListener.sUiEventListnerSet)
            {
                l.OnHide();
            }
        }

        /// <summary>
        /// Calls OnClose on every UI listener; no payload is read.
        /// </summary>
        public void onUiClose(String res)
        {
            foreach (var l in HSPEventListener.sUiEventListnerSet)
            {
                l.OnClose();
            }
        }

		/// <summary>
		/// Builds one HSPMessage from the int and passes that same instance to every listener, so a
		/// change one listener makes is visible to the listeners after it.
		/// </summary>
		public void onMessageReceive (String res) {
			if (HSPEventListener.sReceiveMessageListenerSet.Count == 0) {
				return;
			}
			int messageHandle = StringBuilder.GetIntValue (ref res);
			HSPMessage hspMessage = new HSPMessage (messageHandle);
			foreach (var l in HSPEventListener.sReceiveMessageListenerSet) {
				l.OnMessageReceive (hspMessage);
			}
		}

		/// <summary>
		/// Reads type, protocol, server send time and a base64 string decoded to bytes once.
		/// Convert.FromBase64String throws FormatException on malformed text, so then no listener
		/// runs; otherwise every listener gets the same array object.
		/// </summary>
		public void onPacketReceive (String res) {
			if (HSPEventListener.sReceivePacketListenerSet.Count == 0) {
				return;
			}
			int type = StringBuilder.GetIntValue (ref res);
			int protocol = StringBuilder.GetIntValue (ref res);
			long serverSendTime = StringBuilder.GetLongValue (ref res);
			string strData = StringBuilder.GetStringValue (ref res);
			byte[] data = Convert.FromBase64String (strData);
			foreach (var l in HSPEventListener.sReceivePacketListenerSet) {
				l.OnPacketReceive (type, protocol, serverSendTime, data);
			}
		}

		/// <summary>
		/// Reads count pairs of key and value strings into one dictionary shared by all listeners.
		/// A repeated key makes Add throw, so no listener runs for that message.
		/// </summary>
		public void onPushNotificationReceive (String res) {
			if (HSPEventListener.sReceivePushNotificationListenerSet.Count == 0) {
				return;
			}

			Dictionary<string, string> dicPushInfo = new Dictionary<string, string> ();

			int count = StringBuilder.GetIntValue (ref res);
			for (int i = 0; i < count; ++i) {
				string key = StringBuilder.GetStringValue (ref res);
				string value = StringBuilder.GetStringValue (ref res);
					dicPushInfo.Add (key, value);
			}

			foreach (var l in HSPEventListener.sReceivePushNotificationListenerSet) {
				l.OnPushNotificationReceive (dicPushInfo);
			}
		}

		/// <summary>
		/// Each relation result is three fields: member number, opponent member number and an int
		/// cast to HSPAmigo.RelationResultType. A count of 2 reads six fields before the result
		/// block.
		/// </summary>
		public void onMatesPropose (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoRelationResultCB;
			if (callback != null) {
				List<HSPAmigo.HSPAmigoRelationResult> resultList = new List<HSPAmigo.HSPAmigoRelationResult>();
				int count = StringBuilder.GetIntValue (ref res);

				for (int i = 0; i < count; ++i) {
					long memberNo =StringBuilder.GetLongValue(ref res);
					long opponentMemberNo =StringBuilder.GetLongValue(ref res);
					int risk = StringBuilder.GetIntValue(ref res);
						HSPAmigo.HSPAmigoRelationResult item = new HSPAmigo.HSPAmigoRelationResult{ MemberNo = memberNo, OpponentMemberNo = opponentMemberNo, Result = (HSPAmigo.RelationResultType)risk };
						resultList.Add(item);
					}

				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Propose mates success");
				} else {
					HSPLog.Debug (String.Format ("Failed to propose mates. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnReceive (resultList, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Same three-field relation results as onMatesPropose, with accept log texts.
		/// </summary>
		public void onMatesAccept (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoRelationResultCB;
			if (callback != null) {
				List<HSPAmigo.HSPAmigoRelationResult> resultList = new List<HSPAmigo.HSPAmigoRelationResult>();
				int count = StringBuilder.GetIntValue (ref res);

				for (int i = 0; i < count; ++i) {
					long memberNo =StringBuilder.GetLongValue(ref res);
					long opponentMemberNo =StringBuilder.GetLongValue(ref res);
					int risk = StringBuilder.GetIntValue(ref res);
						HSPAmigo.HSPAmigoRelationResult item = new HSPAmigo.HSPAmigoRelationResult{ MemberNo = memberNo, OpponentMemberNo = opponentMemberNo, Result = (HSPAmigo.RelationResultType)risk };
						resultList.Add(item);
					}

				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Accept mates success");
				} else {
					HSPLog.Debug (String.Format ("Failed to accept mates. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnReceive (resultList, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Same three-field relation results as onMatesPropose, with reject log texts.
		/// </summary>
		public void onMatesReject (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoRelationResultCB;
			if (callback != null) {
				List<HSPAmigo.HSPAmigoRelationResult> resultList = new List<HSPAmigo.HSPAmigoRelationResult>();
				int count = StringBuilder.GetIntValue (ref res);

				for (int i = 0; i < count; ++i) {
					long memberNo =StringBuilder.GetLongValue(ref res);
					long opponentMemberNo =StringBuilder.GetLongValue(ref res);
					int risk = StringBuilder.GetIntValue(ref res);
						HSPAmigo.HSPAmigoRelationResult item = new HSPAmigo.HSPAmigoRelationResult{ MemberNo = memberNo, OpponentMemberNo = opponentMemberNo, Result = (HSPAmigo.RelationResultType)risk };
						resultList.Add(item);
					}

				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Reject mates success");
				} else {
					HSPLog.Debug (String.Format ("Failed to reject mates. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnReceive (resultList, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Same three-field relation results as onMatesPropose, with dismiss log texts.
		/// </summary>
		public void onMatesDismiss (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoRelationResultCB;
			if (callback != null) {
				List<HSPAmigo.HSPAmigoRelationResult> resultList = new List<HSPAmigo.HSPAmigoRelationResult>();
				int count = StringBuilder.GetIntValue (ref res);

				for (int i = 0; i < count; ++i) {
					long memberNo =StringBuilder.GetLongValue(ref res);
					long opponentMemberNo =StringBuilder.GetLongValue(ref res);
					int risk = StringBuilder.GetIntValue(ref res);
						HSPAmigo.HSPAmigoRelationResult item = new HSPAmigo.HSPAmigoRelationResult{ MemberNo = memberNo, OpponentMemberNo = opponentMemberNo, Result = (HSPAmigo.RelationResultType)risk };
						resultList.Add(item);
					}

				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Dismiss mates success");
				} else {
					HSPLog.Debug (String.Format ("Failed to dismiss mates. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnReceive (resultList, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Same three-field relation results as onMatesPropose, for deleting proposals.
		/// </summary>
		public void onMatesProposalDelete (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoRelationResultCB;
			if (callback != null) {
				List<HSPAmigo.HSPAmigoRelationResult> resultList = new List<HSPAmigo.HSPAmigoRelationResult>();
				int count = StringBuilder.GetIntValue (ref res);

				for (int i = 0; i < count; ++i) {
					long memberNo =StringBuilder.GetLongValue(ref res);
					long opponentMemberNo =StringBuilder.GetLongValue(ref res);
					int risk = StringBuilder.GetIntValue(ref res);
						HSPAmigo.HSPAmigoRelationResult item = new HSPAmigo.HSPAmigoRelationResult{ MemberNo = memberNo, OpponentMemberNo = opponentMemberNo, Result = (HSPAmigo.RelationResultType)risk };
						resultList.Add(item);
					}

				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Delete mates proposal success");
				} else {
					HSPLog.Debug (String.Format ("Failed to delete mates proposal. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnReceive (resultList, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Same three-field relation results as onMatesPropose, with block log texts.
		/// </summary>
		public void onMatesBlock (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoRelationResultCB;
			if (callback != null) {
				List<HSPAmigo.HSPAmigoRelationResult> resultList = new List<HSPAmigo.HSPAmigoRelationResult>();
				int count = StringBuilder.GetIntValue (ref res);

				for (int i = 0; i < count; ++i) {
					long memberNo =StringBuilder.GetLongValue(ref res);
					long opponentMemberNo =StringBuilder.GetLongValue(ref res);
					int risk = StringBuilder.GetIntValue(ref res);
						HSPAmigo.HSPAmigoRelationResult item = new HSPAmigo.HSPAmigoRelationResult{ MemberNo = memberNo, OpponentMemberNo = opponentMemberNo, Result = (HSPAmigo.RelationResultType)risk };
						resultList.Add(item);
					}

				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Block mates success");
				} else {
					HSPLog.Debug (String.Format ("Failed to block mates. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnReceive (resultList, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// The count arrives as a long, not an int like the list counts, and is passed to OnReceive
		/// with the result.
		/// </summary>
		public void onProposedMatesCountLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoMatesCountCB;
			if (callback != null) {
				long count = StringBuilder.GetLongValue (ref res);
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Query proposed mates count success");
					HSPLog.Debug (String.Format ("Proposed mates count : {0}", count));
				} else {
					HSPLog.Debug (String.Format ("Failed to query amigo mates count. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnReceive (count, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Count as int, then that many member numbers as longs, then the result block.
		/// </summary>
		public void onProposedMatesLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoMatesCB;
			if (callback != null) {
				List<long> memberNoList = new List<long>();
				int memberNoCount = StringBuilder.GetIntValue(ref res);

				for (int index = 0; index < memberNoCount; ++index) {
					memberNoList.Add (StringBuilder.GetLongValue(ref res));
				}
				
				HSPResult result = ExtractHSPResult (ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Query proposed mates success");
					HSPLog.Debug (String.Format ("Member no count : {0}", memberNoCount));
				} else {
					HSPLog.Debug (String.Format ("Failed to query proposed mates. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnReceive (memberNoList, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Long count then result block; same callback type as onProposedMatesCountLoad.
		/// </summary>
		public void onAmigoMatesCountLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoMatesCountCB;
			if (callback != null) {
				long count = StringBuilder.GetLongValue (ref res);

				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Query amigo mates count success");
					HSPLog.Debug (String.Format ("Amigo mates count : {0}", count));
				} else {
					HSPLog.Debug (String.Format ("Failed to query amigo mates count. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnReceive (count, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Count, that many longs, result block; same shape as onProposedMatesLoad.
		/// </summary>
		public void onAmigoMatesLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoMatesCB;
			if (callback != null) {
				List<long> memberNoList = new List<long>();
				int memberNoCount = StringBuilder.GetIntValue(ref res);

				for (int index = 0; index < memberNoCount; ++index) {
					memberNoList.Add (StringBuilder.GetLongValue(ref res));
				}
				
				HSPResult result = ExtractHSPResult (ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Query amigo mates success");
					HSPLog.Debug (String.Format ("Member no count : {0}", memberNoCount));
				} else {
					HSPLog.Debug (String.Format ("Failed to query amigo mates. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnReceive (memberNoList, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Long count then result block, for blocking members.
		/// </summary>
		public void onAmigoBlockingMembersCountLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoMatesCountCB;
			if (callback != null) {
				long count = StringBuilder.GetLongValue (ref res);
				
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Query amigo blocking members count success");
					HSPLog.Debug (String.Format ("Amigo blocking members count : {0}", count));
				} else {
					HSPLog.Debug (String.Format ("Failed to query amigo blocking members count. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnReceive (count, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Count, that many longs, result block, for blocking members.
		/// </summary>
		public void onAmigoBlockingMembersLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoMatesCB;
			if (callback != null) {
				List<long> memberNoList = new List<long>();
				int memberNoCount = StringBuilder.GetIntValue(ref res);

				for (int index = 0; index < memberNoCount; ++index) {
					memberNoList.Add (StringBuilder.GetLongValue(ref res));
				}
				
				HSPResult result = ExtractHSPResult (ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Query amigo blocking members success");
					HSPLog.Debug (String.Format ("Member no count : {0}", memberNoCount));
				} else {
					HSPLog.Debug (String.Format ("Failed to query amigo blocking members. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnReceive (memberNoList, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Each relation info takes seven fields: group id string, member and opponent numbers, a
		/// code int cast to HSPAmigo.RelationCode, social point long, extra data string and
		/// registration date kept as a string. A count of 1 reads seven fields before the result.
		/// </summary>
		public void onAmigoRelationsLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoRelationsCB;
			if (callback != null) {
				List<HSPAmigo.HSPAmigoRelationInfo> vecRelationInfo = new List<HSPAmigo.HSPAmigoRelationInfo>();
				int nRelationInfo = StringBuilder.GetIntValue(ref res);

				for (int i = 0; i < nRelationInfo; ++i) {
					string groupId = StringBuilder.GetStringValue(ref res);
					long memberNo = StringBuilder.GetLongValue(ref res);
					long opponentMemberNo = StringBuilder.GetLongValue(ref res);
					int code = StringBuilder.GetIntValue(ref res);
					long socialPoint = StringBuilder.GetLongValue(ref res);
					string extraData = StringBuilder.GetStringValue(ref res);
					string regDate = StringBuilder.GetStringValue(ref res);
						HSPAmigo.HSPAmigoRelationInfo info = new HSPAmigo.HSPAmigoRelationInfo{ GroudId = groupId, MemberNo = memberNo, OpponentMemberNo = opponentMemberNo, Code = (HSPAmigo.RelationCode)code, SocialPoint = socialPoint, ExtraData = extraData, RegDate = regDate};
						vecRelationInfo.Add(info);
					}

				HSPResult result = ExtractHSPResult (ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Query relations success");
					HSPLog.Debug (String.Format ("Relation info count : {0}", nRelationInfo));
				} else {
					HSPLog.Debug (String.Format ("Failed to query relations. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnReceive (vecRelationInfo, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Result-only: handle then result block, delivered through OnResult of an HSPAmigoCB.
		/// </summary>
		public void onSocialPointSet (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Set social point success");
				} else {
					HSPLog.Debug (String.Format ("Failed to set social point. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnResult (result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// One long social point before the result block.
		/// </summary>
		public void onSocialPointLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoQuerySocialPointCB;
			if (callback != null) {
				long socialPoint = StringBuilder.GetLongValue (ref res);

				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Query social point success");
				} else {
					HSPLog.Debug (String.Format ("Failed to query social point. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnReceive (socialPoint, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Result-only: handle then result block, delivered through OnResult.
		/// </summary>
		public void onAmigoExtraDataSet(String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Set extra data success");
				} else {
					HSPLog.Debug (String.Format ("Failed to set extra data. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnResult (result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// One extra data string before the result block, passed first to OnReceive.
		/// </summary>
		public void onAmigoExtraDataLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoQueryExtraDataCB;
			if (callback != null) {
				String extraData = StringBuilder.GetStringValue (ref res);
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Query extra data success");
				} else {
					HSPLog.Debug (String.Format ("Failed to query extra data. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnReceive (extraData, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Same seven-field relation infos as onAmigoRelationsLoad.
		/// </summary>
		public void onAmigoRelationsAllLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoRelationsCB;
			if (callback != null) {
				List<HSPAmigo.HSPAmigoRelationInfo> vecRelationInfo = new List<HSPAmigo.HSPAmigoRelationInfo>();
				int nRelationInfo = StringBuilder.GetIntValue(ref res);

				for (int i = 0; i < nRelationInfo; ++i) {
					string groupId = StringBuilder.GetStringValue(ref res);
					long memberNo = StringBuilder.GetLongValue(ref res);
					long opponentMemberNo = StringBuilder.GetLongValue(ref res);
					int code = StringBuilder.GetIntValue(ref res);
					long socialPoint = StringBuilder.GetLongValue(ref res);
					string extraData = StringBuilder.GetStringValue(ref res);
					string regDate = StringBuilder.GetStringValue(ref res);
						HSPAmigo.HSPAmigoRelationInfo info = new HSPAmigo.HSPAmigoRelationInfo{ GroudId = groupId, MemberNo = memberNo, OpponentMemberNo = opponentMemberNo, Code = (HSPAmigo.RelationCode)code, SocialPoint = socialPoint, ExtraData = extraData, RegDate = regDate};
						vecRelationInfo.Add(info);
					}

				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Query relation all success");
					HSPLog.Debug (String.Format ("Relation info count : {0}", nRelationInfo));
				} else {
					HSPLog.Debug (String.Format ("Failed to query relation all. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnReceive (vecRelationInfo, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Same three-field relation results as onMatesPropose, for setting followers.
		/// </summary>
		public void onAmigoFollowersSet (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoRelationResultCB;
			if (callback != null) {
				List<HSPAmigo.HSPAmigoRelationResult> resultList = new List<HSPAmigo.HSPAmigoRelationResult>();
				int count = StringBuilder.GetIntValue (ref res);

				for (int i = 0; i < count; ++i) {
					long memberNo =StringBuilder.GetLongValue(ref res);
					long opponentMemberNo =StringBuilder.GetLongValue(ref res);
					int risk = StringBuilder.GetIntValue(ref res);
						HSPAmigo.HSPAmigoRelationResult item = new HSPAmigo.HSPAmigoRelationResult{ MemberNo = memberNo, OpponentMemberNo = opponentMemberNo, Result = (HSPAmigo.RelationResultType)risk };
						resultList.Add(item);
					}

				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Set followers success");
				} else {
					HSPLog.Debug (String.Format ("Failed to set followers. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnReceive (resultList, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Same three-field relation results as onMatesPropose, for dismissing followers.
		/// </summary>
		public void onAmigoFollowersDismiss (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoRelationResultCB;
			if (callback != null) {
				List<HSPAmigo.HSPAmigoRelationResult> resultList = new List<HSPAmigo.HSPAmigoRelationResult>();
				int count = StringBuilder.GetIntValue (ref res);

				for (int i = 0; i < count; ++i) {
					long memberNo =StringBuilder.GetLongValue(ref res);
					long opponentMemberNo =StringBuilder.GetLongValue(ref res);
					int risk = StringBuilder.GetIntValue(ref res);
						HSPAmigo.HSPAmigoRelationResult item = new HSPAmigo.HSPAmigoRelationResult{ MemberNo = memberNo, OpponentMemberNo = opponentMemberNo, Result = (HSPAmigo.RelationResultType)risk };
						resultList.Add(item);
					}

				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Dismiss followers success");
				} else {
					HSPLog.Debug (String.Format ("Failed to dismiss followers. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnReceive (resultList, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Long count then result block.
		/// </summary>
		public void onAmigoFollowingCountLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoMatesCountCB;
			if (callback != null) {
				long count = StringBuilder.GetLongValue (ref res);

				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Query following count success");
					HSPLog.Debug (String.Format ("Following count : {0}", count));
				} else {
					HSPLog.Debug (String.Format ("Failed to query following count. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnReceive (count, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Count, that many longs, result block.
		/// </summary>
		public void onAmigoFollowingListLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoMatesCB;
			if (callback != null) {
				List<long> memberNoList = new List<long>();
				int memberNoCount = StringBuilder.GetIntValue(ref res);

				for (int index = 0; index < memberNoCount; ++index) {
					memberNoList.Add (StringBuilder.GetLongValue(ref res));
				}
				
				HSPResult result = ExtractHSPResult (ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Query following list success");
					HSPLog.Debug (String.Format ("Member no count : {0}", memberNoCount));
				} else {
					HSPLog.Debug (String.Format ("Failed to query following list. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnReceive (memberNoList, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Long limit count then result block.
		/// </summary>
		public void onMatesLimitCountLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoMatesCountCB;
			if (callback != null) {
				long count = StringBuilder.GetLongValue (ref res);
				
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Query mates limit count success");
					HSPLog.Debug (String.Format ("Mates limit count : {0}", count));
				} else {
					HSPLog.Debug (String.Format ("Failed to query mates limit count. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnReceive (count, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Same three-field relation results as onMatesPropose, for blocking proposals.
		/// </summary>
		public void onProposalMatesBlock (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoRelationResultCB;
			if (callback != null) {
				List<HSPAmigo.HSPAmigoRelationResult> resultList = new List<HSPAmigo.HSPAmigoRelationResult>();
				int count = StringBuilder.GetIntValue (ref res);
				
				for (int i = 0; i < count; ++i) {
					long memberNo =StringBuilder.GetLongValue(ref res);
					long opponentMemberNo =StringBuilder.GetLongValue(ref res);
					int risk = StringBuilder.GetIntValue(ref res);
						HSPAmigo.HSPAmigoRelationResult item = new HSPAmigo.HSPAmigoRelationResult{ MemberNo = memberNo, OpponentMemberNo = opponentMemberNo, Result = (HSPAmigo.RelationResultType)risk };
						resultList.Add(item);
					}
				
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Block proposal mates success");
				} else {
					HSPLog.Debug (String.Format ("Failed to block proposal mates. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnReceive (resultList, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Same three-field relation results as onMatesPropose, for cancelling blocks.
		/// </summary>
		public void onBlockMatesCancel (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoRelationResultCB;
			if (callback != null) {
				List<HSPAmigo.HSPAmigoRelationResult> resultList = new List<HSPAmigo.HSPAmigoRelationResult>();
				int count = StringBuilder.GetIntValue (ref res);
				
				for (int i = 0; i < count; ++i) {
					long memberNo =StringBuilder.GetLongValue(ref res);
					long opponentMemberNo =StringBuilder.GetLongValue(ref res);
					int risk = StringBuilder.GetIntValue(ref res);
						HSPAmigo.HSPAmigoRelationResult item = new HSPAmigo.HSPAmigoRelationResult{ MemberNo = memberNo, OpponentMemberNo = opponentMemberNo, Result = (HSPAmigo.RelationResultType)risk };
						resultList.Add(item);
					}
				
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Cancel block mates success");
				} else {
					HSPLog.Debug (String.Format ("Failed to cancel block mates. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnReceive (resultList, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Result-only: handle then result block, delivered through OnResult.
		/// </summary>
		public void onAutoAddMates(String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAmigo.HSPAmigoCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Auto add mates success");
				} else {
					HSPLog.Debug (String.Format ("Failed to add mates automatically. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnResult (result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// The HSPFacebook handlers below are result-only unless noted, each logging and calling
		/// its own callback method before releasing the handle.
		/// </summary>
		public void onFBLogin (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPFacebook.HSPFacebookLoginCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Login success");
				} else {
					HSPLog.Debug (String.Format ("Failed to login. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnLogin (result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Result-only, delivered through OnLogout.
		/// </summary>
		public void onFBLogout (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPFacebook.HSPFacebookLogoutCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Logout success");
				} else {
					HSPLog.Debug (String.Format ("Failed to logout. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnLogout (result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Result-only, delivered through OnAuthenticationVerify.
		/// </summary>
		public void onFBAuthenticationVerify (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPFacebook.HSPFacebookVerifyAuthenticationCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Verify authentication success");
				} else {
					HSPLog.Debug (String.Format ("Failed to verify authentication. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnAuthenticationVerify (result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Result-only, delivered through OnFeed.
		/// </summary>
		public void onFBFeed (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPFacebook.HSPFacebookFeedCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Feed success");
				} else {
					HSPLog.Debug (String.Format ("Failed to feed. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnFeed (result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Result-only, delivered through OnImageUpload of an HSPFacebookUploadScreenShotCB.
		/// </summary>
		public void onFBScreenShotUpload (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPFacebook.HSPFacebookUploadScreenShotCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Upload screenshot success");
				} else {
					HSPLog.Debug (String.Format ("Failed to upload screenshot. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnImageUpload (result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Result-only, delivered through OnImageUpload of an HSPFacebookUploadImageCB.
		/// </summary>
		public void onFBImagePathUpload (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPFacebook.HSPFacebookUploadImageCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Upload image success");
				} else {
					HSPLog.Debug (String.Format ("Failed to upload image. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnImageUpload (result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Result-only, delivered through OnFeed of an HSPFacebookFeedByUICB.
		/// </summary>
		public void onFBFeedbyUi (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPFacebook.HSPFacebookFeedByUICB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Feed by UI success");
				} else {
					HSPLog.Debug (String.Format ("Failed to feed by UI. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnFeed (result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Result-only, delivered through OnImageUpload of the screenshot-by-UI callback.
		/// </summary>
		public void onFBScreenShotbyUiUpload (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPFacebook.HSPFacebookUploadScreenShotByUICB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Upload screenshot by UI success");
				} else {
					HSPLog.Debug (String.Format ("Failed to upload screenshot by UI. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnImageUpload (result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Result-only, delivered through OnImageUpload of the image-by-UI callback.
		/// </summary>
		public void onFBImagePathbyUiUpload (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPFacebook.HSPFacebookUploadImageByUICB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Upload image by UI success");
				} else {
					HSPLog.Debug (String.Format ("Failed to upload image by UI. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnImageUpload (result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// One name string before the result block; it is logged only on success and passed to the
		/// callback on both outcomes.
		/// </summary>
		public void onFBUserNameLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPFacebook.HSPFacebookRequestUserNameCB;
			if (callback != null) {
				String userName = StringBuilder.GetStringValue (ref res);
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Request user name success");
					HSPLog.Debug (String.Format ("User name : {0}", userName));
				} else {
					HSPLog.Debug (String.Format ("Failed to request user name. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnUserNameReceive (userName, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Count, one int per HSPFacebookProfile, then the result block. On success the log gathers
		/// one line per profile into one string; an empty list leaves it empty and nothing is
		/// logged.
		/// </summary>
		public void onFBMemberNosLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPFacebook.HSPFacebookQueryHSPMemberNosCB;
			if (callback != null) {
				List<HSPFacebookProfile> vecProfiles = new List<HSPFacebookProfile>();
				int count = StringBuilder.GetIntValue(ref res);

				for (int i = 0; i < count; ++i) {
					HSPFacebookProfile profile = new HSPFacebookProfile(StringBuilder.GetIntValue(ref res));
					vecProfiles.Add (profile);
				}
				
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Query HSP member no success");
					String logStr = String.Empty;
					foreach(HSPFacebookProfile profile in vecProfiles) {
						logStr += String.Format ("Facebook ID : {0}, Member no : {1}\n", profile.GetFacebookId(), profile.GetMemberNo());
					}
					if (!String.IsNullOrEmpty(logStr)) {
						HSPLog.Debug (logStr);
					}
				} else {
					HSPLog.Debug(String.Format ("Failed to query HSP member no. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnHSPMemberNosReceive (vecProfiles, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Result-only, delivered through OnAppRequestSend.
		/// </summary>
		public void onFBAppRequestSend (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPFacebook.HSPFacebookSendAppRequestCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Send AppRequest success");
				} else {
					HSPLog.Debug (String.Format ("Failed to send AppRequest. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnAppRequestSend (result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}






		/// <summary>
		/// The HSPTwitter handlers do no logging; they parse, call back and release the handle.
		/// </summary>
		public void onTwitterLogin (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPTwitter.HSPTwitterLoginCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				callback.OnLogin (result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Result-only, delivered through OnLogout.
		/// </summary>
		public void onTwitterLogout (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPTwitter.HSPTwitterLogoutCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				callback.OnLogout (result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Result-only, delivered through OnAuthenticationVerify.
		/// </summary>
		public void onTwitterAuthenticationVerify (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPTwitter.HSPTwitterVerifyAuthenticationCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				callback.OnAuthenticationVerify (result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Result-only, delivered through OnFeed of an HSPTwitterFeedCB.
		/// </summary>
		public void onTwitterFeed (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPTwitter.HSPTwitterFeedCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				callback.OnFeed (result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Result-only, delivered through OnFeed of the screenshot feed callback.
		/// </summary>
		public void onTwitterScreenShotFeed (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPTwitter.HSPTwitterFeedScreenShotCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				callback.OnFeed (result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Result-only, delivered through OnFeed of the image feed callback.
		/// </summary>
		public void onTwitterImagePathFeed (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPTwitter.HSPTwitterFeedImageCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				callback.OnFeed (result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Result-only, delivered through OnFeed of the feed-by-UI callback.
		/// </summary>
		public void onTwitterFeedbyUi (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPTwitter.HSPTwitterFeedByUICB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				callback.OnFeed (result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Result-only, delivered through OnFeed of the screenshot-by-UI callback.
		/// </summary>
		public void onTwitterScreenShotFeedbyUi (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPTwitter.HSPTwitterFeedScreenShotByUICB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				callback.OnFeed (result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Result-only, delivered through OnFeed of the image-by-UI callback.
		/// </summary>
		public void onTwitterImagePathFeedbyUi (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPTwitter.HSPTwitterFeedImageByUICB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				callback.OnFeed (result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// One name string before the result block.
		/// </summary>
		public void onTwitterUserNameLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPTwitter.HSPTwitterRequestUserNameCB;
			if (callback != null) {
				String userName = StringBuilder.GetStringValue (ref res);
				HSPResult result = ExtractHSPResult (ref res);
				callback.OnUserNameReceive (userName, result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Count, that many longs, then the result block.
		/// </summary>
		public void onTwitterFriendListLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPTwitter.HSPTwitterRequestFriendListCB;
			if (callback != null) {
				var friendList = new List<long>();
				int listCount = StringBuilder.GetIntValue(ref res);
				for (int i = 0; i < listCount; ++i) {
					friendList.Add(StringBuilder.GetLongValue(ref res));
				}
				HSPResult result = ExtractHSPResult (ref res);
				callback.OnFriendListReceive (friendList, result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Three lists follow, each with its own count: longs, nickname strings, id strings. The
		/// counts are not compared, so the lists may differ in length; counts 2, 2, 2 read nine
		/// values after the handle before the result.
		/// </summary>
		public void onTwitterFriendInfosLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPTwitter.HSPTwitterRequestFriendInfosCB;
			if (callback != null) {
				var friendNoList = new List<long>();
				int listNoCount = StringBuilder.GetIntValue(ref res);
				for (int i = 0; i < listNoCount; ++i) {
					friendNoList.Add(StringBuilder.GetLongValue(ref res));
				}

				var friendNickList = new List<string>();
				int listNickCount = StringBuilder.GetIntValue(ref res);
				for (int i = 0; i < listNickCount; ++i) {
					string nick = StringBuilder.GetStringValue(ref res);
					friendNickList.Add(nick);
				}

				var friendIdList = new List<string>();
				int listIdCount = StringBuilder.GetIntValue(ref res);
				for (int i = 0; i < listIdCount; ++i) {
					string id = StringBuilder.GetStringValue(ref res);
					friendIdList.Add(id);
				}

				HSPResult result = ExtractHSPResult (ref res);
				callback.OnFriendInfosReceive (friendNoList, friendNickList, friendIdList, result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Count, one int per mail, then a total page int, then the result block. The log uses
		/// hspMails.Count, equal to the count when it is not negative.
		/// </summary>
		public void onGameMailsLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPGameMail.HSPLoadGameMailsForPageCB;
			if (callback != null) {
				var hspMails = new List<HSPGameMail>();
				int count = StringBuilder.GetIntValue(ref res);
				for (int i = 0; i < count; ++i) {
					var hspMail = new HSPGameMail(StringBuilder.GetIntValue (ref res));
					hspMails.Add(hspMail);
				}

				int totalPage = StringBuilder.GetIntValue(ref res);

				HSPResult result = ExtractHSPResult(ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug("Load game mails success");
					HSPLog.Debug(String.Format("Loaded game mail count : {0}", hspMails.Count));
				} else {
					HSPLog.Debug(String.Format("Failed to load game mails. Err code : {0:x}", result.GetCode()));
				}
				
				callback.OnGameMailsLoad (hspMails, totalPage, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// One int for the new mail count before the result block.
		/// </summary>
		public void onGameMailCountLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPGameMail.HSPQueryNewGameMailCountCB;
			if (callback != null) {
				int newGameMailCount = StringBuilder.GetIntValue (ref res);
				HSPResult result = ExtractHSPResult(ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug("Query new game mail count success");
					HSPLog.Debug(String.Format("New game mail count : {0}", newGameMailCount));
				} else {
					HSPLog.Debug(String.Format("Failed to query new game mail count. Err code : {0:x}", result.GetCode()));
				}
				
				callback.OnGameMailCountReceive (newGameMailCount, result);

				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// The sent mail is built from one int before the result block and handed over on both
		/// outcomes.
		/// </summary>
		public void onGameMailSend (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPGameMail.HSPSendGameMailCB;
			if (callback != null) {
				HSPGameMail sentMail = new HSPGameMail(StringBuilder.GetIntValue (ref res));
				HSPResult result = ExtractHSPResult(ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug("Send game mail success");
				} else {
					HSPLog.Debug(String.Format("Failed to send game mail. Err code : {0:x}", result.GetCode()));
				}
				
				callback.OnGameMailSend (sentMail, result);

				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Result-only, delivered through OnGameMailRemove.
		/// </summary>
		public void onGameMailRemove (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPGameMail.HSPRemoveGameMailCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug("Remove game mail success");
				} else {
					HSPLog.Debug(String.Format("Failed to remove game mail. Err code : {0:x}", result.GetCode()));
				}
				
				callback.OnGameMailRemove (result);

				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Result-only, delivered through OnGameMailModify.
		/// </summary>
		public void onGameMailModify (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPGameMail.HSPModifyGameMailCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug("Modify game mail success");
				} else {
					HSPLog.Debug(String.Format("Failed to modify game mail. Err code : {0:x}", result.GetCode()));
				}
				
				callback.OnGameMailModify (result);

				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Count and that many member numbers as longs, then the result block; no logging.
		/// </summary>
		public void onMembersFollow(String res) {
			int handle = StringBuilder.GetIntValue(ref res);

			var callback = HSPCallbackHandler.GetCallback(handle) as HSPSocial.HSPFollowMembersCB;
			if (callback != null) {
				List<long> sucMemberNosList = new List<long>();
				int size = StringBuilder.GetIntValue(ref res);
				for (int i = 0; i < size; i++) {
					sucMemberNosList.Add(StringBuilder.GetLongValue(ref res));
				}

				HSPResult result = ExtractHSPResult(ref res);
				callback.OnMembersFollow(sucMemberNosList, result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Same shape as onMembersFollow, delivered through OnMembersBlock.
		/// </summary>
		public void onMembersBlock(String res) {
			int handle = StringBuilder.GetIntValue(ref res);
			
			var callback = HSPCallbackHandler.GetCallback(handle) as HSPSocial.HSPBlockMembersCB;
			if (callback != null) {
				List<long> sucMemberNosList = new List<long>();
				int size = StringBuilder.GetIntValue(ref res);
				for (int i = 0; i < size; i++) {
					sucMemberNosList.Add(StringBuilder.GetLongValue(ref res));
				}
				
				HSPResult result = ExtractHSPResult(ref res);
				callback.OnMembersBlock(sucMemberNosList, result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Result-only, delivered through OnMembersUnfollow.
		/// </summary>
		public void onMembersUnfollow(String res) {
			int handle = StringBuilder.GetIntValue(ref res);
			
			var callback = HSPCallbackHandler.GetCallback(handle) as HSPSocial.HSPUnfollowMembersCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				callback.OnMembersUnfollow(result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Result-only, delivered through OnMembersUnblock.
		/// </summary>
		public void onMembersUnblock(String res) {
			int handle = StringBuilder.GetIntValue(ref res);
			
			var callback = HSPCallbackHandler.GetCallback(handle) as HSPSocial.HSPUnblockMembersCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				callback.OnMembersUnblock(result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// One int count before the result block.
		/// </summary>
		public void onFollowingMemberCountLoad(String res) {
			int handle = StringBuilder.GetIntValue(ref res);
			
			var callback = HSPCallbackHandler.GetCallback(handle) as HSPSocial.HSPQueryFollowingMemberCountCB;
			if (callback != null) {
				int size = StringBuilder.GetIntValue(ref res);
				HSPResult result = ExtractHSPResult(ref res);
				callback.OnMemberCountReceive(size, result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		
		/// <summary>
		/// One int count before the result block, for blocking members.
		/// </summary>
		public void onBlockingMemberCountLoad(String res) {
			int handle = StringBuilder.GetIntValue(ref res);
			
			var callback = HSPCallbackHandler.GetCallback(handle) as HSPSocial.HSPQueryBlockingMemberCountCB;
			if (callback != null) {
				int size = StringBuilder.GetIntValue(ref res);
				HSPResult result = ExtractHSPResult(ref res);
				callback.OnMemberCountReceive(size, result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Count, that many longs, result block; the same shape is used by the follower,
		/// recommended, nickname and played-game handlers below.
		/// </summary>
		public void onFollowingMembersLoad(String res) {
			int handle = StringBuilder.GetIntValue(ref res);
			
			var callback = HSPCallbackHandler.GetCallback(handle) as HSPSocial.HSPQueryFollowingMembersCB;
			if (callback != null) {
				List<long> memberNosList = new List<long>();
				int size = StringBuilder.GetIntValue(ref res);
				for (int i = 0; i < size; i++) {
					memberNosList.Add(StringBuilder.GetLongValue(ref res));
				}
				
				HSPResult result = ExtractHSPResult(ref res);
				callback.OnMembersReceive(memberNosList, result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Count, that many longs, result block, for blocking members.
		/// </summary>
		public void onBlockingMembersLoad(String res) {
			int handle = StringBuilder.GetIntValue(ref res);
			
			var callback = HSPCallbackHandler.GetCallback(handle) as HSPSocial.HSPQueryBlockingMembersCB;
			if (callback != null) {
				List<long> memberNosList = new List<long>();
				int size = StringBuilder.GetIntValue(ref res);
				for (int i = 0; i < size; i++) {
					memberNosList.Add(StringBuilder.GetLongValue(ref res));
				}
				
				HSPResult result = ExtractHSPResult(ref res);
				callback.OnMembersReceive(memberNosList, result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Count, that many longs, result block, for followers.
		/// </summary>
		public void onFollowersLoad(String res) {
			int handle = StringBuilder.GetIntValue(ref res);
			
			var callback = HSPCallbackHandler.GetCallback(handle) as HSPSocial.HSPQueryFollowersCB;
			if (callback != null) {
				List<long> memberNosList = new List<long>();
				int size = StringBuilder.GetIntValue(ref res);
				for (int i = 0; i < size; i++) {
					memberNosList.Add(StringBuilder.GetLongValue(ref res));
				}
				
				HSPResult result = ExtractHSPResult(ref res);
				callback.OnMembersReceive(memberNosList, result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Count, that many longs, result block, for recommended members.
		/// </summary>
		public void onRecommendedMembersLoad(String res) {
			int handle = StringBuilder.GetIntValue(ref res);
			
			var callback = HSPCallbackHandler.GetCallback(handle) as HSPSocial.HSPQueryMembersRecommendedCB;
			if (callback != null) {
				List<long> memberNosList = new List<long>();
				int size = StringBuilder.GetIntValue(ref res);
				for (int i = 0; i < size; i++) {
					memberNosList.Add(StringBuilder.GetLongValue(ref res));
				}
				
				HSPResult result = ExtractHSPResult(ref res);
				callback.OnMembersReceive(memberNosList, result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Count, that many longs, result block, for nickname matches.
		/// </summary>
		public void onMembersWithNicknameLoad(String res) {
			int handle = StringBuilder.GetIntValue(ref res);
			
			var callback = HSPCallbackHandler.GetCallback(handle) as HSPSocial.HSPQueryMembersWithNicknameCB;
			if (callback != null) {
				List<long> memberNosList = new List<long>();
				int size = StringBuilder.GetIntValue(ref res);
				for (int i = 0; i < size; i++) {
					memberNosList.Add(StringBuilder.GetLongValue(ref res));
				}
				
				HSPResult result = ExtractHSPResult(ref res);
				callback.OnMembersReceive(memberNosList, result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Count, that many longs, result block, for members who played.
		/// </summary>
		public void onMembersPlayedGameLoad(String res) {
			int handle = StringBuilder.GetIntValue(ref res);
			
			var callback = HSPCallbackHandler.GetCallback(handle) as HSPSocial.HSPQueryMembersPlayedGameCB;
			if (callback != null) {
				List<long> memberNosList = new List<long>();
				int size = StringBuilder.GetIntValue(ref res);
				for (int i = 0; i < size; i++) {
					memberNosList.Add(StringBuilder.GetLongValue(ref res));
				}
				
				HSPResult result = ExtractHSPResult(ref res);
				callback.OnMembersReceive(memberNosList, result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Count, that many longs, result block, for followed members who played.
		/// </summary>
		public void onFollowingMembersPlayedGameLoad(String res) {
			int handle = StringBuilder.GetIntValue(ref res);
			
			var callback = HSPCallbackHandler.GetCallback(handle) as HSPSocial.HSPQueryFollowingMembersPlayedGameCB;
			if (callback != null) {
				List<long> memberNosList = new List<long>();
				int size = StringBuilder.GetIntValue(ref res);
				for (int i = 0; i < size; i++) {
					memberNosList.Add(StringBuilder.GetLongValue(ref res));
				}
				
				HSPResult result = ExtractHSPResult(ref res);
				callback.OnMembersReceive(memberNosList, result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Two independent lists, longs then strings, each preceded by its own count; their lengths
		/// are not checked against each other.
		/// </summary>
		public void onFollowingMemberIdsLoad(String res) {
			int handle = StringBuilder.GetIntValue(ref res);
			
			var callback = HSPCallbackHandler.GetCallback(handle) as HSPSocial.HSPQueryFollowingMemberIDsCB;
			if (callback != null) {
				List<long> memberNosList = new List<long>();
				int nosSize = StringBuilder.GetIntValue(ref res);
				for (int i = 0; i < nosSize; i++) {
					memberNosList.Add(StringBuilder.GetLongValue(ref res));
				}
				
				List<string> idsList = new List<string>();
				int idsSize = StringBuilder.GetIntValue(ref res);
				for (int i = 0; i < idsSize; i++) {
					idsList.Add(StringBuilder.GetStringValue(ref res));
				}
				
				HSPResult result = ExtractHSPResult(ref res);
				callback.OnMemberIDsReceive(memberNosList, idsList, result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Result-only, delivered through OnSMSSend.
		/// </summary>
		public void onRecommendingSmsSend(String res) {
			int handle = StringBuilder.GetIntValue(ref res);
			
			var callback = HSPCallbackHandler.GetCallback(handle) as HSPSocial.HSPSendRecommendingSMSCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				callback.OnSMSSend(result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// Result-only, delivered through OnEmailSend.
		/// </summary>
		public void onRecommendingEmailSend(String res) {
			int handle = StringBuilder.GetIntValue(ref res);
			
			var callback = HSPCallbackHandler.GetCallback(handle) as HSPSocial.HSPSendRecommendingEmailCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult(ref res);
				callback.OnEmailSend(result);
				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}


		/// <summary>
		/// After the achievement list come four ints, total score, total count, achieved score and
		/// achieved count, passed unchanged in that order before the result.
		/// </summary>
		public void onAchievementsLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAchievement.HSPLoadAchievementsCB;
			if (callback != null) {
				List<HSPAchievement> achievements = new List<HSPAchievement>();
				int count = StringBuilder.GetIntValue (ref res);
				
				for (int i = 0; i < count; ++i) {
					HSPAchievement achievement = new HSPAchievement(StringBuilder.GetIntValue(ref res));
					achievements.Add (achievement);
				}
				
				int tScore = StringBuilder.GetIntValue (ref res);
				int tCount = StringBuilder.GetIntValue (ref res);
				int tAchieved = StringBuilder.GetIntValue (ref res);
				int tAchievedCount = StringBuilder.GetIntValue (ref res);
				
				HSPResult result = ExtractHSPResult (ref res);
				
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Load achievements success");
					HSPLog.Debug (String.Format ("Total score : {0}, Total count : {1}, Total achieved score : {2}, Total achieved count : {3}", tScore, tCount, tAchieved, tAchievedCount));
				} else {
					HSPLog.Debug (String.Format ("Failed to load achievements. Err code : {0:x}", result.GetCode ()));
				}
				
				callback.OnAchievementsLoad (achievements, tScore, tCount, tAchieved, tAchievedCount, result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}
		
		/// <summary>
		/// Two ints, achieved score and achieved count, before the result block.
		/// </summary>
		public void onAchievedInfoLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAchievement.HSPLoadAchievedInfoCB;
			if (callback != null) {
				int tAchieved = StringBuilder.GetIntValue (ref res);
				int tAchievedCount = StringBuilder.GetIntValue (ref res);
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Load achievement info success");
					HSPLog.Debug (String.Format ("Total achieved score : {0}, Total achieved count : {1}", tAchieved, tAchievedCount));
				} else {
					HSPLog.Debug (String.Format ("Failed to load achievement info. Err code : {0:x}", result.GetCode ()));
				}
				
				callback.OnAchievedInfoLoad (tAchieved, tAchievedCount, result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}
		
		/// <summary>
		/// Result-only, delivered through OnAchievementReport.
		/// </summary>
		public void onAchievementReport (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPAchievement.HSPReportAchievementCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Report achievement success");
				} else {
					HSPLog.Debug (String.Format ("Failed to report achievement. Err code : {0:x}", result.GetCode ()));
				}
				
				callback.OnAchievementReport (result);
				HSPCallbackHandler.UnregisterCallback (handle);
			}
		}

		/// <summary>
		/// Count, one int per HSPMessage, then the result block.
		/// </summary>
		public void onMessageLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPMessage.HSPLoadMessagesCB;
			if (callback != null) {
				List<HSPMessage> vecHspMsg = new List<HSPMessage>();
				int count = StringBuilder.GetIntValue (ref res);
				
				for (int i = 0; i < count; ++i) {
					HSPMessage hspMsg = new HSPMessage(StringBuilder.GetIntValue(ref res));
					vecHspMsg.Add (hspMsg);
				}
				
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Load message success");
				} else {
					HSPLog.Debug (String.Format ("Failed to load message. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnMessagesLoad (vecHspMsg, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}			
		}
		
		/// <summary>
		/// One int count before the result block; logged only on success.
		/// </summary>
		public void onNewMessageCountLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPMessage.HSPQueryNewMessageCountCB;
			if (callback != null) {
				int count = StringBuilder.GetIntValue (ref res);
				
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug (String.Format ("Load new message count success. Count : {0}", count));
				} else {
					HSPLog.Debug (String.Format ("Failed to load new message count. Err code : {0:x}", result.GetCode ()));
				}
				
				callback.OnNewMessageCountReceive (count, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// One int count before the result block; logged only on success.
		/// </summary>
		public void onNewNoticeCountLoad (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPMessage.HSPQueryNewNoticeCountCB;
			if (callback != null) {
				int count = StringBuilder.GetIntValue (ref res);
				
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug (String.Format ("Load new notice count success. Count : {0}", count));
				} else {
					HSPLog.Debug (String.Format ("Failed to load new notice count. Err code : {0:x}", result.GetCode ()));
				}
				
				callback.OnNewNoticeCountReceive (count, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}
		
		/// <summary>
		/// The sent message is built from one int before the result block and delivered on both
		/// outcomes.
		/// </summary>
		public void onMessageSend (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPMessage.HSPSendTextMessageCB;
			if (callback != null) {
				HSPMessage hspMsg = new HSPMessage(StringBuilder.GetIntValue(ref res));
				
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Send text message success");
				} else {
					HSPLog.Debug (String.Format ("Failed to send text message. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnMessageSend (hspMsg, result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}

		/// <summary>
		/// Result-only, delivered through OnPacketSend.
		/// </summary>
		public void onPacketSend (String res) {
			int handle = StringBuilder.GetIntValue (ref res);
			
			var callback = HSPCallbackHandler.GetCallback (handle) as HSPMessage.HSPSendPacketCB;
			if (callback != null) {
				HSPResult result = ExtractHSPResult (ref res);
				if (result.IsSuccess ()) {
					HSPLog.Debug ("Send packet success");
				} else {
					HSPLog.Debug (String.Format ("Failed to send packet. Err code : {0:x}", result.GetCode ()));
				}
				callback.OnPacketSend (result);

				HSPCallbackHandler.UnregisterCallback(handle);
			}
		}


	}
}
