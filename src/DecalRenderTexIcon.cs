/*
 * Loads every decal texture in the decal ID pool once loading finishes. On a CreateDecal request
 * it adds one sticker child per decal placement, renders them through a dedicated camera into a
 * new 512x512 render texture, and passes that texture on in a DrawDecal event. Async load
 * callbacks fill the shared texture dictionary, keyed by texture name, and later lookups by decal
 * ID depend on those names. The prefab list and the destroy flag tie each render to its cleanup:
 * every render replaces the list, and the coroutine tears the stickers down only if its list is
 * still current.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RALNEZO.Content.Flyweight;
using System;


namespace RALNEZO
{
    public class DecalRenderTexIcon : MonoBehaviour, EventManager.IHandler
    {
        public enum DecalArea
        {
            Roof,
            Left,
            Right,
            Bumper,
            Trunk,
            All,
            Area
        }

        /// <summary>
        /// Holds the placements of the decal being composed; ComposeStickerLayer sets it and the
        /// sticker loop reads its positions.
        /// </summary>
        struct DecalInfo
        {
            public string decalID;
            public RALNEZO.Content.Flyweight.DecalInfo.DecalPos[] decalPos;
        }

        public GameObject root;
        public GameObject prefabTex;
        public Camera decalCam;

        List<GameObject> prefabList;
        DecalInfo decalInfo;
        /// <summary>
        /// Pixel rectangles in the 0-511 range for the decal regions, indexed by a placement's
        /// decalPart.
        /// </summary>
        DecalRect[] decalArea;
        AssetRequest assetRequest;
        /// <summary>
        /// Loaded decal textures keyed by texture name; the load callback fills it and
        /// ComposeStickerLayer reads it.
        /// </summary>
        Dictionary<string, Texture> decalDic;

        private bool isStart = false;
        /// <summary>
        /// DecalDestroyDecal does nothing while this is true, and each render sets it to false so
        /// the next cleanup removes its children.
        /// </summary>
        private bool isDestroyDecal;

        void Awake()
        {
            isStart = true;
            DecalIconInfoEvent.Register(this);
            Loading.Register(this);
            decalInfo = new DecalInfo();
            decalDic = new Dictionary<string, Texture>();
            SetDecalArea();
            // Starting as true keeps the first CreateDecal from destroying children before any
            // render has made them.
            isDestroyDecal = true;
        }

        void OnDestroy()
        {
            DecalIconInfoEvent.Unregister(this);
            Loading.Unregister(this);
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is Loading)
            {
                Loading castEvent = iEvent as Loading;
                if (castEvent.step == Loading.Step.Finished1)
                {
                    // Clearing the flag first means a repeated Finished1 event does not request
                    // the textures again.
                    if (isStart)
                    {
                        isStart = false;
                        LoadDecal();
                    }
                }
            }
            else if (iEvent is DecalIconInfoEvent)
            {
                DecalIconInfoEvent castEvent = iEvent as DecalIconInfoEvent;

                switch (castEvent.action)
                {
                    case Define.DecalInfoAction.CreateDecal:
                        {
                            // The root follows the request's active flag, and old stickers are
                            // cleared either way; an inactive request stops here.
                            root.SetActive(castEvent.active);
                            DestroyDecal();
                            if (!castEvent.active)
                                break;

                            // The event content is used only for its ID, and the pooled Vehicle
                            // found by that ID supplies the placements for the requested decal.
                            RALNEZO.Content.Flyweight.Vehicle indexObject = castEvent.iContent as Vehicle;
                            RALNEZO.Content.Flyweight.Vehicle vehicle;
                            if (RALNEZO.Content.Flyweight.Vehicle.POOL.Get(indexObject.ID, out vehicle))
                            {
                                ComposeStickerLayer(vehicle.DecalList[castEvent.decalID], castEvent.decalID, castEvent.carID);
                            }
                        }
                        break;
                }
            }
        }

        void LoadDecal()
        {
            var enumerator = DecalIDHelper.POOL.GetEnumerator();

            while (enumerator.MoveNext())
            {
                DecalIDHelper fwObject = (DecalIDHelper)enumerator.Current;

                string assetPath_Out;
                // Each pool entry's Name becomes a .bmp path under the Vehicle bundle; there is
                // one request per entry, and each completes in RenderDecal(ref AssetRequest).
                assetPath_Out = string.Format("Vehicle/Common/Raw/Textures/{0}.bmp", fwObject.Name);

                assetRequest = AssetRequest.Create();
                assetRequest.AsyncLoadAsset("Vehicle", assetPath_Out, this.RenderDecal);
            }
        }

        void RenderDecal(ref AssetRequest request)
        {
            // A failed load is logged and not stored, so the count below never reaches the pool
            // size and the completion message is never logged.
            if (null == request.Asset)
            {
                Dev.Log.Error("[RALNEZO] failed to find decal texture");
                return;
            }
            Texture tex = request.Asset as Texture;
            // The texture is keyed by its own name, which must match the decal ID used later;
            // Dictionary.Add throws if two loads yield the same name.
            decalDic.Add(tex.name, tex);

            if (decalDic.Count == DecalIDHelper.POOL.Count)
                Dev.Log.Warning("decal Loaded !");

        }

        void ComposeStickerLayer(RALNEZO.Content.Flyweight.DecalInfo.DecalPos[] pos, string decalId, string carID)
        {
            decalInfo.decalID = decalId;
            decalInfo.decalPos = pos;

            // The dictionary indexer throws KeyNotFoundException if this ID's texture has not
            // finished loading or was stored under a different name.
            Texture tex = decalDic[decalId];

            RenderDecal(tex, carID, decalId);
        }

        void DestroyDecal()
        {
            // Runs only when a render has created children since the last cleanup. Unity's Destroy
            // is deferred to the end of the frame, so the children still count until then.
            if (0 < this.gameObject.transform.childCount && !isDestroyDecal)
            {
                isDestroyDecal = true;
                foreach (Transform item in this.gameObject.transform)
                {
                    UnityEngine.Object.Destroy(item.gameObject);
                }
            }
        }

        void RenderDecal(Texture tex,string carID,string decalID)
        {
            isDestroyDecal = false;

            // A new list on each render lets an older coroutine detect that it has been
            // superseded.
            prefabList = new List<GameObject>();
            for (int i = 0; i < decalInfo.decalPos.Length; i++)
            {
                // The child has to exist first, because RenderDecal(DecalPos, int, Texture) reads
                // it from prefabList by index.
                prefabList.Add(NGUITools.AddChild(this.gameObject, prefabTex));
                RenderDecal(decalInfo.decalPos[i], i, tex);
            }

            StartCoroutine(RenderDecal(carID, decalID));
        }

        IEnumerator RenderDecal(string carID, string decalID)
        {
            RenderTexture rt;
            List<GameObject> ownList = prefabList;
            rt = new RenderTexture(512, 512, 24, RenderTextureFormat.ARGB32);
            rt.wrapMode = TextureWrapMode.Clamp;
            rt.filterMode = FilterMode.Bilinear;

            root.SetActive(true);

            // The camera's previous target is replaced with the new texture; Create allocates it
            // before Render draws the stickers into it immediately.
            RenderTexture decalTex = decalCam.targetTexture;
            {
                decalTex = rt;
                decalTex.Create();
                decalTex.useMipMap = false;
            }
            decalCam.targetTexture = decalTex;
            decalCam.Render();

            yield return null;
            yield return null;

            // Listeners get the render texture along with the decal and car IDs from the request.
            DecalIconInfoEvent evt = DecalIconInfoEvent.Instance();
            evt.action = Define.DecalInfoAction.DrawDecal;
            evt.decalRenTex = rt;
            evt.decalID = decalID;
            evt.carID = carID;
            evt.Execute();

            yield return null;

            // A newer request owns the stickers and the root now; it clears them itself.
            if (prefabList != ownList)
                yield break;

            // Only the current request hides the root and destroys its stickers; DestroyDecal acts
            // here because this render cleared isDestroyDecal.
            root.SetActive(false);

            prefabList.Clear();
            prefabList = null;
            rt = null;

            DestroyDecal();
        }


        void RenderDecal(RALNEZO.Content.Flyweight.DecalInfo.DecalPos decalPos, int num, Texture decalTex)
        {
            // Converts the area's pixel rectangle to 0-1 ratios and flips the vertical ones so
            // they count up from the bottom; 511 is the last pixel index of a 512-pixel span.
            DecalRect decalRatioRect = new DecalRect();

            decalRatioRect.decalLeft = decalArea[decalPos.decalPart].decalLeft / 511.0f;
            decalRatioRect.decalTop = (511.0f - decalArea[decalPos.decalPart].decalTop) / 511.0f;
            decalRatioRect.decalRight = decalArea[decalPos.decalPart].decalRight / 511.0f;
            decalRatioRect.decalBottom = (511.0f - decalArea[decalPos.decalPart].decalBottom) / 511.0f;

            // For an area with left 0, right 511, top 0 and bottom 511, the ratios are left 0, top
            // 1, right 1 and bottom 0, giving width 1, height 1 and viewport (0.5, 0.5).
            float decalRatioLeft = decalRatioRect.decalLeft;
            float decalRatioBottom = 1f - decalRatioRect.decalTop;
            float decalRatioWidth = decalRatioRect.decalRight - decalRatioRect.decalLeft;
            float decalRatioHeight = decalRatioRect.decalTop - decalRatioRect.decalBottom;

            GameObject tempObjec = prefabList[num];
            DecalPosition tempPos = tempObjec.GetComponent<DecalPosition>();
            tempPos.scale = new Vector2(decalPos.scale.x, decalPos.scale.y);
            // The viewport is the centre of the area, with y turned back to count from the top.
            tempPos.viewport = new Vector2(decalRatioWidth * 0.5f + decalRatioLeft, 1 - ((decalRatioHeight * 0.5f + decalRatioBottom)));

            // Translate ends up in pixels, and a placement translate of 0.5 means no offset; for
            // example, x 0.75 in an area 200 pixels wide gives 50.
            float decalWidth = decalArea[decalPos.decalPart].decalRight - decalArea[decalPos.decalPart].decalLeft;
            float decalHeight = decalArea[decalPos.decalPart].decalBottom - decalArea[decalPos.decalPart].decalTop;
            tempPos.translate = new Vector2((decalPos.translate.x - 0.5f) * decalWidth, (decalPos.translate.y - 0.5f) * decalHeight);

            tempPos.rotate = decalPos.rotation;

            // Only a flip value of exactly 1 counts as flipped; any other value becomes 0.
            float flipx = decalPos.flip.x == 1f ? 1f : 0f;
            float flipy = decalPos.flip.y == 1f ? 1f : 0f;
            tempPos.flip = new Vector2(flipx, flipy);
            tempPos.InitPos();

            UITexture texture = tempObjec.GetComponent<UITexture>();
            texture.mainTexture = decalTex;
            // The child is shown only after its position and texture have been set.
            tempObjec.SetActive(true);

        }

        void SetDecalArea()
        {
            // There are six entries, so a placement's decalPart must be between 0 and 5.
            decalArea = new DecalRect[6];
            decalArea[0] = new DecalRect(68f, 436f, 149f, 362f);
            decalArea[1] = new DecalRect(0f, 511f, 363f, 511f);
            decalArea[2] = new DecalRect(0f, 511f, 0f, 148f);
            decalArea[3] = new DecalRect(0f, 67f, 149f, 362f);
            decalArea[4] = new DecalRect(437f, 511f, 149f, 362f);
            decalArea[5] = new DecalRect(0f, 511f, 0f, 511f);
        }
    }


} // namespace RALNEZO
