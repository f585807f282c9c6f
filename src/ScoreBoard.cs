/*
 * Story-mode board that reveals its ScoreElements one by one. Play sets index to 0 and schedules
 * the first element after startDelay. Update then plays one element each intervalSec of RealTime
 * until all have started. Each element reports back through OnTweenFinished, and only the last
 * element's report moves on to the next board. A screen click starts all remaining elements at
 * once.
 */
using System;
using UnityEngine;

namespace RALNEZO {
	public class ScoreBoard : IResultBoard {
		static public ScoreBoard Inst = null;

		public ScoreElement[] elements;
		
		public float startDelay = 0.5f;
		public float intervalSec = 0.3f;

		int index = -1;
		/// <summary>
		/// An index of -1 means idle. The nextAt value of MaxValue keeps Update from firing before
		/// Play.
		/// </summary>
		float nextAt = Single.MaxValue;

		void Awake()
		{
			ScoreBoard.Inst = this;
			
			gameObject.SetActive(false);
		}

		void Start()
		{
			Evaluation.ASSERT(null != elements);
		}

		void OnDestroy()
		{
			ScoreBoard.Inst = null;
		}

		void Update()
		{
			if( -1 == index ) {
				return;
			}

			if( RealTime.time < nextAt ) {
				return;
			}
			
			// done at now
			PlayOne();
			
			// next plz
			++index;
			// For example, with 3 elements, startDelay 0.5 and intervalSec 0.3, they start about
			// 0.5, 0.8 and 1.1 after Play, checked once per frame.
			if( elements.Length <= index ) {
				index = -1;
			}
		}

		// API -----------------
		public override bool IsPlayable()
		{
			if( IngameAttb.INST.Type != Define.IngameType.StoryMode ) {
				return false;
			}
			return true;
		}

		public override void Play()
		{
		    gameObject.SetActive(true);

			index = 0;
			nextAt = RealTime.time + startDelay;
		}

		public void OnTweenFinished(ScoreElement.Type type)
		{
			// Reports are matched by type, so only the report of the last array element's type
			// advances the board.
			if( elements[elements.Length - 1].type == type ) {
				Dev.Log.Warning("WaitAndPlayNextBoard ");

				WaitAndPlayNextBoard();
			}
		}

		void PlayOne()
		{
			elements[index].Play();
			nextAt = RealTime.time + intervalSec;
		}

		// -
		public override void OnClickScreen()
		{
			// When inactive or when every element has already started, the click falls back to the
			// base handling.
			if( !gameObject.activeInHierarchy || -1 == index) {
    			base.OnClickScreen();
    			return;
    		} 

			// Starts every element not yet played, then stops the Update sequence.
			for( int i = index ; i < elements.Length ; ++i ) {
				elements[i].Play();
			}
			index = -1;
	
			gameObject.AddComponent<TweenForceEnd>();
		}
	}
}
