/*
 * Shared base for the store-specific billing components. It holds a static Inst set in Awake, a
 * state in which only Initialized counts as ready, a callback slot, a set of SKUs in progress, and
 * a PlayerPrefs key for pending purchases. It also keeps a list of pending entries in that key,
 * each stored as <PEND>orderID<DATA>data.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace RALNEZO.InApp
{
	//	Common component of IAP
	public class BillingCommon : MonoBehaviour
	{
		public static BillingCommon Inst;
		public static string orderID = null;

		public enum State
		{
			None,
			Initializing,
			Initialized
		}
		protected State state = State.None;

		public bool initialized
		{
			get { return state == State.Initialized; }
		}

		protected Action<bool> callback = null;
		
		protected string pendingIap = "Local.IAP.Pending";
		protected HashSet<string> processing = new HashSet<string>();

		protected virtual void Awake()
		{
			Inst = this;
		}

		protected virtual void OnDestroy()
		{
			Inst = null;
		}
		
		public virtual Dictionary<string, InAppHelper.Product> GetProducts()
		{
			Dev.Log.Error("override this");
			return null;
		}
		public virtual void Purchase(string sku, Action<bool> _callback)
		{
			Dev.Log.Error("override this");
			return;
		}

		/// <summary>
		/// Deletes the pending key whatever errorCode is.
		/// </summary>
		public void OnEndServerCertificationResult(long errorCode)
		{
			// Purchase complete.
			PlayerPrefs.DeleteKey(pendingIap);
			PlayerPrefs.Save();
		}

		const string separator = "<PEND>";
		const string dataSep = "<DATA>";
		string[] separators = { separator };

		//	Factory methods
		#region Factory
		protected string GetFirstPendingPurchase()
		{
			// Returns the data of the first entry only. It returns an empty string when the key is
			// empty or when that entry does not split into exactly an id and data.
			string pendings = PlayerPrefs.GetString(pendingIap);
			if (string.IsNullOrEmpty(pendings))
			{
				return string.Empty;
			}

			string[] pendingIaps = pendings.Split(separators, StringSplitOptions.RemoveEmptyEntries);
			if (0 == pendingIaps.Length)
			{
				return string.Empty;
			}

			string[] pair = pendingIaps [0].Split(new string[] { dataSep }, StringSplitOptions.RemoveEmptyEntries);
			if (2 != pair.Length)
			{
				return string.Empty;
			}

			string data = pair[1];
			return data;
		}

		/// <summary>
		/// Appends one entry: on an empty key, orderID "A" with data "x" stores
		/// "&lt;PEND&gt;A&lt;DATA&gt;x".
		/// </summary>
		protected void AddPendingPurchase( string orderID, string data)
		{
			string pendings = PlayerPrefs.GetString(pendingIap);

			pendings += separator + orderID + dataSep + data;

			PlayerPrefs.SetString(pendingIap, pendings);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Rebuilds the list, keeping only entries whose id differs from orderID. Every matching
		/// entry and every malformed entry is dropped, and an emptied list is saved as an empty
		/// string.
		/// </summary>
		protected void RemovePendingPurchase(string orderID)
		{
			string pendings = PlayerPrefs.GetString(pendingIap);
			if (string.IsNullOrEmpty(pendings))
			{
				return;
			}

			string[] strs = pendings.Split(separators, StringSplitOptions.RemoveEmptyEntries);

			List<string> list = new List<string>(8);
			foreach (var str in strs)
			{
				string[] pair = str.Split(new string[] { dataSep }, StringSplitOptions.RemoveEmptyEntries);
				if (2 != pair.Length)
				{
					continue;
				}

				string id = pair[0];
				if (id != orderID)
				{
					list.Add(str);
				}
			}

			System.Text.StringBuilder sb = new System.Text.StringBuilder(256);
			foreach (var str in list)
			{
				sb.Append(separator);
				sb.Append(str);
			}

			PlayerPrefs.SetString(pendingIap, sb.ToString());
			PlayerPrefs.Save();
		}
		#endregion
	}
}
