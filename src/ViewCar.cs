/*
 * Shows one vehicle model for the lobby and garage screens and reports when it is fully dressed.
 * Handlers in OnEvent choose the content to show and call CreateCar, which either keeps the
 * current model when the flyweight ID matches or destroys it and loads a prefab asynchronously
 * into OnVehicleLoaded. SetDecoration then sets the waiting flags and sends paint, decal, light
 * and muffler events that this component also receives. Each of those handlers applies materials
 * and clears its flag. CheckCompletionAndNotify sends CarModelCompleted once a target is set and
 * every counted flag is clear. Drag, camera, outline and pause-resume decal handling all act on
 * the same current model.
 */
using System;
using UnityEngine;
using RALNEZO;

namespace RALNEZO {
    public class ViewCar : DCLobbyMonoLate, EventManager.IHandler {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so it refers to a live instance only while one
        /// exists.
        /// </summary>
        public static ViewCar Inst;

        #region waiting for async
        /// <summary>
        /// Tracks which parts of the current model are still pending. A notice is owed only while
        /// target is non-null.
        /// </summary>
        public struct WaitingVehicleCreation {
            public IContent target;
            public bool mesh;
            public bool decal;
            public bool paint;
            public bool light;
            public bool muffler;

            /// <summary>
            /// Starts a new wait for newTarget with nothing pending. Callers then set the flags
            /// they expect to be cleared later.
            /// </summary>
            public void Init(IContent newTarget) {
                target = newTarget;
                mesh = false;
                paint = false;
                decal = false;
                light = false;
                muffler = false;
            }

            /// <summary>
            /// Only mesh, paint, decal and light count toward idle; the muffler flag doesn't hold
            /// back the notice.
            /// </summary>
            public bool IsIdle() {
                return !(mesh || paint || decal || light);
            }
        };
        #endregion

        /// <summary>
        /// The instantiated model, parented under this transform by SetCarPositionAndScale. It is
        /// null before the first load and after the model is destroyed.
        /// </summary>
        private GameObject curVehicleGo;
        /// <summary>
        /// Either a flyweight preview or an owned instance; the two properties below read it in
        /// each form.
        /// </summary>
        private IContent mViewingVehicle;
        /// <summary>
        /// Selects the camera culling mask and whether the model is scaled up for the lobby main
        /// page.
        /// </summary>
        private Define.AbilityPage page;

        private Camera garageCam;
        /// <summary>
        /// A struct held as a field, so the flag writes below change it in place.
        /// </summary>
        public WaitingVehicleCreation waiting;
        AssetRequest assetRequest = AssetRequest.Create();
        private bool isVehicleDragging;
        /// <summary>
        /// True while a CreateDecal request is outstanding; DrawDecal replies are ignored while it
        /// is false.
        /// </summary>
        private bool isCreateDecal = false;
        /// <summary>
        /// Name of the decal texture last read from the model by GetDecalID, or empty when none was
        /// found.
        /// </summary>
        private string equipDecalID = string.Empty;

        /// <summary>
        /// Instance vehicles resolve through their stock flyweight; any other content type yields
        /// null.
        /// </summary>
        public RALNEZO.Content.Flyweight.Vehicle viewingFly {
            get {
                if (mViewingVehicle == null) {
                    return null;
                }

                if (mViewingVehicle is RALNEZO.Content.Instance.Vehicle) {
                    return (mViewingVehicle as RALNEZO.Content.Instance.Vehicle)?.stock.flyweight;
                } else {
                    return mViewingVehicle as RALNEZO.Content.Flyweight.Vehicle;
                }
            }
        }
        /// <summary>
        /// Null while a flyweight preview is shown.
        /// </summary>
        public RALNEZO.Content.Instance.Vehicle viewingInst {
            get {
                return mViewingVehicle as RALNEZO.Content.Instance.Vehicle;
            }
        }

        /// <summary>
        /// Registers for the same eight event types that OnDestroy unregisters. The garage camera
        /// comes from a child named GarageCamera.
        /// </summary>
        void Awake() {
            Inst = this;
            garageCam = transform.FindChild("GarageCamera").camera;
            waiting.Init(null);
            SceneLoadCompleted.Register(this);
            GarageInfoEvent.Register(this);
            GarageButtonEvent.Register(this);
            FullScreenEvent.Register(this);
            Update3DView.Register(this);
            SetDecorationEvent.Register(this);
            DecalInfoEvent.Register(this);
            ConsoleEvent.Register(this);
        }
        /// <summary>
        /// Only chooses the lobby page when the account owns a vehicle; no model is created here.
        /// </summary>
        protected override void DcStart() {
            IContent content = RALNEZO.Content.Instance.MyAccount.Inst.vehicle;
            if (null != content) {
                page = Define.AbilityPage.LobbyMainVehicle;
            }
        }
        void OnDestroy() {
            SceneLoadCompleted.Unregister(this);
            Update3DView.Unregister(this);
            GarageInfoEvent.Unregister(this);
            GarageButtonEvent.Unregister(this);
            FullScreenEvent.Unregister(this);
            SetDecorationEvent.Unregister(this);
            DecalInfoEvent.Unregister(this);
            ConsoleEvent.Unregister(this);

            Inst = null;
            curVehicleGo = null;
            mViewingVehicle = null;
        }
        void Update() {
        }
        /// <summary>
        /// Most branches match the exact runtime type. ConsoleEvent and DecalInfoEvent are matched
        /// with is, so subclasses of those two also land in their branches.
        /// </summary>
        public void OnEvent(IEvent iEvent) {
            Type type = iEvent.GetType();
            if (typeof(GarageButtonEvent) == type) {
                GarageButtonEvent gbe = iEvent as GarageButtonEvent;
                switch (gbe.action) {
                    // Closing the garage returns to the account's own vehicle on the lobby page.
                    case Define.GarageAction.ClosePanel:
                        IContent content = RALNEZO.Content.Instance.MyAccount.Inst.vehicle;
                        page = Define.AbilityPage.LobbyMainVehicle;
                        CreateCar(content);
                        break;
                    // A preview shows the button's content on the garage page.
                    case Define.GarageAction.PreviewVehicle:
                        page = Define.AbilityPage.GarageVehicle;
                        CreateCar(gbe.iConent);
                        break;
                }
            } else if (typeof(GarageInfoEvent) == type) {
                GarageInfoEvent gie = iEvent as GarageInfoEvent;
                // Other GarageInfoEvent actions are ignored.
                if (gie.action == Define.GarageInfoEvent.CreateVehicle) {
                    IContent content = gie.content;
                    page = gie.page;
                    CreateCar(content);
                }
            } else if (typeof(Update3DView) == type) {
                Update3DView update = iEvent as Update3DView;
                page = update.page;
                Layers layers = MonoSingletonUndying<Layers>.Inst;
                garageCam.cullingMask = 0;

                // Only the garage page adds the garage scenery layers to the player layers.
                if (page == Define.AbilityPage.GarageVehicle) {
                    garageCam.cullingMask = layers.playerMask | layers.Garage3DMask;
                } else {
                    garageCam.cullingMask = layers.playerMask;
                }
                // The camera draws into a pooled texture shown in the sender's widget; the
                // widget's previous one goes back to the pool first.
                Utility.ReleaseInnerTexture(update.uiTexture, update.user);
                RTCamera.Inst.Draw(update.uiTexture, update.user);

            } else if (typeof(FullScreenEvent) == type) {
                FullScreenEvent fse = iEvent as FullScreenEvent;
                // A horizontal drag yaws the model. A vertical drag pitches the camera around the
                // model, but only while FullScreenViewer reports it is enabled.
                if (fse.action == Define.FullScreenAction.Dragging) {
                    isVehicleDragging = true;
                    if (null != curVehicleGo) {
                        Vector3 vehicleRotation = curVehicleGo.transform.eulerAngles;
                        vehicleRotation.y += fse.rotDeltaH;
                        curVehicleGo.transform.eulerAngles = vehicleRotation;
                        if (FullScreenViewer.IsEnable()) {
                            RTCamera.Inst.Pitch(curVehicleGo.transform.position, fse.rotDeltaV);
                        }
                    }
                } else if (fse.action == Define.FullScreenAction.StartDrag) {
                    isVehicleDragging = true;
                } else if (fse.action == Define.FullScreenAction.EndDrag) {
                    isVehicleDragging = false;
                } else if (fse.action == Define.FullScreenAction.CharacterPanelOpen) {
                    FullScreenViewer.Create(fse.characterFly);
                } else if (fse.action == Define.FullScreenAction.CharacterPanelClose) {
                    FullScreenViewer.ForceClose();
                } else if (fse.action == Define.FullScreenAction.CarPanelClose ||
                   fse.action == Define.FullScreenAction.CarPanelOpen) {
                    // Opening or closing the car panel resets the model to zero rotation.
                    if (null != curVehicleGo) {
                        curVehicleGo.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    }
                }
            } else if (iEvent is ConsoleEvent) {
                ConsoleEvent consoleEvent = iEvent as ConsoleEvent;
                // The out command passes args[0] to SetOutline for each object
                // GameObjectEx.Recursive visits under the model.
                if ("out" == consoleEvent.command) {
                    GameObjectEx.Recursive(curVehicleGo, consoleEvent.args[0], SetOutline);
                }
            }else if(iEvent is DecalInfoEvent)
            {
                DecalInfoEvent decalEvent = iEvent as DecalInfoEvent;
                if(decalEvent.action==Define.DecalInfoAction.DrawDecal)
                {
                    // A reply for another vehicle is dropped. So is a reply that arrives with no
                    // request outstanding, for example after a null decal reset.
                    if(decalEvent.iContent != viewingFly || !isCreateDecal )
                    {
                        return;
                    }
                    isCreateDecal = false;
                    // Applying the rendered texture clears waiting.decal, so the notice may fire
                    // next.
                    GameObjectEx.Recursive(curVehicleGo, decalEvent.decalRenTex, SetDecal);
                    CheckCompletionAndNotify();
                }
            }else if (typeof(SetDecorationEvent) == type) {
                SetDecorationEvent sde = iEvent as SetDecorationEvent;
                // Events for content other than the current flyweight, or that arrive before a
                // model exists, are ignored.
                if (sde.iContent != viewingFly || null == curVehicleGo) {
                    return;
                }

                switch (sde.action) {
                    case Define.SetDecorationAction.CarDecal:
                        // A missing decal attribute means removal. isCreateDecal is cleared so
                        // that a late DrawDecal reply can't put the old decal back.
                        if (sde.attribDecal == null) {
                            isCreateDecal = false;
                            GameObjectEx.Recursive(curVehicleGo, (Texture)null, SetDecal);
                            CheckCompletionAndNotify();
                            break;
                        }
                        // Reads the texture name currently bound to _Decal. When it matches the
                        // requested ItemTexture, no new decal is rendered and only the decal flag
                        // is cleared.
                        equipDecalID=string.Empty;
                        GameObjectEx.Recursive(curVehicleGo, GetDecalID);
                        if(string.Empty != equipDecalID && sde.attribDecal.ItemTexture== equipDecalID && sde.iContent == viewingFly)
                        {
                            waiting.decal = false;
                            break;
                        }
                        // Otherwise a decal is requested; its texture arrives later as the
                        // DrawDecal event handled above.
                        isCreateDecal = true;

                        DecalInfoEvent dataEvent = DecalInfoEvent.Instance();
                        dataEvent.action = Define.DecalInfoAction.CreateDecal;
                        dataEvent.active = true;
                        dataEvent.decalID = sde.attribDecal.ItemTexture;
                        dataEvent.iContent = viewingFly;
                        dataEvent.vehicleGID = 1;
                        dataEvent.Execute();
                        break;
                    case Define.SetDecorationAction.CarDecalColor:
                            // SetDecalColor falls back to green when the attribute is null or
                            // isn't a decal.
                            GameObjectEx.Recursive(curVehicleGo, (RALNEZO.Content.Flyweight.Item.AttributeEx)sde.attribDecal, SetDecalColor);
                            break;
                    case Define.SetDecorationAction.CarLight:
                        waiting.light = false;
                        // With no light attribute, the invisible color is used.
                        Color color = Consts.invisible;
                        RALNEZO.Content.Flyweight.ItemAttrib.Light attrib = sde.attribLight;
                        if (attrib != null) {
                            color = attrib.color;
                        }

                        // The controller is added on demand, but only owned instances open it,
                        // using their stock GID. Previews get no neon opened.
                        NeonController ctrl = curVehicleGo.GetComponent<NeonController>();
                        if (null == ctrl) {
                            ctrl = curVehicleGo.AddComponent<NeonController>();
                        }
                        RALNEZO.Content.Instance.Vehicle vehicleInst = mViewingVehicle as RALNEZO.Content.Instance.Vehicle;
                        if (null != vehicleInst && null != ctrl) {
                            ctrl.Open(vehicleInst.stock.GID, color);
                        }
                        CheckCompletionAndNotify();
                        break;
                    case Define.SetDecorationAction.CarPaint:
                            // A null paint resets the color to white in SetPaint. Both branches
                            // clear waiting.paint through SetPaint and then check completion.
                            if (sde.attribPaint == null) {
                                GameObjectEx.Recursive(curVehicleGo, (RALNEZO.Content.Flyweight.Item.AttributeEx)null, SetPaint);
                                CheckCompletionAndNotify();
                                break;
                            }
                            GameObjectEx.Recursive(curVehicleGo, (RALNEZO.Content.Flyweight.Item.AttributeEx)sde.attribPaint, SetPaint);
                            CheckCompletionAndNotify();
                            break;
                }
            } else if (typeof(SceneLoadCompleted) == type) {
                SceneLoadCompleted other = iEvent as SceneLoadCompleted;
                // When loading finishes and nothing is shown yet, only the page is chosen.
                if (other.step == Loading.Step.Finished0 && mViewingVehicle == null) {
                    IContent content = RALNEZO.Content.Instance.MyAccount.Inst.vehicle;
                    if (null != content) {
                        page = Define.AbilityPage.LobbyMainVehicle;
                    }
                }
            }
        }
        /// <summary>
        /// On resume, re-requests the decal last read from the model, and sets isCreateDecal so the
        /// DrawDecal reply gets through. Nothing happens on pause, with no vehicle shown, or when
        /// no decal name was recorded.
        /// </summary>
        void OnApplicationPause(bool paused) {
            if(paused) {
                return;
            }
            if(null == viewingFly || string.Empty == equipDecalID) {
                return;
            }

            DecalInfoEvent dataEvent = DecalInfoEvent.Instance();
            dataEvent.action = Define.DecalInfoAction.CreateDecal;
            dataEvent.active = true;
            dataEvent.decalID = equipDecalID;
            dataEvent.iContent = viewingFly;
            dataEvent.vehicleGID = 1;
            isCreateDecal = true;
            dataEvent.Execute();
        }

        /// <summary>
        /// Skips objects that Utility.HasShader rejects and materials using other shaders.
        /// float.Parse throws FormatException when the argument isn't a number.
        /// </summary>
        void SetOutline(GameObject go, string value) {
            string shaderName = "DC/Vehicle/PlayerCompactNoGlow";
            if (!Utility.HasShader(go, shaderName)) {
                return;
            }
            float width = float.Parse(value);
            Material[] materials = MaterialHelper.Gets(go.renderer, String.Empty);
            foreach (Material material in materials) {
                if (null == material) {
                    continue;
                }
                if (material.shader.name != shaderName) {
                    continue;
                }
                if (material.HasProperty("_Color")) {
                    material.SetFloat("_Outline", width);
                }
            }
        }
        /// <summary>
        /// Writes the paint color to _Color on vehicle shader materials; a null or non-paint
        /// attribute gives white. Any visited object that passes the shader check clears
        /// waiting.paint.
        /// </summary>
        void SetPaint(GameObject go, RALNEZO.Content.Flyweight.Item.AttributeEx attriEx) {
            string shaderName = "DC/Vehicle/PlayerCompactNoGlow";
            if (!Utility.HasShader(go, shaderName)) {
                return;
            }

            Color color = Color.white;
            if (attriEx is RALNEZO.Content.Flyweight.ItemAttrib.Paint) {
                RALNEZO.Content.Flyweight.ItemAttrib.Paint paint = attriEx as RALNEZO.Content.Flyweight.ItemAttrib.Paint;
                color = paint.color;
            }

            Material[] materials = MaterialHelper.Gets(go.renderer, String.Empty);
            foreach (Material material in materials) {
                if (null == material) {
                    continue;
                }
                if (material.shader.name != shaderName) {
                    continue;
                }
                if (material.HasProperty("_Color")) {
                    material.SetColor("_Color", color);
                }
            }
            waiting.paint = false;
        }

        /// <summary>
        /// Sets _DecalColor on vehicle shader materials and leaves the waiting flags alone.
        /// </summary>
        void SetDecalColor(GameObject go, RALNEZO.Content.Flyweight.Item.AttributeEx attriEx) {
            string shaderName = "DC/Vehicle/PlayerCompactNoGlow";
            if (!Utility.HasShader(go, shaderName)) {
                return;
            }

            Color color = Color.green;
            if (attriEx is RALNEZO.Content.Flyweight.ItemAttrib.Decal) {
                RALNEZO.Content.Flyweight.ItemAttrib.Decal decal = attriEx as RALNEZO.Content.Flyweight.ItemAttrib.Decal;
                color = decal.color;
            }

            Material[] materials = MaterialHelper.Gets(go.GetComponent<Renderer>(), String.Empty);
            foreach (Material material in materials) {
                if (null == material) {
                    continue;
                }
                if (material.shader.name != shaderName) {
                    continue;
                }
                if (material.HasProperty("_DecalColor")) {
                    material.SetColor("_DecalColor", color);
                }
            }
        }

        /// <summary>
        /// Binds tex to _Decal, and a null tex removes the decal. Objects that pass the shader
        /// check then clear waiting.decal.
        /// </summary>
        void SetDecal(GameObject go, Texture tex) {
            string shaderName = "DC/Vehicle/PlayerCompactNoGlow";
            if (!Utility.HasShader(go, shaderName)) {
                return;
            }

            Material[] materials = MaterialHelper.Gets(go.GetComponent<Renderer>(), String.Empty);
            foreach (Material material in materials) {
                if (null == material||material.shader.name!= shaderName) {
                    continue;
                }
                if (material.HasProperty("_Decal")) {
                    material.SetTexture("_Decal", tex);
                }
            }
            waiting.decal = false;
        }

        /// <summary>
        /// Fills equipDecalID with the name of the _Decal texture. When several materials have one,
        /// the last visited wins; when none do, the value the caller set is kept.
        /// </summary>
        void GetDecalID(GameObject go)
        {
            string shaderName = "DC/Vehicle/PlayerCompactNoGlow";
            if (!Utility.HasShader(go, shaderName))
            {
                return;
            }

            Material[] materials = MaterialHelper.Gets(go.GetComponent<Renderer>(), String.Empty);
            foreach (Material material in materials)
            {
                if (null == material || material.shader.name != shaderName)
                {
                    continue;
                }
                if (material.HasProperty("_Decal") && null!=material.GetTexture("_Decal"))
                {
                    equipDecalID = material.GetTexture("_Decal").name;
                }
            }
        }
        /// <summary>
        /// Fires once per wait, because target is nulled before notifying. Example: after a load
        /// with paint and decal pending, clearing paint leaves decal set, so nothing is sent. The
        /// later DrawDecal clears decal, and this then sends CarModelCompleted.
        /// </summary>
        public void CheckCompletionAndNotify() {
            if (null != waiting.target && waiting.IsIdle()) {
                waiting.target = null;
                Notify(mViewingVehicle);
            }
        }

        /// <summary>
        /// The model may be null, as when CreateCar gets null content after destroying the old
        /// model.
        /// </summary>
        void Notify(IContent iContent) {
            CarModelCompleted evt = CarModelCompleted.Instance();
            evt.vehicle = iContent;
            evt.go = curVehicleGo;
            evt.Execute();
        }

        /// <summary>
        /// Previews get four reset events with null attributes and no waiting flags are set on that
        /// path. One event object is reused, so fields set by earlier sends stay on it.
        /// </summary>
        void SetDecoration(RALNEZO.Content.Instance.Vehicle vehicleInst) {
            if (vehicleInst == null) {
                SetDecorationEvent evt = SetDecorationEvent.Instance();
                evt.action = Define.SetDecorationAction.CarPaint;
                evt.attribPaint = null;
                evt.iContent = viewingFly;
                evt.Execute();

                evt.action = Define.SetDecorationAction.CarDecal;
                evt.attribDecal = null;
                evt.iContent = viewingFly;
                evt.Execute();

                evt.action = Define.SetDecorationAction.CarLight;
                evt.attribLight = null;
                evt.iContent = viewingFly;
                evt.Execute();

                evt.action = Define.SetDecorationAction.CarMuffler;
                evt.attribBoost = null;
                evt.iContent = viewingFly;
                evt.Execute();
                return;
            }

            // for waiting CarModelCompleted....
            if (null != RALNEZO.Content.Instance.Bag.Item.Inst) {
                // Without the item bag, nothing is applied and no notice is sent from here.
                // Otherwise a flag starts true when the vehicle has that part, and stays set until
                // the matching handler clears it.
                waiting.paint = (null != vehicleInst.GetParts(RALNEZO.Content.Instance.Bag.Item.Paint.Type.Paint));
                waiting.decal = (null != vehicleInst.GetParts(RALNEZO.Content.Instance.Bag.Item.Paint.Type.Decal));
                waiting.light = (null != vehicleInst.GetParts(RALNEZO.Content.Instance.Bag.Item.Paint.Type.Light));
                waiting.muffler = (null != vehicleInst.GetParts(RALNEZO.Content.Instance.Bag.Item.Paint.Type.Muffler));

                SetDecorationEvent evt = SetDecorationEvent.Instance();
                // A missing part is marked pending and reset with a null attribute, so its handler
                // clears the flag again.
                if (!waiting.paint) {
                    waiting.paint = true;
                    evt.action = Define.SetDecorationAction.CarPaint;
                    evt.attribPaint = null;
                    evt.iContent = viewingFly;
                    evt.Execute();
                }
                if (!waiting.decal) {
                    waiting.decal = true;
                    evt.action = Define.SetDecorationAction.CarDecal;
                    evt.attribDecal = null;
                    evt.iContent = viewingFly;
                    evt.Execute();
                }
                if (!waiting.light) {
                    waiting.light = true;
                    evt.action = Define.SetDecorationAction.CarLight;
                    evt.attribLight = null;
                    evt.iContent = viewingFly;
                    evt.Execute();
                }
                if (!waiting.muffler) {
                    waiting.muffler = true;
                    evt.action = Define.SetDecorationAction.CarMuffler;
                    evt.attribBoost = null;
                    evt.iContent = viewingFly;
                    evt.Execute();
                }
                long viewingGID = vehicleInst.stock.GID;
                bool matched = false;
                // A GID found in Bag.Vehicle applies items from Bag.Item; any other GID uses
                // MultiPlayerItem.
                foreach (var vitem in RALNEZO.Content.Instance.Bag.Vehicle.Inst) {
                    if (vitem.stock.GID == viewingGID) {
                        matched = true;
                        RALNEZO.Content.Instance.Bag.Item.Inst.Apply(viewingGID, viewingFly);
                    }
                }
                if (!matched) {
                    RALNEZO.Content.Instance.Bag.MultiPlayerItem.Inst.Apply(viewingGID, viewingFly);
                }

                CheckCompletionAndNotify();
            }
        }

        /// <summary>
        /// Returns null for content that is neither vehicle form.
        /// </summary>
        RALNEZO.Content.Flyweight.Vehicle ConvertVehicleFly(IContent content) {
            RALNEZO.Content.Flyweight.Vehicle vehicleFly = null;
            if (content is RALNEZO.Content.Flyweight.Vehicle) {
                vehicleFly = content as RALNEZO.Content.Flyweight.Vehicle;
            } else if (content is RALNEZO.Content.Instance.Vehicle) {
                RALNEZO.Content.Instance.Vehicle vehicleInst = content as RALNEZO.Content.Instance.Vehicle;
                vehicleFly = vehicleInst.stock.flyweight;
            }
            return vehicleFly;
        }
        RALNEZO.Content.Instance.Vehicle ConvertVehicleInst(IContent content) {
            if (content is RALNEZO.Content.Instance.Vehicle) {
                return content as RALNEZO.Content.Instance.Vehicle;
            }
            return null;
        }

        /// <summary>
        /// A matching flyweight ID keeps the loaded model: the content is swapped, the wait
        /// restarts with no mesh pending, and decorations are applied again. Example: showing the
        /// owned instance of the model being previewed reuses the mesh and only restyles it.
        /// </summary>
        bool CheckIdenticalCar(IContent content) {
            if (content == null || mViewingVehicle == null) {
                return false;
            }
            RALNEZO.Content.Flyweight.Vehicle fromContent = ConvertVehicleFly(mViewingVehicle);
            RALNEZO.Content.Flyweight.Vehicle toContent = ConvertVehicleFly(content);
            if (fromContent.ID.CompareTo(toContent.ID) == 0) {
                mViewingVehicle = content;
                waiting.Init(toContent);
                waiting.mesh = false;
                RALNEZO.Content.Instance.Vehicle vehicleInst = ConvertVehicleInst(content);
                SetDecoration(vehicleInst);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 차랑이 없으면 만들고, 생성되면 CarModelCompleted 통지
        /// </summary>
        void CreateCar(IContent content) {
            // When this debug property is present, no vehicle is drawn and no notice is sent.
            if (BinaryProperty.Has("DontDrawVehicleOnLobby")) {
                return;
            }
            // A reused model is only repositioned and rescaled for the current page.
            if (CheckIdenticalCar(content)) {
                if (null != curVehicleGo) {
                    SetCarPositionAndScale(curVehicleGo);
                }
                return;
            }

            // destroy current
            if (null != curVehicleGo) {
                // CarRotationEvent is sent before the old model goes away.
                CarRotationEvent evt = CarRotationEvent.Instance();
                evt.Execute();

                // Detaching and deactivating hide the old model at once, because Destroy only
                // takes effect at the end of the frame.
                curVehicleGo.transform.parent = null;
                curVehicleGo.SetActive(false);
                UnityEngine.Object.Destroy(curVehicleGo);
                curVehicleGo = null;
            }

            // vehicle customization ------------------------------------
            RALNEZO.Content.Flyweight.Vehicle vehicleFly = null;
            mViewingVehicle = content;
            // Null content leaves no model and sends the notice with null right away.
            if (mViewingVehicle == null) {
                Notify(mViewingVehicle);
                return;
            }

            if (mViewingVehicle is RALNEZO.Content.Flyweight.Vehicle) {
                vehicleFly = mViewingVehicle as RALNEZO.Content.Flyweight.Vehicle;
            } else if (mViewingVehicle is RALNEZO.Content.Instance.Vehicle) {
                RALNEZO.Content.Instance.Vehicle vehicleInst = mViewingVehicle as RALNEZO.Content.Instance.Vehicle;
                vehicleFly = vehicleInst.stock.flyweight;
            } else {
                // Unknown content types assert and still send the notice.
                Evaluation.ASSERT(false);
                Notify(mViewingVehicle);
                return;
            }

            if (vehicleFly != null) {
                // The wait starts with only the mesh pending. For model M the prefab path is
                // Vehicle/Player/M/M.prefab, and M is also passed as the first argument.
                waiting.Init(vehicleFly);
                waiting.mesh = true;
                string path = string.Format(
                    "Vehicle/Player/{0}/{1}.prefab",
                    vehicleFly.Model, vehicleFly.Model
                );
                assetRequest.AsyncLoadAsset(
                    vehicleFly.Model,
                    path,
                    OnVehicleLoaded
                );
            } else {
                // Reached only when an instance's stock has no flyweight.
                Dev.Log.Warning("vehicleInst is Null");
            }
        }

        /// <summary>
        /// Uniform scale comes from LobbyScale and is multiplied by 1.1 on the lobby main page, so
        /// LobbyScale 0.8 gives 0.88. World position is set before parenting, and the parent setter
        /// keeps that world position. The object then becomes curVehicleGo and is activated.
        /// </summary>
        void SetCarPositionAndScale(GameObject bodyObj) {
            var flyweight = RALNEZO.Content.Flyweight.Vehicle.Extract(mViewingVehicle);

            Vector3 newScale = Vector3.one;
            if (flyweight != null) {
                newScale.x = flyweight.LobbyScale;
                newScale.y = flyweight.LobbyScale;
                newScale.z = flyweight.LobbyScale;
            }
            if (page == Define.AbilityPage.LobbyMainVehicle) {
                newScale *= 1.1f;
            }
            bodyObj.transform.localScale = newScale;
            bodyObj.transform.position = new Vector3(20f, 0f, 0f);
            bodyObj.transform.localRotation = Quaternion.AngleAxis(0f, new Vector3(0f, 1f, 0f));
            bodyObj.transform.parent = transform;
            curVehicleGo = bodyObj;
            curVehicleGo.SetActive(true);
        }

        /// <summary>
        /// The mesh flag is cleared first, even when the load failed. On failure the method returns
        /// with no model and no notice.
        /// </summary>
        public void OnVehicleLoaded(ref AssetRequest request) {
            waiting.mesh = false;

            if (null == request.Asset) {
                Dev.Log.Error("[DC] failed to find vehicle prefab");
                return;
            }
            var bodyObj = GameObject.Instantiate(request.Asset) as GameObject;
            // Process forces full default alpha on each visited object.
            GameObjectEx.Recursive(bodyObj, Process);
            CarVisualSetting.Inst.OnCreation(Define.Car.Player, bodyObj);
            SetCarPositionAndScale(bodyObj);

            // The CarLight handler also adds this controller on demand.
            if (null == curVehicleGo.GetComponent<NeonController>()) {
                curVehicleGo.AddComponent<NeonController>();
            }

            // The shadow body is skipped only when the debug key is present and quality isn't
            // High.
            if (!BinaryProperty.debugVars.ContainsKey("DontDrawVehicleShadowOnLobby") || GameStartingInfo.quality == Define.Quality.High) {
                AppearBody.Add(bodyObj, gameObject, bodyObj.transform, viewingFly.ID, true);
            }

            // Flyweight-only previews get the reset styling pass, which also sends the notice.
            if (mViewingVehicle is RALNEZO.Content.Instance.Vehicle) {
                RALNEZO.Content.Instance.Vehicle vehicleInst = mViewingVehicle as RALNEZO.Content.Instance.Vehicle;
                SetDecoration(vehicleInst);
            } else {
                SetDecoration(null);
            }
        }

        /// <summary>
        /// Sets _DefaultAlpha on the material that MaterialHelper.Get returns for the renderer;
        /// objects without a renderer are skipped.
        /// </summary>
        public void Process(GameObject go) {
            Renderer render = go.renderer;
            if (null != render) {
                MaterialHelper.Get(render, string.Empty).SetFloat("_DefaultAlpha", 1.0f);
            }
        }
    }
}
