/*
 * Starts a PvP match in two steps: the OpenPVPWorld stage button picks a random normal stage and
 * asks the server for opponents, and the PvpGetPlayersRes reply builds a PVP game-mode factory
 * from the returned players. The chosen stage is kept in iStage between the two events, so the
 * reply handler depends on ReqPlayers having run first. For each opponent it builds an account,
 * stores its vehicle and items locally, and equips items into free slots. It then sorts the
 * rivals, saves and turns off three debug switches, and raises StageSelected with the factory.
 */
using UnityEngine;

using RALNEZO;
using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Info;

namespace RALNEZO
{
	public class PVPManager : MonoSingletonUndyingPassive<PVPManager>, EventManager.IHandler
	{
		/// <summary>
		/// Set by ReqPlayers and read when the player list arrives.
		/// </summary>
		Content.Instance.IStage iStage;

		void Awake()
		{
			StageButtonEvent.Register(this);
			   PvpGetPlayersRes.Register(this);
		}
		void OnDestroy()
		{
			StageButtonEvent.Unregister(this);
			   PvpGetPlayersRes.Unregister(this);
		}
		public void OnEvent(IEvent iEvent)
		{
			if( iEvent is StageButtonEvent )
			{
				var stageButtonEvent = iEvent as StageButtonEvent;
				// Other stage actions are ignored.
				if( stageButtonEvent.action != Define.StageAction.OpenPVPWorld ) return;
				ReqPlayers();
			}
			else if( iEvent is PvpGetPlayersRes )
			{
				var pvpGetPlayersRes = iEvent as PvpGetPlayersRes;
				var playerVehicle	= Content.Instance.Bag.MultiPlayerVehicle.Inst;
				var playerItem		= Content.Instance.Bag.MultiPlayerItem.Inst;
				// pvp play 할 선수들의 차량 및 아이템 정보로 팩토리를 만들고
				var pvpFacory = GameMode.PVPMode.Create();
				pvpFacory.StageInst = iStage;
				foreach( var player in pvpGetPlayersRes.players )
				{
					// 플레이어 차량 추가
					if( player.UserNo == Content.Instance.MyAccount.Inst.stock.GID )
					{
						pvpFacory.AddRival(Content.Instance.MyAccount.Inst);
					}
					else
					{
						// rival 차량 추가
						var otherAccount = new Content.Instance.OtherAccount(player);
						// Opponents whose vehicle has no flyweight are skipped entirely, so they
						// are neither raced nor stored.
						if(otherAccount.vehicle.stock.flyweight != null)
						{
							pvpFacory.AddRival(otherAccount);
							// 추후 auto login 대비 우선 로컬에 저장한다.
							playerVehicle.Add(otherAccount.vehicle);
							// 유저가 갖고있는 item에 대한 정보 저장
							string [] equipItems = player.equipitems.Split(new char [] {' ', '\t'}, System.StringSplitOptions.RemoveEmptyEntries);
							string [] itemColors = player.equipitemcolors.Split (new char[] {' ', '\t', ':'}, System.StringSplitOptions.RemoveEmptyEntries);
							foreach( string equipItem  in equipItems)
							{
								Content.Instance.Item localCitem = null; 
								for( int i = 0; i < itemColors.Length; i ++ )
								{
									if( equipItem != itemColors[i] ) continue;
									localCitem = new Content.Instance.Item(equipItem, System.Convert.ToInt32(itemColors[i+1]));
									break;
								}
								// Items with no color entry use the constructor without a color.
								localCitem = localCitem == null ? new Content.Instance.Item(equipItem) : localCitem;
								// 장착 아이템 정보를 팩토리에 적용
								var slotType = localCitem.stock.flyweight.type;
								var slotIndex= otherAccount.vehicle.GetEmptySlot(slotType);
								// Only equipped when the returned slot index is below 12, but the
								// item is stored in the bag either way.
								if(slotIndex < 12)
								{
									localCitem.Equip(otherAccount.vehicle.stock.GID, slotIndex);	
								}
								playerItem.Add(localCitem);
							}// end of foreach(string equipItem in equipItems)
						}
					}
				}
				pvpFacory.SortRival();
				// ingame 상태로 만들키 위한 설정
				IngameAttb.INST.WasEnableHUV		= DevSetup.Inst.dev.debug.enableHUV;
				IngameAttb.INST.WasEnableRandomBox  = DevSetup.Inst.dev.debug.enableRandomBox;
				IngameAttb.INST.WasEnableCheckPoint = DevSetup.Inst.dev.debug.enableCheckPoint;	
				
				DevSetup.Inst.dev.debug.enableHUV			= false;
				DevSetup.Inst.dev.debug.enableRandomBox		= false;
				DevSetup.Inst.dev.debug.enableCheckPoint	= false;
				// start selected
				var st = StageSelected.Instance();
				st.gameMode = pvpFacory;
				st.Execute();
			}
		}
		
		private void ReqPlayers()
		{
			iStage = Utility.GetRandomNormalStage();
			// With no stage available, neither request is sent.
			if(iStage == null) return;
			Dev.Log.Warning("로그인 정보에 랭킹 데이타가 들어있지 않다...");
			
			var userInfoReq 		= UserInfo2Req.Instance();
			userInfoReq.infouserno	= Zenbeto.Network.Manager.INST.userNo;
			Network.Proxy.Send(userInfoReq, false);
			
			var req 				= PvpGetPlayersReq.Instance();
			// The interval is rounded to whole seconds, e.g. 19.6 becomes 20.
			req.checktimeinterval 	= (long) ( BinaryProperty.GetFloat("PVP.DropIntervalSec") + 0.5f );
			req.mapid 				= RALNEZO.Content.Helper.StageHelper.ID(iStage);
			req.roomsize 			= BinaryProperty.GetInt("PVP.RoomSize");
			RALNEZO.Network.Proxy.Send(req, false);
		}
	}
}
