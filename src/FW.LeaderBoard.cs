/*
 * Ranks registered racers every frame by alive status, then distance moved, then object name, and
 * eliminates the lowest-ranked living racer each time a timed deadline passes. Scene and engine
 * events drive the cycle: the lobby clears the list, EngineStart schedules the first deadline and
 * counts the first checkpoint, and EndGame stops updating. Each elimination raises RivalDropped
 * with the player's place, reports a checkpoint to the server in PvP mode, and ends the race when
 * one racer remains or the player is the one dropped. A countdown event fires once per interval,
 * five seconds before each deadline.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RALNEZO;
using RALNEZO.Content.Instance;
using RALNEZO.Content.Flyweight;

namespace RALNEZO
{
	public class LeaderBoard : MonoSingletonUndyingPassive<LeaderBoard>, EventManager.IHandler 
	{
		/// <summary>
		/// Hands out this same list, so outside readers see the order that Update last sorted.
		/// </summary>
		public IList<RacerInfo> Racers { get { return racers; }}
		List<RacerInfo> racers = new List<RacerInfo>(8);
		public RacerInfo Winner { get; private set; }
		/// <summary>
		/// While false, UpdateNextDropTime uses the first-drop duration; it is set after every
		/// schedule, so later deadlines use the repeat interval.
		/// </summary>
		bool isFirstDrop;
		int numCheckPoint;
		public int NumCheckPoint { get { return numCheckPoint; }}
		public float NextDropAt  { get { return nextDropAt; }}
		public float DropInterval{ get { return dropInterval; }}
		/// <summary>
		/// MaxValue means no deadline is scheduled, so Update returns before any elimination until
		/// EngineStart schedules one.
		/// </summary>
		float nextDropAt = float.MaxValue;
		float dropInterval = float.MaxValue;
		/// <summary>
		/// Arms the five-second countdown; each new schedule re-arms it, and CheckBeginDrop5Sec
		/// disarms it after firing.
		/// </summary>
		bool checkBeforeTime = true;

		void Awake()
		{
			     SceneLoadCompleted.Register(this);
			          EngineStart.Register(this);
			              EndGame.Register(this);
		}
		void OnDestroy()
		{
			     SceneLoadCompleted.Unregister(this);
			          EngineStart.Unregister(this);
			              EndGame.Unregister(this);
		}
		public void Register(CarStock carStock)
		{
			var racerInfo  = new RacerInfo();
			racerInfo.alive= true;
			racerInfo.stock= carStock;
			var hierarchy  = carStock.gameObject.name;
			// Strips the prefix that Rival.Open puts on its object name, e.g. "Rival:Ace" becomes
			// "Ace".
			racerInfo.racerName = hierarchy.Replace("Rival:",string.Empty);
			racers.Add(racerInfo);
		}
		public void Update()
		{
			// Living racers come first, then more distance first, with the object name breaking
			// ties; e.g. alive at 120 beats alive at 90, and both beat a dead racer at 300.
			racers.Sort ((a,b)=>{
				if( a.alive && !b.alive) return -1;
				if(!a.alive &&  b.alive) return +1;
				double am = a.stock.TotalMoved;
				double bm = b.stock.TotalMoved;
				if( am > bm ) return -1;
				if( am < bm ) return +1;
				return a.stock.gameObject.name.CompareTo(b.stock.gameObject.name);
			});
			// 탈락 5초전 이벤트 처리
			CheckBeginDrop5Sec();
			if( Time.time < nextDropAt ) return;
			// Rescheduling first makes the next interval count from this frame.
			UpdateNextDropTime();
			// 리더보드에서 추월당하는차량을 찍어 
			var droppedIndex = 0;
			// Dead racers sit at the tail after sorting, so walking from last place skips them and
			// eliminates the first living one; e.g. four racers with one dead: i=3 counts as
			// dropped, i=2 is eliminated, leaving droppedIndex 2 and two alive.
			for( int i = racers.Count-1; 0 <= i; i -- )
			{
				var racer = racers[i];
				if(!racer.alive)
				{
					droppedIndex++;
					continue;
				}
				racer.alive = false;
				// 체크포인트 카운트
				droppedIndex ++;
				numCheckPoint ++;
				// 체크포인트 도달을 서버에 알린다.
				var numAliveRacers = racers.Count - droppedIndex;
				var rivalDropped = RivalDropped.Instance();
				rivalDropped.stock = racer.stock;
				rivalDropped.numRacers = racers.Count;
				rivalDropped.numAliveRacers = numAliveRacers;
				// The player's place is its zero-based index in this frame's sorted order, taken
				// before the newly dropped racer is re-sorted.
				for( int j = 0; j < racers.Count; j ++ )
				{
					var ranking = racers[j];
					if(ranking.stock == PlayerStock.Inst) 
					{
						rivalDropped.playerPlace = j;
						break;
					}
				}
				rivalDropped.Execute();
				NotifyPvpStateToGameServer();
				// 우승
				if( numAliveRacers == 1 || racer.stock == PlayerStock.Inst )
				{
					if( numAliveRacers == 1 ) Winner = racers[0];
					else                      Winner = null;
					EndRace();
				}
				// At most one racer is eliminated per deadline.
				break;
			}                                                  
		}
		public void OnEvent(IEvent iEvent)
		{
			if( iEvent is SceneLoadCompleted )
			{
				var sceneLoadCompleted = iEvent as SceneLoadCompleted;
				if( sceneLoadCompleted.scene == Define.Scene.Lobby )
				{
					foreach( var racer in racers )racer.stock = null;
					racers.Clear();
					nextDropAt = float.MaxValue;
					isFirstDrop = false;
					numCheckPoint = 0;
				}
				else if( sceneLoadCompleted.scene == Define.Scene.Ingame)
				{
					// Re-enables Update, which EndGame turns off.
					enabled = true;
				}
			}
			else if( iEvent is EngineStart )
			{
				// Checkpoint 1 is reported at engine start, so its checktime works out to 0.
				UpdateNextDropTime();
				numCheckPoint ++;
				NotifyPvpStateToGameServer();
			}
			else if( iEvent is EndGame )
			{
				enabled = false;
			}

		}
		private void UpdateNextDropTime()
		{
			// 서버에서 내려오는 첫 도착시간과 이후 도착시간을 사용한다.
			dropInterval = !isFirstDrop ? BinaryProperty.GetFloat("PVP.FirstDropSec") : BinaryProperty.GetFloat("PVP.DropIntervalSec");
			// E.g. a first-drop value of 30 read at time 10 gives a deadline of 40.
			nextDropAt = Time.time + dropInterval;
			checkBeforeTime = true;
			isFirstDrop = true;
		}
		private void CheckBeginDrop5Sec()
		{
			// With a deadline of 40, the countdown fires on the first frame at or after time 35.
			var fiveSecAgo = nextDropAt - 5f;
			if(!checkBeforeTime) return;
			if(Time.time < fiveSecAgo ) return;
			checkBeforeTime = false;
			DropCountStart.EXECUTE();
		}
		private void NotifyPvpStateToGameServer()
		{
			if(IngameAttb.INST.Type != Define.IngameType.PvpMode)return;  
			// 체크포인트를 서버에 보낸다.
			var req = PvpCheckpointReq.Instance();
			req.checkpoint = numCheckPoint;
			// Elapsed time is rounded from the current interval; e.g. checkpoint 3 with an
			// interval of 20 gives 40.
			req.checktime  = (long)((numCheckPoint-1) * dropInterval + 0.5f);
			for( int i = 0; i < racers.Count; i ++ )
			{
				var racer = racers[i];
				// Rivals report their own account's GID; any other stock is reported under the
				// local account. Distances are rounded to the nearest whole unit.
				if( racer.stock is RivalStock )
				{
					var rivalStock = racer.stock.gameObject.GetComponent<Rival>();
					var players = new PvpCheckpointReq.Players();
					players.UserNo  = rivalStock.Account.stock.GID;
					players.distance= (long)(racer.stock.TotalMoved + 0.5d);
					req.players.Add(players);
				}
				else
				{
					var players = new PvpCheckpointReq.Players();
					players.UserNo  = Content.Instance.MyAccount.Inst.stock.GID;
					players.distance= (long)(racer.stock.TotalMoved + 0.5d);
					req.players.Add(players);
				}
			}
			Network.Proxy.Send(req, false);
		}
		private void EndRace()
		{
			GameOver.EXECUTE();
		}
		public class RacerInfo
		{
			public bool    alive;
			public CarStock stock = null;
			public string racerName = string.Empty;
		}
	}	
}
