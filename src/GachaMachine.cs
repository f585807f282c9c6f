using UnityEngine;
using System;
using System.Collections;

namespace RALNEZO
{
	/// <summary>
	/// The gacha machine of the shop's gacha tab. Its buttons (Mito/Cash/Cash10MachineButton) ask
	/// the server for a draw of the season on show (GachaCarReq: 0 the daily mito draw, 1 one cash
	/// draw, 10 ten); when the answer is in, the draw ends (AnimaitonStop with the number of slots
	/// drawn) and GachaPopup shows what came. A mito draw with no free draw left today ends at the
	/// failed popup (FailedPopup) with the time left until the daily reset.
	/// </summary>
	public class GachaMachine : IGacha, EventManager.IHandler
	{
		private GameObject buttonGuard;

		void Awake()
		{
			GachaMachineEvent.Register(this);
			GachaCarRes.Register(this);
		}

		void OnDestroy()
		{
			GachaMachineEvent.Unregister(this);
			GachaCarRes.Unregister(this);
		}

		public void OnEvent(IEvent iEvent)
		{
			var evt = iEvent as GachaMachineEvent;
			if (evt != null)
			{
				switch (evt.action)
				{
				case Define.GachaMachineAction.MitoMachineButton:
					this.buttonGuard = evt.buttonGuard;
					this.MitoDraw();
					break;
				case Define.GachaMachineAction.CashMachineButton:
					this.buttonGuard = evt.buttonGuard;
					this.Draw(1);
					break;
				case Define.GachaMachineAction.Cash10MachineButton:
					this.buttonGuard = evt.buttonGuard;
					this.Draw(10);
					break;
				}
			}
			else if (iEvent is GachaCarRes)
			{
				var res = iEvent as GachaCarRes;
				if (0L != res.errorcode)
				{
					this.ReleaseGuard();
					return;
				}

				// The popup fills its slots on the same answer; the draw ends on the next frame so
				// the popup opens on what it has filled.
				StartCoroutine(this.EndDraw(10L == res.gachatype ? 10 : 1));
			}
		}

		private void MitoDraw()
		{
			var stock = Content.Instance.MyAccount.Inst.stock;
			var vip = Content.Flyweight.VIP.Pool.Get(stock.viplevel);
			var freeGachaCount = Consts.VIP.DefaultCount.DaliyMitoGacha + vip.GetEffectValue(Consts.VIP.EffectID.DailyMitoGacha);

			if (freeGachaCount - stock.dailyreset_mitogachacount <= 0)
			{
				// The free draw comes back at the next day's start.
				var left = DateTime.Today.AddDays(1) - DateTime.Now;
				var failed = GachaMachineEvent.Instance();
				failed.action = Define.GachaMachineAction.FailedPopup;
				failed.count = 0;
				failed.mitoRenewTime = string.Format("{0:D2}:{1:D2}", left.Hours, left.Minutes);
				failed.Execute();

				this.ReleaseGuard();
				return;
			}

			this.Draw(0);
		}

		private void Draw(long gachatype)
		{
			var season = Content.Instance.Bag.GachaSeason.Inst.Get(0);
			if (0 != gachatype && null != season && !Content.Helper.PageHelper.CanPay(true, 10 == gachatype ? season.stock.priceCash10 : season.stock.priceCash1))
			{
				this.ReleaseGuard();
				return;
			}
			var req = GachaCarReq.Instance();
			req.season_id = IGacha.seasonID.GetValueOrDefault();
			req.gachatype = gachatype;
			Network.Proxy.Send(req);
		}

		private IEnumerator EndDraw(Int32 count)
		{
			yield return null;

			this.ReleaseGuard();

			var stop = GachaMachineEvent.Instance();
			stop.action = Define.GachaMachineAction.AnimaitonStop;
			stop.count = count;
			stop.Execute();
		}

		private void ReleaseGuard()
		{
			if (null != this.buttonGuard)
			{
				this.buttonGuard.SetActive(false);
				this.buttonGuard = null;
			}
		}
	}
}
