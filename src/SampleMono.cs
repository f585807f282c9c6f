/*
 * Empty DCLobbyMonoFast subclass whose Update and FixedUpdate only invoke the inherited update and
 * fixedUpdate delegates.
 */
using UnityEngine;

using RALNEZO.Content;

namespace RALNEZO
{
	public class SampleMono : DCLobbyMonoFast
	{
		void Awake()
		{
		}

		protected override void DcStart()
		{
		}
		
		void Update()
		{
			update();
		}

		protected override void DcUpdate()
		{
		}

		void FixedUpdate()
		{
			fixedUpdate();
		}

		protected override void DcFixedUpdate()
		{
		}
	}
}
