/*
 * Drives a computer-controlled companion car that stands for another user's account during a race.
 * Awake registers for server and game events. DcStart requests the companion's user info and then
 * hides the object. The matching response builds an account, fills the multiplayer vehicle and
 * item bags and starts loading the car prefab. A CallRaceBuddy event later places the car beside
 * the player, attaches movement behaviours, shows it and starts a timer that ends its mission,
 * while collisions trigger boosts, punch tweens and hit effects and decoration events repaint the
 * loaded model's materials.
 */
using RALNEZO.Content.Instance;
using RALNEZO.Network;
using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// 소원 친구 
    /// </summary>
    public class Friend : DCIngameMonoLate, EventManager.IHandler
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so it points at the most recently awakened
        /// Friend.
        /// </summary>
        public static Friend Inst;
        /// <summary>
        /// FriendStock on the same object; it holds the cell, speed and mission state that
        /// FixedUpdate, GoAway and collision handling read.
        /// </summary>
        private FriendStock mStock;

        /// <summary>
        /// Cached own transform, used for spawning, the engine effect owner and the punch
        /// direction.
        /// </summary>
        private Transform tx;
        private Transform fxHolder;
        public FriendStock stock { get { return mStock; } }
        public Transform FXHolder { get { return fxHolder; } }

        /// <summary>
        /// The "Geometry" child found in DcStart; it receives the jiggle component and the punch
        /// tweens, and the loaded car is parented under its "Body" child.
        /// </summary>
        private Transform model;

        /// <summary>
        /// Rest pose of the model captured in DcStart; FixedUpdate eases the model back toward it
        /// after tweens or jiggle move it.
        /// </summary>
        private Vector3 modelLocalPos;
        private Quaternion modelLocalRot;

        /// <summary>
        /// Built from the UserInfo2Res packet; it stays null until that response arrives, and the
        /// decoration handlers return early while it is null.
        /// </summary>
        private Account account = null;
        public Account FriendAccount { get { return account; } }

        /// <summary>
        /// Engine effect created once in Open through InitEngineSfx and returned to FXManager in
        /// OnDestroy.
        /// </summary>
        Effect engineSfx = null;
        /// <summary>
        /// Child whose name starts with "human", remembered by SetDriver so OnDriverLoaded can
        /// parent the driver model under it; cleared after parenting.
        /// </summary>
        GameObject driverSeat = null;

        /// <summary>
        /// iTween names, so StopTween can stop exactly these two tweens before a new punch starts.
        /// </summary>
        string posTween = "punchHUVPos";
        string rotTween = "punchHUVRot";
        /// <summary>
        /// Reused on every collision; StartTween clears each table before filling it.
        /// </summary>
        Hashtable posTweenHash = new Hashtable();
        Hashtable rotTweenHash = new Hashtable();

        /// <summary>
        /// Last decal texture id from a CarDecal decoration, sent again when the application
        /// resumes.
        /// </summary>
        string decalID = string.Empty;
        AssetRequest assetRequest = AssetRequest.Create();

        void Awake()
        {
            // Events are registered here rather than in OnEnable because DcStart deactivates the
            // object, and the user info and call events must still arrive while it is hidden.
            Inst = this;
            tx = transform;
            fxHolder = tx.FindChild("FX");
            mStock = GetComponent<FriendStock>();
            Evaluation.ASSERT(mStock);
            Evaluation.ASSERT(fxHolder);

            SetDecorationEvent.Register(this);
            DecalInfoEvent.Register(this);
            UserInfo2Res.Register(this);
            CallRaceBuddy.Register(this);
            GameOver.Register(this);
        }
        
        //===========================================================================
        // Init
        //===========================================================================
        protected override void DcStart()
        {
            model = transform.Find("Geometry");
            Evaluation.ASSERT(model);
            model.gameObject.AddComponent<JiggleNPC>();

            modelLocalPos = model.transform.localPosition;
            modelLocalRot = model.transform.localRotation;


            rigidbody.centerOfMass = Vector3.forward;
            stock.type = Define.Car.Friend;

            // UserInfo2Req
            if (0 != MonoSingletonUndyingPassive<IngameAttb>.INST.RaceBuddy)
            {
                // A non-zero RaceBuddy user number means a companion exists; its info is requested
                // here and the car is built when UserInfo2Res answers. With zero, the whole object
                // is destroyed.
                UserInfo2Req req = UserInfo2Req.Instance();
                req.infouserno = MonoSingletonUndyingPassive<IngameAttb>.INST.RaceBuddy;
                Proxy.Send(req, false);
            }
            else
            {
                Release();
                return;
            }

            // Hidden until a CallRaceBuddy event calls Open; deactivating also runs OnDisable,
            // which stops tweens and the engine sound.
            gameObject.SetActive(false);
            stock.Close();
        }

        void OnEnable()
        {
            // Locks rotation on every axis and the vertical position, so physics can only move the
            // car across the horizontal plane; PassingCell is listened to only while the object is
            // active.
            rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionY;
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
            // Unregisters the same five events registered in Awake.
            SetDecorationEvent.Unregister(this);
            DecalInfoEvent.Unregister(this);
            UserInfo2Res.Unregister(this);
            CallRaceBuddy.Unregister(this);
            GameOver.Unregister(this);

            mStock = null;
            tx = null;
            model = null;
            fxHolder = null;
            DestroyEngineSfx();
            posTweenHash = null;
            rotTweenHash = null;

            Inst = null;
        }

        //===========================================================================
        // Event
        //===========================================================================
        private void Open()
        {
            // The player must be on a cell; without one the companion is released instead of
            // spawned.
            PlayerStock playerStock = PlayerStock.Inst;

            Cell cell = playerStock.cell;
            if (null == cell)
            {
                Release();
                return;
            }

            InitEngineSfx();
            Cell spawnCell;
            // The spawn point comes from the player's position moved 15 units through the track
            // cells by ParallelMoveInverse, which also returns the cell at that point, so the
            // stock starts on a valid cell.
            Vector3 spawnPos = cell.ParallelMoveInverse(playerStock.transform.position, 15.0f, out spawnCell);
            stock.cell = spawnCell;
            tx.position = spawnPos;
            tx.rotation = playerStock.transform.rotation;
            stock.Open();
            // StayWithPlayer gets 0.0 and 15.0, the second matching the spawn offset above; GoAway
            // later disables it while the other behaviours stay until game over.
            KeepInsideTrack.Create(gameObject);
            SemiParallelMove.Create(gameObject);
            StayWithPlayer.Create(gameObject, 0.0f, 15.0f);
            
            // The reactor attacks HUV cars and avoids every other kind of vehicle; GoAway later
            // switches HUV to Avoid as well.
            Reactor.Reaction reaction = new Reactor.Reaction();
            reaction.huv = Reactor.ReactionType.Attack;
            reaction.traffic = Reactor.ReactionType.Avoid;
            reaction.player = Reactor.ReactionType.Avoid;
            reaction.friend = Reactor.ReactionType.Avoid;
            reaction.rival = Reactor.ReactionType.Avoid;
            Reactor reactor = Reactor.Create(gameObject, reaction);
            reactor.shiftSpeed = 4.0f;
            
            gameObject.SetActive(true);

            PlayEngineSfx();
            
            // GoAway runs once after the lifetime in seconds from Pref; Invoke finds the method by
            // its string name, so renaming GoAway breaks this call.
            Invoke("GoAway", MonoSingletonUndying<Pref>.Inst.interAct.friendLifetimeSec);
        }

        void FixedUpdate()
        {
            // Skipped before the car has a cell and after its mission is over.
            if (null == mStock.cell || mStock.missionFinished)
                return;

            // Each fixed step closes 1% of the remaining gap, so after 100 steps about 37% of the
            // offset is left (0.99^100 ≈ 0.37); the punch tweens push the model away and this
            // pulls it back.
            model.transform.localPosition = Vector3.Lerp(model.transform.localPosition, modelLocalPos, 0.01f);
            model.transform.localRotation = Quaternion.Slerp(model.transform.localRotation, modelLocalRot, 0.01f);
        }

        public void OnEvent(IEvent iEvent)
        {
            // game over
            if (iEvent is GameOver)
            {
                // Stops the four movement behaviours attached in Open.
                DisableAllAction();
            }

            // passing cell
            else if (iEvent is PassingCell)
            {
                PassingCell evt = iEvent as PassingCell;
                // PassingCell is raised for any car, so only events whose stock has the Friend
                // type are handled; a null cell releases the companion.
                if (Define.Car.Friend != evt.stock.type)
                    return;

                Cell cell = evt.cell;
                if (null == cell)
                {
                    Release();
                    return;
                }

                // The same cell index means the car has not moved to a new cell.
                if (cell.index == mStock.cellIndex)
                    return;

                mStock.cell = cell;
            }

            // userinfo2
            else if (iEvent is UserInfo2Res)
            {
                UserInfo2Res evt = iEvent as UserInfo2Res;
                // Responses about other users are ignored; an error code for the companion
                // releases it.
                if (evt.info.UserNo != MonoSingletonUndyingPassive<IngameAttb>.INST.RaceBuddy)
                    return;

                if (0 != evt.errorcode)
                {
                    Release();
                    return;
                }

                // The account is set first because both MultiPlayerSetBag's caller and CreateGeom
                // read the vehicle and flyweights from it.
                account = new OtherAccount(evt.info);
                Vehicle vehicle = Vehicle.Extract(account);

                MultiPlayerSetBag(evt, vehicle);
                CreateGeom();
            }

            // 인터랙티브팝업(Cutin)에 의해 소원친구 호출
            else if (iEvent is CallRaceBuddy)
            {
                Open();
            }

            // get decoration event
            else if (iEvent is SetDecorationEvent)
            {
                SetDecorationEvent evt = iEvent as SetDecorationEvent;
                // Only decorations aimed at the companion's own vehicle content are applied;
                // before user info arrives the account is null and the event is ignored.
                if (null == account)
                    return;

                OtherAccount info = account as OtherAccount;
                if (null == info)
                    return;

                if (null == info.vehicle || evt.iContent != info.vehicle)
                    return;

                switch (evt.action)
                {
                    case Define.SetDecorationAction.CarDecal:
                        // The decal texture is built asynchronously: the CreateDecal request goes
                        // out here and the DrawDecal reply, handled below, assigns the finished
                        // texture.
                        decalID = evt.attribDecal.ItemTexture;
                        // async decal set
                        DecalInfoEvent decalInfoEvt = DecalInfoEvent.Instance();
                        decalInfoEvt.action = Define.DecalInfoAction.CreateDecal;
                        decalInfoEvt.decalID = decalID;
                        decalInfoEvt.iContent = info.vehicle;
                        decalInfoEvt.vehicleGID = info.vehicle.stock.GID;
                        decalInfoEvt.active = true;
                        decalInfoEvt.Execute();
                        break;
                    case Define.SetDecorationAction.CarDecalColor:
                        GameObjectEx.Recursive(gameObject, evt.attribDecal, SetDecalColor);
                        break;
                    case Define.SetDecorationAction.CarPaint:
                        GameObjectEx.Recursive(gameObject, evt.attribPaint, SetPaint);
                        break;
                    case Define.SetDecorationAction.CarLight:
                        // Without a light attribute the color stays Consts.invisible; a
                        // NeonController is added on first use and opened with the account's stock
                        // GID each time.
                        Color lightColor = Consts.invisible;
                        Content.Flyweight.ItemAttrib.Light attribLight = evt.attribLight;
                        if (null != attribLight)
                        {
                            lightColor = attribLight.color;
                        }

                        var neonControl = GetComponent<NeonController>();
                        if (null == neonControl)
                        {
                            neonControl = gameObject.AddComponent<NeonController>();
                        }

                        if (null != neonControl)
                        {
                            neonControl.Open(info.stock.GID, lightColor);
                        }

                        break;
                }
            }

            // decal info
            else if (iEvent is DecalInfoEvent)
            {
                DecalInfoEvent evt = iEvent as DecalInfoEvent;
                // Only DrawDecal results for the companion's vehicle are used; their render
                // texture is passed to SetDecal for each object in the hierarchy.
                if (evt.action == Define.DecalInfoAction.DrawDecal)
                {
                    OtherAccount info = account as OtherAccount;
                    if (null == info)
                        return;

                    if (evt.iContent != info.vehicle)
                        return;

                    GameObjectEx.Recursive(gameObject, evt.decalRenTex, SetDecal);
                }
            }
        }

        private void OnApplicationPause(bool paused)
        {
            // OnApplicationPause가 OnDestroy보다 늦게 호출되기 때문에 null 체크로 방지한다.
			// OnDestroy 에서 account=null로 하는 건 다른 곳에 영향을 줄 수 있기 때문.
			if (paused)
                return;

            // On resume the decal is requested again with the stored decalID.
            OtherAccount info = account as OtherAccount;
            if (null == info)
                return;

            // async decal set
            DecalInfoEvent decalInfoEvt = DecalInfoEvent.Instance();
            decalInfoEvt.action = Define.DecalInfoAction.CreateDecal;
            decalInfoEvt.decalID = decalID;
            decalInfoEvt.iContent = info.vehicle;
            decalInfoEvt.vehicleGID = info.vehicle.stock.GID;
            decalInfoEvt.active = true;
            decalInfoEvt.Execute();
        }

        /// <summary>
        /// Adds the companion vehicle and every item from the packet to the shared multiplayer
        /// bags, notifying listeners after each bag changes; SetDecoration later applies these
        /// items to the vehicle by its GID.
        /// </summary>
        void MultiPlayerSetBag(UserInfo2Res packet, Vehicle vehicle)
        {
            // Add Vehicle
            RALNEZO.Content.Instance.Bag.MultiPlayerVehicle vehicleBag = RALNEZO.Content.Instance.Bag.MultiPlayerVehicle.Inst;
            vehicleBag.Add(vehicle);
            Proxy.NotifyContentChanged(Define.Contents.MultiPlayerVehicleList, vehicleBag, packet);

            // Add Item
            RALNEZO.Content.Instance.Bag.MultiPlayerItem itemBag = RALNEZO.Content.Instance.Bag.MultiPlayerItem.Inst;
            foreach (var item in packet.item)
            {
                Item ii = new Item(item);
                itemBag.Add(ii);
            }
            Proxy.NotifyContentChanged(Define.Contents.MultiPlayerItemList, itemBag, packet);
        }

        void OnCollisionEnter(Collision col)
        {
            // Player or HUV contact starts a boost, which lasts until BoostCancel, and a punch
            // tween; traffic, guard rail or player contact spawns hit effects at the first contact
            // point, so a player hit gets both.
            int layer = col.gameObject.layer;
            Layers layers = MonoSingletonUndying<Layers>.Inst;

            if (layer == layers.playerLayer || layer == layers.HUVLayer)
            {
                stock.InstancBoost();
                StartTween();
            }

            if (layer != layers.trafficLayer && layer != layers.guardRailLayer && layer != layers.playerLayer)
                return;

            // The HIT effect is unmanaged and follows this car; the HitVehicle effect is parented
            // to the car so it moves with it.
            Effect hit = MonoSingleton<FXManager>.Inst.Create(Define.EffectType.HIT);
            EffectInput input = new EffectInput();
            input.Init();
            input.owner.Target = transform;
            input.location = Define.Attachement.Coordinate;
            input.managed = false;
            input.followOwner = true;
            input.pos = col.contacts[0].point;
            input.rot = Quaternion.LookRotation(Vector3.up);

            hit.Open(input);
            hit.Play();

            FX hitVehicle = FXFactory.CREATE(Define.FxType.HitVehicle, true, true);
            hitVehicle.transform.position = col.contacts[0].point;
            hitVehicle.transform.rotation = transform.rotation;
            hitVehicle.transform.SetParent(transform);
        }

        void GoAway()
        {
            // Runs once per mission; later calls return because missionFinished is set below.
            if (stock.missionFinished)
                return;

            // The car stops holding near the player and avoids HUVs instead of attacking them;
            // with missionFinished set, FriendStock.UpdateSpeed keeps it at least 10% faster than
            // the player.
            StayWithPlayer.Disable(gameObject);
            Reactor reactor = Reactor.Get(gameObject);
            Reactor.Reaction reaction = reactor.reaction;
            reaction.huv = Reactor.ReactionType.Avoid;
            reactor.reaction = reaction;
            stock.missionFinished = true;
        }

        void DisableAllAction()
        {
            SemiParallelMove.Disable(gameObject);
            StayWithPlayer.Disable(gameObject);
            Reactor.Disable(gameObject);
            KeepInsideTrack.Disable(gameObject);
        }

        /// <summary>
        /// Closing the stock removes its guard rail before the whole companion object is destroyed.
        /// </summary>
        void Release()
        {
            stock.Close();
            Destroy(gameObject);
        }

        void InitEngineSfx()
        {
            // Created only once; a later Open reuses the same effect.
            if (null != engineSfx)
                return;

            EffectInput input = new EffectInput();
            input.Init();
            input.owner.Target = tx;
            input.location = Define.Attachement.Root;
            // Unlike the hit effect, this one is managed and attached at the car's root.
            input.managed = true;
            input.followOwner = true;
            engineSfx = MonoSingleton<FXManager>.Inst.Create(Define.EffectType.TRAFFIC_ENGINE);
            engineSfx.Open(input);
        }

        void PlayEngineSfx()
        {
            // engine
            if (null == engineSfx)
                return;

            engineSfx.Play();
        }

        void StopEngineSfx()
        {
            // engine
            if (null == engineSfx)
                return;

            engineSfx.Stop();
        }

        /// <summary>
        /// Stops the effect and returns it to FXManager when that manager still exists, then drops
        /// the reference so later calls do nothing.
        /// </summary>
        void DestroyEngineSfx()
        {
            // engine
            if (null == engineSfx)
                return;

            engineSfx.Stop();
            if (null != MonoSingleton<FXManager>.Inst)
                MonoSingleton<FXManager>.Inst.Release(engineSfx);
            engineSfx = null;
        }

        void StartTween()
        {
            // Any running punch is stopped first so the named tweens never overlap.
            StopTween();



            // Only the sideways offset from the player is kept, normalized and scaled to 3: a car
            // at x=5 with the player at x=2 punches toward (3,0,0), pushing it away from the
            // player; equal x gives a zero vector and no position punch.
            Vector3 amount = (tx.position - Player.Inst.transform.position);
            amount.y = 0.0f;
            amount.z = 0.0f;
            amount.Normalize();
            amount *= 3.0f;
            posTweenHash.Clear();
            posTweenHash.Add(iTweenKey.name, posTween);
            posTweenHash.Add(iTweenKey.amount, amount);
            posTweenHash.Add(iTweenKey.islocal, true);
            posTweenHash.Add(iTweenKey.time, 5.0f);
            iTween.PunchPosition(model.gameObject, posTweenHash);

            rotTweenHash.Clear();
            rotTweenHash.Add(iTweenKey.name, rotTween);
            // Rotation punch of 25 degrees around the local y axis over 3 seconds.
            rotTweenHash.Add(iTweenKey.y, 25.0f);
            rotTweenHash.Add(iTweenKey.islocal, true);
            rotTweenHash.Add(iTweenKey.time, 3.0f);
            iTween.PunchRotation(model.gameObject, rotTweenHash);
        }

        void StopTween()
        {
            iTween.StopByName(posTween);
            iTween.StopByName(rotTween);
        }

        void CreateGeom()
        {
            // Needs account already set; without a vehicle flyweight the companion is released.
            // For model "M" the path is "Vehicle/Player/M/M.prefab", loaded asynchronously into
            // OnGeomLoaded.
            Vehicle vehicle = Vehicle.Extract(account);

            stock.type = Define.Car.Friend;
            stock.VehicleGid = vehicle.stock.GID;
            stock.iFlyweight = Content.Flyweight.Vehicle.Extract(account);
            if (null == stock.iFlyweight)
            {
                Release();
                return;
            }

            Content.Flyweight.Vehicle info = stock.iFlyweight as Content.Flyweight.Vehicle;
            string id = info.Model;
            string path = string.Format("Vehicle/Player/{0}/{1}.prefab", info.Model, info.Model);
            assetRequest.AsyncLoadAsset(id, path, OnGeomLoaded);
        }

        void SetDecoration(Vehicle vehicle)
        {
            // Returns when the item bag singleton doesn't exist; otherwise the bagged items for
            // this vehicle GID are applied to it.
            if (null == RALNEZO.Content.Instance.Bag.MultiPlayerItem.Inst)
                return;

            RALNEZO.Content.Instance.Bag.MultiPlayerItem.Inst.Apply(vehicle.stock.GID, vehicle);
        }

        void SetDecal(GameObject go, Texture tex)
        {
            // Only materials using this shader and exposing _Decal get the texture; null slots and
            // other shaders are skipped.
            string shaderName = "DC/Vehicle/PlayerCompactNoGlow";
            if (!go.HasShader(shaderName))
                return;

            Material[] materals = MaterialHelper.Gets(go.GetComponent<Renderer>(), string.Empty);
            foreach (Material mat in materals)
            {
                if (null == mat)
                    continue;

                if (mat.shader.name != shaderName)
                    continue;

                if (!mat.HasProperty("_Decal"))
                    continue;

                mat.SetTexture("_Decal", tex);
            }
        }

        void SetDecalColor(GameObject go, Content.Flyweight.Item.AttributeEx attriEx)
        {
            string shaderName = "DC/Vehicle/PlayerCompactNoGlow";
            if (!go.HasShader(shaderName))
                return;

            // Green is used when the attribute is not a Decal.
            Color color = Color.green;
            if (attriEx is Content.Flyweight.ItemAttrib.Decal)
            {
                Content.Flyweight.ItemAttrib.Decal attri = attriEx as Content.Flyweight.ItemAttrib.Decal;

                color = attri.color;
            }

            Material[] materals = MaterialHelper.Gets(go.GetComponent<Renderer>(), string.Empty);
            foreach (Material mat in materals)
            {
                if (null == mat)
                    continue;

                if (mat.shader.name != shaderName)
                    continue;

                if (mat.HasProperty("_DecalColor"))
                {
                    mat.SetColor("_DecalColor", color);
                }
            }
        }

        void SetPaint(GameObject go, Content.Flyweight.Item.AttributeEx attriEx)
        {
            string shaderName = "DC/Vehicle/PlayerCompactNoGlow";
            if (!go.HasShader(shaderName))
                return;

            // Magenta is used when the attribute is not a Paint.
            Color color = Color.magenta;
            Content.Flyweight.ItemAttrib.Paint attri = attriEx as Content.Flyweight.ItemAttrib.Paint;
            if (attri != null)
            {
                color = attri.color;
            }

            Material[] materals = MaterialHelper.Gets(go.GetComponent<Renderer>(), string.Empty);
            foreach (Material mat in materals)
            {
                if (null == mat)
                    continue;

                if (mat.shader.name != shaderName)
                    continue;

                if (!mat.HasProperty("_Color"))
                    continue;

                mat.SetColor("_Color", color);
            }
        }

        public void OnGeomLoaded(ref AssetRequest request)
        {
            // Runs when the car prefab has loaded: attaches it, loads the driver when the account
            // has character data, applies visual settings, then sets headlights from the current
            // weather and applies the bagged decorations.
            UnityEngine.Object obj = request.Asset;
            var geom = Instantiate(obj) as GameObject;

            // go attach
            SetGeomBody(geom);

            Content.Flyweight.Character charcaterInfo = Content.Flyweight.Character.Extract(account);
            if (null != charcaterInfo)
            {
                // SetDriver is called for each transform under this car.
                TransformEx.Recursive(transform, SetDriver);
            }

            // neon glow set
            CarVisualSetting.Inst.OnCreation(Define.Car.Friend, gameObject);

            OtherAccount info = account as OtherAccount;
            if (null == info)
                return;

            WeatherControl WC = WeatherControl.Inst;
            bool enable = WC.currentWeather.headlightInfo.stock.enable;
            SetHeadlight(enable);

            // async decal
            SetDecoration(info.vehicle);
        }

        public void SetGeomBody(GameObject geom)
        {
            // Requires Geometry/Body; the new body becomes its child, bounds are recomputed from
            // it, and ChangeCarBody receives weak references to this object and the Geometry
            // transform.
            Transform bodyTx = transform.Find("Geometry/Body");
            Evaluation.ASSERT(bodyTx);

            geom.SetParent(bodyTx);

            Utility.SetTriggerColliderRootAccessor(gameObject, geom);

            // bounds
            stock.UpdateBounds();

            // tx holder geom body
            ChangeCarBody evt = ChangeCarBody.Instance();
            evt.gameObjRef = new WeakReference(gameObject);
            evt.geomTxRef = new WeakReference(bodyTx.parent);
            evt.Execute();

            // destruction object
            AppearBody.Add(geom, gameObject, geom.transform, stock.iFlyweight.ID, false);
        }

        private void SetHeadlight(bool isHeadlight)
        {
            // headlight
            Content.Flyweight.Vehicle fvehicle = stock.iFlyweight as Content.Flyweight.Vehicle;
            // Instantiate appends "(Clone)" to the instance name, so for model "M" the path is
            // "Geometry/Body/M(Clone)/dm/items/HeadLight".
            Transform headlightTx = transform.Find(string.Format("Geometry/Body/{0}(Clone)/dm/items/HeadLight", fvehicle.Model));
            Evaluation.ASSERT(headlightTx);
            headlightTx.gameObject.SetActive(isHeadlight);
        }

        void SetDriver(GameObject go)
        {
            // Only objects whose name starts with "human" are treated as driver seats.
            if(go.name.IndexOf("human") != 0)
                return;

            Content.Flyweight.Character charcaterInfo = Content.Flyweight.Character.Extract(account);
            Evaluation.ASSERT(null != charcaterInfo, "[DC] CreateGeom의 콜스텍에서 호출하시오");
            
            // Without a driver name no driver model is loaded and driverSeat stays unchanged.
            if(charcaterInfo.Driver != null && charcaterInfo.Driver != string.Empty) 
            {
                driverSeat = go;
				
                string path = string.Format("Vehicle/Character/{0}/{1}.prefab"
                    , charcaterInfo.Driver, charcaterInfo.Driver);

                AssetRequest.Create().AsyncLoadAsset("Character", path, OnDriverLoaded);
            }


        }

        void OnDriverLoaded(ref AssetRequest request)
        {
            // Places the driver at the seat's origin with no rotation and then forgets the seat.
            UnityEngine.Object obj = request.Asset;
            Evaluation.ASSERT(null != obj);

            var go = Instantiate(obj) as GameObject;
            go.SetParent(driverSeat);
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            driverSeat = null;
        }
    }
}
