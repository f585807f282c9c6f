/*
 * Shows the PvP finishing order. EndGame, unless aborted, sends a PvpEndReq with the checkpoint
 * count. Each RivalDropped event appends that rival's name. PvpEndRes appends the winner, fills
 * the rank labels and shows the panel. GoToLobby requests user info and hides the panel again.
 * Names are kept in arrival order: dropped rivals first, then the winner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO {
	public class PvpResultPanel : MonoBehaviour, EventManager.IHandler {
		public static PvpResultPanel Inst;
		public UILabel[] rankLabels;

		List< string > rank = new List< string >(8);
		
		void Awake()
		{
			PvpResultPanel.Inst = this;
			
			int roomSize = BinaryProperty.GetInt("PVP.RoomSize");
			// Asserts that there are at least as many labels as the room size stored under
			// "PVP.RoomSize".
			if( null == rankLabels || roomSize > rankLabels.Length ) {
				Evaluation.ASSERT(false, "Check rank label...");
			}
		}

		// API --------------
		void Start()
		{
			EndGame.Register(this);
			RivalDropped.Register(this);
			GoToLobby.Register(this);

			PvpEndRes.Register(this);
			
			// Hidden after registering. Unregistering happens only in OnDestroy, so the panel
			// keeps receiving events while inactive.
			gameObject.SetActive(false);
		}

		void OnDestroy()
		{
			EndGame.Unregister(this);
			RivalDropped.Unregister(this);
			GoToLobby.Unregister(this);
			
			PvpEndRes.Unregister(this);

			PvpResultPanel.Inst = null;
		}

		// ---
		public void OnEvent(IEvent iEvent)
		{
			if( iEvent is EndGame ) {
				OnEndGame(iEvent as EndGame);
				return;
			}

			if( iEvent is PvpEndRes ) {
				OnResEndGame(iEvent as PvpEndRes);
				return;
			}

			if( iEvent is RivalDropped ) {
				OnRivalDropped(iEvent as RivalDropped);
				return;
			}

			if( iEvent is GoToLobby ) {
				Network.Proxy.Send(RALNEZO.UserInfoReq.Instance(), false);
				
				gameObject.SetActive(false);
				return;
			}
		}
		
		// Packet
		void OnEndGame(EndGame evt) 
		{
			// An aborted game sends no end request.
			if( evt.abort ) {
				return;
			}
		
			RALNEZO.PvpEndReq request = RALNEZO.PvpEndReq.Instance();
			// Score에 따른 정렬은 server side로. 이곳에서 player의 위치는 의미가 없다.
			request.checkpoint = LeaderBoard.INST.NumCheckPoint;
			Network.Proxy.Send(request, false);
		}

		void OnResEndGame(RALNEZO.PvpEndRes packet)
		{
			if( null != LeaderBoard.INST.Winner ) {
				// rank 순으로 저장.
				CarStock carStock = LeaderBoard.INST.Winner.stock;
				string nickName = ConvertNickName(carStock);
				rank.Add(nickName);
			} 

			// Unused slots show "-". For example, with 4 labels and 2 names, labels 0 and 1 get
			// names and labels 2 and 3 get "-".
			for( int i = 0 ; i < rankLabels.Length ; ++i ) {
				if( i >= rank.Count ) {
					rankLabels[i].text = "-";
					continue;
				}
				rankLabels[i].text = rank[i];
			}

			gameObject.SetActive(true);
		}

		void OnRivalDropped(RivalDropped evt) 
		{
			string nickName = ConvertNickName(evt.stock);
			rank.Add(nickName);
		}
		
		// -
		string ConvertNickName(CarStock carStock)
		{
			// A null stock gives the same "-" as an empty slot.
			if( null == carStock ) {
				return "-";
			}

			// Strips the "Rival:" prefix. A remaining name of exactly "Player" is the local player
			// and is replaced by the account nickname wrapped in an NGUI yellow color tag.
			string name = carStock.name.Replace("Rival:", string.Empty);
			if( 0 == name.CompareTo("Player") ) {
				// Owner
				name = "[ffff00]" + RALNEZO.Content.Instance.MyAccount.Inst.nickName + "[-]";
			}
			return name;
		}
	}	
}
