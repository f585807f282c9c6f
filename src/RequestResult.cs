/*
 * Holds a parsed app request dialog result: the cancel flag, the request id and the recipient ids.
 */
using UnityEngine;

namespace RALNEZO
{
	public class RequestResult
	{
		public bool		cancelled;
		public string   request;
		public string[] to;
	}
}
