using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// Puts the PvP race's racers on the track once the race is ready and the player's car stands
	/// on its first cell (rivals start on it): a car from rivalPrefab for each other account of
	/// IngameAttb.Rivals (in its starting order), and the player's own car on the LeaderBoard where
	/// its account stands among them. Outside PvP it does nothing.
	/// </summary>
	public class RivalSpawner : DCIngameMonoLate
	{
		public GameObject rivalPrefab;
		bool spawned;

		void Update()
		{
			update();
		}

		protected override void DcUpdate()
		{
			if( spawned || IngameAttb.INST.Type != Define.IngameType.PvpMode ) return;
			if( null == PlayerStock.Inst || null == PlayerStock.Inst.cell ) return;
			spawned = true;

			var rivals = IngameAttb.INST.Rivals;
			for( int i = 0; i < rivals.Count; i ++ )
			{
				var other = rivals[i] as Content.Instance.OtherAccount;
				if( null == other )
				{
					MonoSingletonUndyingPassive<LeaderBoard>.INST.Register(PlayerStock.Inst);
					continue;
				}
				var go = Instantiate(rivalPrefab) as GameObject;
				go.GetComponent<Rival>().Init(i, other);
			}
		}
	}
}
