/*
 * Drives one opponent car: it opens its RivalStock from the account given to Init, registers with
 * the leaderboard, and loads the vehicle and driver prefabs asynchronously before dressing them
 * with lights, boosters and decorations. Init must run before Start, because Open reads the
 * account for the object name, the stock and the geometry. Events drive the rest: EngineStart
 * attaches driving behaviours and a reactor, PassingCell tracks the current track cell,
 * RivalDropped deactivates the car, GameOver disables its behaviours, and decoration and decal
 * events recolor its materials. Collisions with player, friend, HUV or traffic layers slow the car
 * and spawn hit effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RALNEZO;
using RALNEZO.Content.Instance;
using RALNEZO.Content.Flyweight;


namespace RALNEZO
{
	public class Rival : MonoBehaviour, EventManager.IHandler
	{
		/// <summary>
		/// Each rival's Awake overwrites this, so it holds the most recently awakened rival, and
		/// any rival's OnDestroy clears it.
		/// </summary>
		public static Rival Inst;
		
		public RivalStock	stock	{ get { return mStock; }}
		RivalStock			mStock;
		
		Transform tx;
		Transform fxHolder;
		public Transform FXHolder { get { return fxHolder; }}
		
		Transform model;
		Vector3 modelLocalPos;
		Quaternion modelLocalRot;
		
		public Content.Instance.OtherAccount Account { get { return account; }}
		int startingOrder = -1;
		Content.Instance.OtherAccount account;
		
		Effect engineSfx;
		public IList<FX> Boosters { get { return boosters.AsReadOnly(); }}
		List<FX> boosters = new List<FX>();
		GameObject driverSeat;
		
		string posTween = "punchHUVPos";
		string rotTween = "punchHUVRot";
		/// <summary>
		/// Reused for every tween; StartTween clears them before refilling.
		/// </summary>
		Hashtable posTweenHash = new Hashtable();
		Hashtable rotTweenHash = new Hashtable();
		
		/// <summary>
		/// Kept so OnApplicationPause can request the same decal again on resume.
		/// </summary>
		string decalID = string.Empty;
	
		void Awake ()
		{
			Inst = this;
			
			tx = transform;
			fxHolder = tx.FindChild("FX");
			mStock = GetComponent<RivalStock>();
			Evaluation.ASSERT(mStock);
			Evaluation.ASSERT(fxHolder);
			
			    SetDecorationEvent.Register(this);
			      DecalInfoEvent.Register(this);
			         EngineStart.Register(this);
			       RivalDropped.Register(this);
			           GameOver.Register(this);
		}
		protected void Start()
		{
			model = transform.Find("Geometry");
			Evaluation.ASSERT(model);

			// 차량의 바운싱 연출
			model.gameObject.AddComponent<JiggleNPC>();

			modelLocalPos = model.transform.localPosition;
			modelLocalRot = model.transform.localRotation;
			// Moves the rigidbody's center of mass one unit forward in local space.
			transform.rigidbody.centerOfMass = Vector3.forward;
			Open();
		}
		void OnEnable()
		{
			// Freezing Y position and all rotation keeps the car on the ground plane and facing
			// its path.
			transform.rigidbody.constraints = RigidbodyConstraints.FreezeRotationX 
											| RigidbodyConstraints.FreezeRotationY
											| RigidbodyConstraints.FreezeRotationZ
											| RigidbodyConstraints.FreezePositionY;
			// PassingCell is heard only while enabled, unlike the events registered in Awake.
			PassingCell.Register(this);
		}
		void OnDisable()
		{
			StopTween();
			StopEngineSfx();
			PassingCell.Unregister(this);
		}
		void OnDestroy()
		{
			SetDecorationEvent.Unregister(this);
			DecalInfoEvent.Unregister(this);
			GameOver.Unregister(this);
			RivalDropped.Unregister(this);
			EngineStart.Unregister(this);

			mStock.Close();
			mStock = null;
			tx = null;
			model = null;
			fxHolder = null;

			DestroyEngineSfx();
			posTweenHash = null;
			rotTweenHash = null;
			boosters = null;

			Inst = null;
		}
		void Update()
		{
			// Skipped until the stock has a cell and after its mission finishes.
			if( null == mStock.cell ) return;
			if(mStock.missionFinished) return;

			// Eases the model back toward its rest pose by 1% of the remaining offset each frame,
			// undoing punch and jiggle offsets.
			model.transform.localPosition = Vector3.Lerp(model.transform.localPosition, modelLocalPos, 0.01f);
			model.transform.localRotation = Quaternion.Slerp(model.transform.localRotation, modelLocalRot, 0.01f);
		}
		
		public void Init(int position, Content.Instance.OtherAccount _account)
		{
			// Stored for SetGeomBody, which turns it into the starting position.
			startingOrder = position;
			account = _account;
		}

		void OnApplicationPause(bool paused)
		{
			// Only a resume re-requests the decal render texture.
			if( paused ) return;
			// 랜더텍스쳐 설정
			var drawDecal = DecalInfoEvent.Instance();
			drawDecal.action	= Define.DecalInfoAction.CreateDecal;
			drawDecal.decalID	= this.decalID;
			drawDecal.iContent	= account.vehicle;
			drawDecal.vehicleGID	= account.vehicle.stock.GID;
			drawDecal.active	= true;
			drawDecal.Execute();
		}
		
		void OnCollisionEnter( Collision col )
		{
			var l = MonoSingletonUndying<Layers>.Inst;
			var layer  = col.gameObject.layer;
			if(  l.playerLayer != layer
			  && l.friendLayer != layer
			  && l.HUVLayer    != layer
			  && l.trafficLayer!= layer ) return;
			
			// 감속
			mStock.curSpeed *= 0.8f;
			// 이벤트 날림
			var e = OnRivalCollision.Instance();
			e.me = this;
			e.other = col.gameObject;
			e.Execute();
			// 충돌.
			FX fx = FXFactory.CREATE(Define.FxType.HitVehicle, true, true);
			// The hit effect sits at the first contact point and is parented to the car so it
			// moves with it.
			fx.transform.position = col.contacts[0].point;
			fx.transform.rotation = this.transform.rotation;
			fx.transform.SetParent(this.transform);		
			
			// sfx
			var effect = MonoSingleton<FXManager>.Inst.Create(Define.EffectType.HIT);
			var effIn  = new EffectInput();
			effIn.Init();
			effIn.owner.Target 	= this.fxHolder;
			effIn.location		= Define.Attachement.Coordinate;
			effIn.managed		= false;
			effIn.followOwner	= true;
			effIn.pos			= col.contacts[0].point;
			effIn.rot			= Quaternion.identity;
			effect.Open (effIn);
			effect.Play ();
		}
		
		public void OnEvent(IEvent iEvent)
		{
			if( iEvent is GameOver )
			{
				DisableAllAction();
			}
			else if( iEvent is PassingCell )
			{
				var passingCell = iEvent as PassingCell;
				// PassingCell is broadcast for every car, so only this car's stock counts, and a
				// repeat of the current cell index is ignored.
				if( passingCell.stock != this.mStock) return;
				
				var cell = passingCell.cell;
				if( null == cell ) return;
				if( cell.index == this.mStock.cellIndex ) return;
				
				mStock.cell = cell;
			}
			else if( iEvent is SetDecorationEvent )
			{
				var setDecoration = iEvent as SetDecorationEvent;
				// Decorations meant for other vehicles are ignored.
				if( setDecoration.iContent != account.vehicle ) return;
				
				switch ( setDecoration.action )
				{
				case Define.SetDecorationAction.CarDecal:
					decalID = setDecoration.attribDecal.ItemTexture;
					// 랜더텍스쳐 설정
					var drawDecal = DecalInfoEvent.Instance();
					drawDecal.action	= Define.DecalInfoAction.CreateDecal;
					drawDecal.decalID	= decalID;
					drawDecal.iContent	= account.vehicle;
					drawDecal.vehicleGID	= account.vehicle.stock.GID;
					drawDecal.active	= true;
					drawDecal.Execute();
					break;
				case Define.SetDecorationAction.CarDecalColor:
					GameObjectEx.Recursive( this.gameObject, setDecoration.attribDecal, SetDecalColor );
					break;
				case Define.SetDecorationAction.CarPaint:
					GameObjectEx.Recursive( this.gameObject, setDecoration.attribPaint, SetPaint)	;
					break;
				case Define.SetDecorationAction.CarLight:
					// With no light attribute the neon is opened with the invisible color.
					var col = Consts.invisible;
					var attribLight = setDecoration.attribLight;
					if( attribLight != null )
					{
						col = attribLight.color;
					}
					var neonCont = GetComponent<NeonController>();
					if( null == neonCont )
					{
						neonCont = gameObject.AddComponent<NeonController>();
					}
					if( null != neonCont )
					{
						neonCont.Open(account.stock.GID, col);
					}
					break;
				}	
			}
			else if( iEvent is DecalInfoEvent )
			{
				var drawDecal = iEvent as DecalInfoEvent;
				if( drawDecal.action == Define.DecalInfoAction.DrawDecal )
				{
					if(this.account == null) return;
					if( drawDecal.iContent != this.account.vehicle) return;
					// Applies the render texture to every child that uses the vehicle shader.
					GameObjectEx.Recursive(this.gameObject, drawDecal.decalRenTex, SetDecal);
				}
			}
			else if( iEvent is EngineStart )
			{
				KeepInsideTrack		.Create(gameObject);
				SemiParallelMove	.Create(gameObject);
				DontFallBehind		.Create(gameObject);
				DontFarAway			.Create(gameObject, 100.0f, 200.0f, -100.0f, -150.0f);

				var reaction 		= new Reactor.Reaction();
				reaction.huv 		= Reactor.ReactionType.Attack;
				reaction.traffic	= Reactor.ReactionType.Avoid;
				reaction.player		= Reactor.ReactionType.Avoid;
				reaction.friend		= Reactor.ReactionType.Avoid;
				reaction.rival		= Reactor.ReactionType.Avoid;
				var reactor			= Reactor.Create(gameObject, reaction);
				// 커질수록 플레이어의 좌우로 올수도 있다.
				reactor.shiftSpeed	= 4.0f;
				// Set after the behaviours and reactor are attached.
				mStock.engineStarted = true;
			}
			else if( iEvent is RivalDropped )
			{
				var rival = iEvent as RivalDropped;
				if( rival.stock != mStock ) return;
				// Deactivating triggers OnDisable, which stops tweens and engine sound and drops
				// the PassingCell registration.
				gameObject.SetActive(false);
			}
		}
		
		private void Open()
		{
			// The "Rival:" prefix is what LeaderBoard.Register strips to get the racer name.
			gameObject.name = string.Format("Rival:{0}", account.stock.nickName);
			// The stock starts at the player's current cell.
			mStock.Open( account, Define.Car.RIVAL, PlayerStock.Inst.cell );
			PlayEngineSfx();
			CreateGeom();
			
			// Registration makes this car one of the leaderboard's ranked and droppable racers.
			MonoSingletonUndyingPassive<LeaderBoard>.INST.Register(mStock);
			// 라이벌 머리 위의 아이콘을 생성하는 곳..
			UIIngameRivalIcon.Create(this);
		}
		
		private void DisableAllAction()
		{
			DontFallBehind		.Disable(gameObject);
			SemiParallelMove	.Disable(gameObject);
			Reactor				.Disable(gameObject);
			KeepInsideTrack		.Disable(gameObject);
			DontFarAway			.Disable(gameObject);
		}
		
		/// <summary>
		/// Used when no vehicle flyweight can be extracted; the car is closed and destroyed before
		/// any geometry loads.
		/// </summary>
		private void Release()
		{
			mStock.Close();
			Destroy(gameObject);
		}
		
		private void InitEngineSfx()
		{
			// A second call keeps the existing engine effect.
			if( null != engineSfx ) return ;
			
			var effIn = new EffectInput();
			effIn.Init();
			effIn.owner.Target	= this.tx;
			effIn.location		= Define.Attachement.Root;
			effIn.managed		= true;
			effIn.followOwner	= true;
			
			engineSfx = MonoSingleton<FXManager>.Inst.Create(Define.EffectType.TRAFFIC_ENGINE);
			engineSfx.Open(effIn);
		}
		
		private void PlayEngineSfx()
		{
			if( null == engineSfx ) return ;
			engineSfx.Play();
		}
		
		private void StopEngineSfx()
		{
			if( null == engineSfx ) return;
			engineSfx.Stop();
		}
		
		private void DestroyEngineSfx()
		{
			if( null == engineSfx ) return;
			engineSfx.Stop();
			// The manager may already be gone during teardown, in which case the effect is only
			// stopped.
			if( null != MonoSingleton<FXManager>.Inst )
			{
				MonoSingleton<FXManager>.Inst.Release(engineSfx);
			}
			engineSfx = null;
		}
		
		private void StartTween()
		{
			StopTween();
			
			// Only the sideways offset from the player is kept, so the punch pushes away from the
			// player; e.g. rival at x=5 and player at x=2 gives (3,0,0). Equal x gives a zero
			// vector and no push.
			var v 		= tx.position - Player.Inst.transform.position;
			v.y = 0;
			v.z = 0;
			v.Normalize();
			v *= 3;
			
			posTweenHash.Clear();
			posTweenHash.Add(iTweenKey.name, posTween);
			posTweenHash.Add(iTweenKey.amount, v);
			posTweenHash.Add(iTweenKey.islocal, true);
			posTweenHash.Add(iTweenKey.time, 5.0f);
			iTween.PunchPosition(model.gameObject, posTweenHash);
			
			rotTweenHash.Clear();
			rotTweenHash.Add(iTweenKey.name, rotTween);
			rotTweenHash.Add(iTweenKey.y, 25f);
			rotTweenHash.Add(iTweenKey.islocal, true);
			rotTweenHash.Add(iTweenKey.time, 3.0f);
			iTween.PunchRotation(model.gameObject, rotTweenHash);
		}
		
		private void StopTween()
		{
			iTween.StopByName(posTween);
			iTween.StopByName(rotTween);
		}
		
		AssetRequest assetRequest = AssetRequest.Create();
		
		private void CreateGeom()
		{
			// The vehicle flyweight comes from the account; without one the car is released.
			mStock.iFlyweight = RALNEZO.Content.Flyweight.Vehicle.Extract(account);
			if( mStock.iFlyweight == null )
			{
				Release();
				return ;
			}
			
			var vehicle = (mStock.iFlyweight as Content.Flyweight.Vehicle);
			// The prefab lives in a folder named after the model, e.g. model M loads
			// "Vehicle/Player/M/M.prefab".
			var geomPath = string.Format("Vehicle/Player/{0}/{1}.prefab"
			                             , vehicle.Model, vehicle.Model);
			
			assetRequest.AsyncLoadAsset(vehicle.Model, geomPath, OnGeomLoaded);
		}
		
		private void SetDecoration(Content.Instance.Vehicle vehicle)
		{
			if( Content.Instance.Bag.MultiPlayerItem.Inst == null) return ;
			Content.Instance.Bag.MultiPlayerItem.Inst.Apply(vehicle.stock.GID, vehicle);
		}
		/// <summary>
		/// Only materials on the named vehicle shader that expose _Decal receive the texture.
		/// </summary>
		private void SetDecal( GameObject go, Texture tex )
		{
			var shaderName = "RALNEZO/Vehicle/PlayerCompactNoGlow";
			if(!Utility.HasShader(go, shaderName)) return ;
			Material [] mats = MaterialHelper.Gets(go.GetComponent<Renderer>(), string.Empty);
			foreach(var md in mats)
			{
				if( null == md )continue ;
				if(md.shader.name != shaderName) continue ;
				if(!md.HasProperty("_Decal"))	continue ;
				md.SetTexture("_Decal", tex);
			}
		}
		private void SetDecalColor( GameObject go, Content.Flyweight.Item.AttributeEx attriEx)
		{
			var shaderName = "RALNEZO/Vehicle/PlayerCompactNoGlow";
			if(!Utility.HasShader(go, shaderName)) return ;
			// Green is the fallback when the attribute is not a Decal.
			Color c = Color.green;
			if(attriEx is Content.Flyweight.ItemAttrib.Decal)
			{
				var attri = attriEx as Content.Flyweight.ItemAttrib.Decal;
				c = attri.color;
			}
			Material [] mats = MaterialHelper.Gets(go.GetComponent<Renderer>(), string.Empty);
			foreach(var md in mats)
			{
				if( null == md )continue ;
				if(md.shader.name != shaderName) continue ;
				if(md.HasProperty("_DecalColor")) md.SetColor("_DecalColor", c);
			}
		}
		/// <summary>
		/// Sets each matching material's _Light to its own _LightMin value.
		/// </summary>
		private void SetLight( GameObject go )
		{
			var shaderName = "RALNEZO/Vehicle/PlayerCompactNoGlow";
			if(!Utility.HasShader(go, shaderName)) return ;
			Material [] mats = MaterialHelper.Gets(go.GetComponent<Renderer>(), string.Empty);
			foreach(var md in mats)
			{
				if( null == md )continue ;
				if(md.shader.name != shaderName) continue ;
				if(md.HasProperty("_Light")) {
					var min = md.GetFloat("_LightMin");
					md.SetFloat("_Light", min);
				}
			}
		}
		private void SetPaint( GameObject go, Content.Flyweight.Item.AttributeEx attriEx )
		{
			var shaderName = "RALNEZO/Vehicle/PlayerCompactNoGlow";
			if(!Utility.HasShader(go, shaderName)) return ;
			// Magenta is the fallback when the attribute is not a Paint.
			Color c = Color.magenta;
			var attri = 
				attriEx as Content.Flyweight.ItemAttrib.Paint;
			if( attri != null )
			{
				c = attri.color;
			}
			Material [] mats = MaterialHelper.Gets(go.GetComponent<Renderer>(), string.Empty);
			foreach(var md in mats)
			{
				if( null == md )continue ;
				if(md.shader.name != shaderName) continue ;
				if(!md.HasProperty("_Color"))	continue ;
				md.SetColor("_Color", c);
			}
		}
		/// <summary>
		/// Runs when the vehicle prefab finishes loading; mounting, boosters and lights come before
		/// the driver and decorations, which look up the mounted hierarchy.
		/// </summary>
		public void OnGeomLoaded( ref AssetRequest request )
		{
			UnityEngine.Object src = request.Asset;
			var geom = UnityEngine.Object.Instantiate(src) as GameObject;
			// geom 을 마운트 한다.
			SetGeomBody(geom);
			InitBoostVFX(geom);
			transform.Recursive(SetLight);
		
			// 운전석
			var character = RALNEZO.Content.Flyweight.Character.Extract(account);
			if( null != character)
			{
				transform.Recursive(SetDriver);
			}
			// 차량간 거리에 따른 LOD
			CarVisualSetting.Inst.OnCreation(Define.Car.RIVAL, gameObject);

			// Decorations and headlights need the account; without it setup stops after the LOD
			// registration.
			if( null == account) return ;
			SetDecoration(account.vehicle);
			var wc = WeatherControl.Inst;
			var isHeadlight = wc.currentWeather.headlightInfo.stock.enable;
			SetHeadlight( isHeadlight );
		}
		
		public void SetGeomBody(GameObject geom)
		{
			var body = transform.Find("Geometry/Body");
			Evaluation.ASSERT(body);
			geom.SetParent(body);
			// 트리거 콜라이더 조정
			Utility.SetTriggerColliderRootAccessor(this.gameObject, geom);
			// Bounds are recomputed once the new body is parented under Geometry/Body.
			mStock.UpdateBounds();
			// 차체를 변경한다.
			var changeCarBody 	= ChangeCarBody.Instance();
			changeCarBody.gameObjRef 	= new System.WeakReference(this.gameObject);
			changeCarBody.geomTxRef		= new System.WeakReference(body.parent);
			changeCarBody.Execute();
			AppearBody.Add(geom, this.gameObject, geom.transform, mStock.iFlyweight.ID, false);
			// NPC들이 자연스럽게 출발하기 위해 위치를 셋팅한다.
			gameObject.transform.position = Utility.CalcVehicleStartingPos(this.startingOrder);
		}
		private void SetHeadlight(bool isHeadlight)
		{
			var v = mStock.iFlyweight as Content.Flyweight.Vehicle;
			var headLight =
				transform.Find(string.Format("Geometry/Body/{0}(Clone)/dm/items/HeadLight", v.Model));
			Evaluation.ASSERT(headLight);
			headLight.gameObject.SetActive(isHeadlight);
		}
		
		private void SetDriver(GameObject go)
		{
			// 이름은 스켈레톤에 보이는 이름
			if( go.name.IndexOf("human") != 0) return ;
			var c = Content.Flyweight.Character.Extract(account);
			Evaluation.ASSERT(null != c, "[RALNEZO] CreateGeom의 콜스텍에서 호출하시오");
			if( c.Driver != null && c.Driver != string.Empty )
			{
				// Holds the seat until the driver prefab loads; OnDriverLoaded parents the driver
				// there at zero offset and clears it.
				driverSeat = go;
				var driverPath = string.Format("Vehicle/Character/{0}/{1}.prefab", c.Driver, c.Driver);
				AssetRequest.Create().AsyncLoadAsset("Character", driverPath, OnDriverLoaded);
			}
		}
		private void OnDriverLoaded( ref AssetRequest request )
		{
			Evaluation.ASSERT(null != request.Asset);
			var geom = UnityEngine.Object.Instantiate(request.Asset) as GameObject;
			geom.SetParent(driverSeat);
			geom.transform.localPosition = Vector3.zero;
			geom.transform.localRotation = Quaternion.identity;
			driverSeat = null;
		}
		
		private void InitBoostVFX(GameObject geom)
		{
			// clear first for reload
			boosters.Clear();
			geom.Recursive(SetBoostVFX);
		}
		private void SetBoostVFX(GameObject go)
		{
			// Any object whose name contains "boost" gets a stopped booster effect aligned to it
			// and parented under it.
			if(!go.name.Contains("boost")) return ;
			
			FX boostEffect = FXFactory.CREATE(Define.FxType.PlayerBooster, false, false);
			Evaluation.ASSERT(null != boostEffect);
			
			if( null == boostEffect )
			{
				return ;
			}
			boostEffect.Stop();
			var v = boostEffect.gameObject;
			v.transform.position = go.transform.position;
			v.transform.rotation = go.transform.rotation;
			v.SetParent(go);
			
			boosters.Add(boostEffect);
		}
	}
}
