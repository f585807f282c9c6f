/*
 * Wraps the Facebook SDK for login, logout, friend invites, feed posts, screenshot uploads and
 * profile-picture loading. A single state field works as both a lock and a signal. Public entry
 * points start a coroutine only when the state is Idle and set it to Starting. Each step then
 * makes an SDK call and polls until its callback writes the state it expects, and the outer
 * coroutine sets the state back to Idle. A failing callback calls Abort, which stops every running
 * coroutine and resets to Idle. Picture requests that arrive while busy are queued and run one by
 * one after each picture load, with textures cached per user id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace RALNEZO
{
	public class FacebookHelper : MonoSingletonUndyingPassive<FacebookHelper>
	{
		enum State
		{
			Idle,
			Starting,
			Initialized,
			LogedIn,
			Requested,
			Braged,
			PicURLAquired,
			PicLoaded,
			Screenshot,
		}
		State							state;
		string							imageUrl;
		Dictionary<string, Texture2D>	imageDic = new Dictionary<string, Texture2D>();
		Queue<string>					waitingLine = new Queue<string>();

		#region INITIALIZE
		/// <summary>
		/// SDK initialization begins when the object starts. If it has finished, Init() later finds
		/// FB.IsInitialized true and does not call FB.Init again.
		/// </summary>
		void Start()
		{
			FB.Init(StartInit, OnHideUnity);
		}
		void StartInit()
		{
			Dev.Log.Normal("Start FB initialized.");
		}

		/// <summary>
		/// Stops every coroutine this component started and frees the lock.
		/// </summary>
		private void OnDestroy()
		{
			Abort();
		}
		#endregion
		#region PUBLIC METHOD
		public string GetUserID()
		{
			return FB.UserId;
		}
		/// <summary>
		/// GetString returns an empty string for a missing key, so no saved id reads as false.
		/// </summary>
		public bool HasLastUserId()
		{
			string userId = PlayerPrefs.GetString("Facebook.id");
			return string.Empty != userId;
		}
		void SaveLastUserId(string facebookID)
		{
			PlayerPrefs.SetString("Facebook.id", facebookID);
			PlayerPrefs.Save();
		}
		void SaveFirstLogin(string facebookID)
		{
			PlayerPrefs.SetString("Facebook.firstLogin", facebookID);
			PlayerPrefs.Save();
		}
		/// <summary>
		/// Any stored id that differs from this one counts as a first login. Switching from account
		/// A to account B returns true, and so does any id before one has been saved.
		/// </summary>
		bool IsFirstLogin(string facebookID)
		{
			string id = PlayerPrefs.GetString("Facebook.firstLogin");
			return !(id == facebookID);
		}

		

		/// <summary>
		/// If already logged in, runs the callback at once and returns true without taking the
		/// lock. Returns false while another operation holds the state. Otherwise it starts the
		/// login flow, and the callback runs only after a successful login.
		/// </summary>
		public bool LogIn(System.Action callback)
		{
			if(FB.IsLoggedIn)
			{
				if(null != callback)
				{
					callback();
				}
				return true;
			}
			if(State.Idle != state)
			{
				return false;
			}
			state = State.Starting;
			StartCoroutine(logIn(callback));
			return true;
		}
		/// <summary>
		/// Acts only when an id is saved. It logs out of the SDK if needed, sends the server a
		/// login request with an empty id, and clears the saved id. Always returns true.
		/// </summary>
		public bool LogOut()
		{
			if(HasLastUserId())
			{
				if(FB.IsLoggedIn)
				{
					FB.Logout();
				}
				// 刪除FB資料
				FacebookLoginReq req = FacebookLoginReq.Instance();
				req.facebookid = string.Empty;
				Network.Proxy.Send(req, false);

				SaveLastUserId(string.Empty);
			}
			return true;
		}
		/// <summary>
		/// Brag and ScreenShot work the same way. They return false while the state is not Idle.
		/// Otherwise they take the lock and start a coroutine that logs in first and then performs
		/// its action.
		/// </summary>
		public bool InviteFriend()
		{
			if(State.Idle != state)
			{
				return false;
			}
			state = State.Starting;
			StartCoroutine(inviteFriend());
			return true;
		}
		public bool Brag()
		{
			if(State.Idle != state)
			{
				return false;
			}
			state = State.Starting;
			StartCoroutine(brag());
			return true;
		}
		public bool ScreenShot()
		{
			if(State.Idle != state)
			{
				return false;
			}
			state = State.Starting;
			StartCoroutine(bragScreenshot());
			return true;
		}
		#endregion
		#region METHOD COROUTINE
		/// <summary>
		/// Each wrapper runs its steps in order and resets to Idle only after the last one. If a
		/// step aborts, this coroutine is stopped as well, and Abort has already reset the state.
		/// </summary>
		IEnumerator logIn(System.Action callback)
		{
			yield return StartCoroutine(Login(callback));
			state = State.Idle;
		}
		IEnumerator inviteFriend()
		{
			yield return StartCoroutine(Login(null));
			yield return StartCoroutine(Request());
			state = State.Idle;
		}
		IEnumerator brag()
		{
			yield return StartCoroutine(Login(null));
			yield return StartCoroutine(Feed());
			state = State.Idle;
		}
		IEnumerator bragScreenshot()
		{
			yield return StartCoroutine(Login(null));
			yield return StartCoroutine(TakeScreenshot());
			state = State.Idle;
		}
		IEnumerator TakeScreenshot()
		{
			// ReadPixels must run at end of frame so it copies the fully rendered screen.
			yield return new WaitForEndOfFrame();

			// 先擷取現在螢幕的畫面
			int width = Screen.width;
			int height = Screen.height;
			Texture2D tex = new Texture2D(width, height, TextureFormat.ARGB32, false);
			tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
			tex.Apply();
		
			// 並且轉換明 byte[]
			byte[] screenshot = tex.EncodeToPNG();

			// 使用WWWForm來包裝起來(把轉出來的 byte[] 放入 WWWForm 中)
			var wwwForm = new WWWForm();
			wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");
			wwwForm.AddField("message", "herp derp.  I did a thing!  Did I do this right?");

			// 建立 FB API TOKEN
			//	最重要的就是要在 "me/photos" 變數中，輸入 publish_actions
			FB.API("me/photos", Facebook.HttpMethod.POST, onTakeScreenshot, wwwForm);

			// Ends when onTakeScreenshot sets Screenshot. On an error, Abort stops this coroutine
			// instead.
			while(State.Screenshot != state)
			{
				yield return null;
			}
		}
		void onTakeScreenshot(FBResult result)
		{
			// Set before the error check so the waiting loop can finish on success. On failure,
			// Abort then overwrites it with Idle.
			state = State.Screenshot;
			if (null != result.Error)
			{
				Dev.Log.Error("FB Screenshot failed : " + result.Error);
				Abort();
			}
			else
			{
				Dev.Log.Warning("FB Screenshot result : " + result.Text);
			}
		}
		/// <summary>
		/// Stops every coroutine on this component, including all polling loops and any picture
		/// load in progress, then frees the lock.
		/// </summary>
		void Abort()
		{
			StopAllCoroutines();
			state = State.Idle;
		}

		/// <summary>
		/// Setting Initialized replaces Starting while the caller still holds the lock.
		/// </summary>
		public IEnumerator Init()
		{
			if(FB.IsInitialized)
			{
				state = State.Initialized;
				yield break;
			}
			FB.Init(OnInit, OnHideUnity);
			while(State.Initialized != state)
			{
				yield return null;
			}
		}

		void OnInit()
		{
			state = State.Initialized;
			Dev.Log.Normal("FB initialized.");
		}
		void OnHideUnity(bool shown)
		{

		}
		#endregion
		#region FACEBOOK LOGIN
		/// <summary>
		/// Always calls FB.Login, even if the SDK is already logged in, then waits for OnLoggedIn
		/// to set LogedIn. Any failure aborts the whole flow, so the callback runs only on success.
		/// </summary>
		IEnumerator Login(System.Action callback)
		{
			yield return StartCoroutine(Init());
			FB.Login("email,publish_actions", OnLoggedIn);
			while(State.LogedIn != state)
			{
				yield return null;
			}
			if(null != callback)
			{
				callback();
			}
			// This keeps the lock held, so a wrapping coroutine continues with its next step
			// and frees the lock when it finishes.
			state = State.Starting;
		}
		void OnLoggedIn(FBResult result)
		{
			if(null != result.Error )
			{
				Dev.Log.Error("FB login failed : " + result.Error);
				Abort();
			}
			else if(FB.IsLoggedIn)
			{
				Dev.Log.Warning("FB LoggedIn userid : " + FB.UserId);
				string id = GetUserID();

				// The server is told the id, and the id is saved, only when no id is stored yet. A
				// later login with a different account does not replace it here.
				if(!HasLastUserId())
				{
					FacebookLoginReq req = FacebookLoginReq.Instance();
					req.facebookid = id;
					Network.Proxy.Send(req, false);
					SaveLastUserId(id);
				}
				// 如果是第一次登入FB，就讀取另一個遊戲留在FB上所留下的request資料
				if(IsFirstLogin(id))
				{
					SendAllRequest();
				}
				SaveFirstLogin(id);

				state = State.LogedIn;
			}
			else
			{
				// A result with no error that still leaves the SDK logged out also aborts.
				Abort();
			}
		}
		#endregion
		#region FACEBOOK REQUEST
		IEnumerator Request()
		{
			Dev.Log.Warning("FB try request ");
			var Nick = Content.Instance.MyAccount.Inst.stock.nickName;
			// Opens the app request dialog for up to 100 recipients, with the player's nickname in
			// the title. onRequest ends the wait below.
			FB.AppRequest("How about to play DriftCity?!", // 不能使用emoji表情
				null,
                null,
                null,
                100,
                "this is a data",
                "Try DriftCity!! " + Nick + " has invite you.",
                onRequest);
			while(State.Requested != state)
			{
				yield return null;
			}
		}
		void onRequest(FBResult result)
		{
			state = State.Requested;
			if (null != result.Error)
			{
				Dev.Log.Error("FB Request failed : " + result.Error);
				Abort();
			}
			else
			{
				Dev.Log.Warning("FB Request result : " + result.Text);
				// Parses the recipient list and cancel flag. A cancelled dialog returns without
				// contacting the server, leaving the state at Requested so the wrapper still
				// finishes and frees the lock.
				RequestResult rs = JsonWrapper.Deserialize<RequestResult>(result.Text);
				Evaluation.ASSERT(rs);
				if(rs.cancelled)
				{
					return;
				}
				// Each recipient id goes to the server as its own invite request, before the
				// finished event fires.
				foreach(var to in rs.to)
				{
					Dev.Log.Warning("FB Requested to : " + to);
					RALNEZO.FacebookInviteReq req = RALNEZO.FacebookInviteReq.Instance();
					req.facebookid = to;
					Network.Proxy.Send(req, false);
				}
				FacebookInviteFinished.EXECUTE();
			}
		}
		#endregion
		#region FACEBOOK PUBLISH
		IEnumerator Feed()
		{
			Dev.Log.Warning("FB try Feed ");
			// Opens the feed dialog with a fixed link, picture and text. onFeed ends the wait
			// below.
			FB.Feed(string.Empty,
				"http://smarturl.it/sqqfbh",
				"Drify City Mobile",
				"Catch me up if you can!",
				// 不能使用emoji表情
				"3, 2, 1, racing starts! Try the fast and furious racing game on your mobile phone. Can you follow my taillight ?",
				"http://media.example/event/cri/cri.jpg",
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty,
				null,
                onFeed);
			while(State.Braged != state)
			{
				yield return null;
			}
		}
		void onFeed(FBResult result)
		{
			state = State.Braged;
			if (null != result.Error)
			{
				Dev.Log.Error("FB Feed failed : " + result.Error);
				Abort();
			}
			else
			{
				Dev.Log.Warning("FB Feed result : " + result.Text);
			}
		}
		#endregion
		#region CLEARED REQUESTS
		/// <summary>
		/// Reads the player's pending app requests through the Graph API, with the access token in
		/// the query. The response is only logged.
		/// </summary>
		void SendAllRequest()
		{
			string uri = "me/apprequests?access_token=" + FB.AccessToken;
			FB.API(uri, Facebook.HttpMethod.GET, onCollectRequests);
		}
		void onCollectRequests(FBResult result)
		{
			Dev.Log.Warning(result.Text);
		}
		#endregion
		#region PICTURE
		/// <summary>
		/// Returns false only for a null id. While busy, the id is queued and true is returned.
		/// Only NextLoadPicture takes ids off the queue, at the end of a picture load, so ids
		/// queued behind a login or post wait for the next picture load.
		/// </summary>
		public bool LoadPicture(string facebookID)
		{
			if(null == facebookID)
			{
				return false;
			}
			if(State.Idle != state)
			{
				waitingLine.Enqueue(facebookID);
				return true;
			}

			state = State.Starting;
			StartCoroutine(loadPicture(facebookID));
			return true;
		}
		private IEnumerator loadPicture(string userID)
		{
			Dev.Log.FacebookWarning("Load ProfileImage : " + userID);

			Texture2D texture = null;
			// A cached texture is still reported two frames later rather than within the caller's
			// frame.
			if(imageDic.TryGetValue(userID, out texture))
			{
				yield return null;
				yield return null;
				var evt = FacebookPictureLoaded.Instance();
				evt.id = userID;
				evt.texture = texture;
				evt.Execute();
				state = State.PicLoaded;
			}
			else
			{
				yield return StartCoroutine(Init());

				// Requests an 83 by 83 picture. redirect=false makes the Graph API answer with
				// JSON holding the image URL instead of the image itself.
				string uri = CreateURI(userID, 83, 83);
				yield return StartCoroutine(QueryPictureInfo(uri, userID));
				if(string.IsNullOrEmpty(imageUrl))
				{
					Dev.Log.Error("FB Picture failed : url is empty.");
					Abort();
					NextLoadPicture();
					yield break;
				}

				// Not yielded; the loop below waits for DownloadPicture to set PicLoaded.
				StartCoroutine(DownloadPicture(imageUrl, userID));
			}
			while(State.PicLoaded != state)
			{				
				yield return null;
			}
			NextLoadPicture();
		}
		/// <summary>
		/// Hands the lock straight to the next queued id, keeping Starting, or frees it when the
		/// queue is empty.
		/// </summary>
		private void NextLoadPicture()
		{
			if(waitingLine.Count > 0)
			{
				string facebookID = waitingLine.Dequeue();
				state = State.Starting;
				StartCoroutine(loadPicture(facebookID));
			}
			else
			{
				state = State.Idle;
			}
		}

		/// <summary>
		/// CreateURI("42", 83, 83) gives
		/// "/42/picture?g&amp;width=83&amp;height=83&amp;redirect=false". Because redirect=false is
		/// always added, the query is always appended.
		/// </summary>
		string CreateURI(string facebookID, int? width = null, int? height = null, string type = null)
		{
			string uri = string.Format("/{0}/picture", facebookID);
			string attr = width == null ? string.Empty : "&width=" + width.ToString();
			attr += height == null ? string.Empty : "&height=" + height.ToString();
			attr += type == null ? string.Empty : "&type=" + type;
			attr += "&redirect=false";
			if(attr != string.Empty)
			{
				uri = uri + "?g" + attr;
			}
			return uri;
		}
		IEnumerator QueryPictureInfo(string url, string userId)
		{
			FB.API(url, Facebook.HttpMethod.GET, OnPictureInfoLoaded);
			while(State.PicURLAquired != state)
			{
				yield return null;
			}
		}
		/// <summary>
		/// Caches the texture under the user id unless one is already stored, then fires the loaded
		/// event with this download's texture and releases loadPicture's wait.
		/// </summary>
		IEnumerator DownloadPicture(string url, string userID)
        {
            using (var www = new WWW(url))
            {
				yield return www;
				// Cache for reuse
				if (!imageDic.ContainsKey(userID))
                {
                    imageDic.Add(userID, www.texture);
                }
				// Tell everyone we're done.
				var evt = FacebookPictureLoaded.Instance();
				evt.id = userID;
				evt.texture = www.texture;
				evt.Execute();
				state = State.PicLoaded;
            }
        }
		/// <summary>
		/// Expects JSON shaped like {"data":{"url":...}}. The data value is converted to a string
		/// and parsed again. An error or a missing key leaves imageUrl null, aborts the waiting
		/// loadPicture and moves on to the next queued id.
		/// </summary>
		void OnPictureInfoLoaded(FBResult result)
		{
			imageUrl = null;
			if(null != result.Error)
			{
				Dev.Log.Error(result.Error);
				Abort();
				NextLoadPicture();
				return;
			}
			Dictionary<string,object> key_values = JsonWrapper.Deserialize<Dictionary<string,object>>(result.Text);
			object obj = null;
			if(!key_values.TryGetValue("data", out obj))
			{
				Abort();
				NextLoadPicture();
				return;
			}
			object url = null;
			Dictionary<string,object> data = JsonWrapper.Deserialize<Dictionary<string,object>>(System.Convert.ToString(obj));
			if(!data.TryGetValue("url", out url))
			{
				Abort();
				NextLoadPicture();
				return;
			}
			imageUrl = System.Convert.ToString(url);
			Dev.Log.Warning(imageUrl);
			state = State.PicURLAquired;
		}
		/// <summary>
		/// Writes each cached entry to one file in the persistent data path, as the key's UTF-8
		/// bytes followed directly by the PNG bytes of its texture.
		/// </summary>
		public void LocalSavePicture()
        {
			string fileName = Application.persistentDataPath + "/FacebookProfileImage.fbi";
			System.IO.FileStream file = System.IO.File.Open(fileName, System.IO.FileMode.OpenOrCreate);

			foreach (KeyValuePair<string, Texture2D> p in imageDic)
			{
				byte[] bytes = System.Text.Encoding.UTF8.GetBytes(p.Key);
				file.Write(bytes, 0, bytes.Length);

				bytes = p.Value.EncodeToPNG();
				file.Write(bytes, 0, bytes.Length);
			}

			file.Close();
        }
		public void LocalLoadPicture()
        {
        }
		#endregion
	}
}
