/*
 * Builds a pool of per-car decal data from the DecalInfo table in two passes. Load takes one CSV
 * row at a time and groups rows through the shared parse fields. A header row carries carId,
 * decalId and stickerCount, and the rows after it leave carId empty. Each row adds one DecalPos to
 * an array, which is kept in templist under the raw car ID. Link then rebuilds each entry in list
 * under the names from DecalCarIDHelper and DecalIDHelper, and lookups, enumeration and disposal
 * all use list.
 */
namespace RALNEZO.Content.Flyweight
{
    using System.Collections;
    using System.Collections.Generic;

    public class DecalInfoPool : TableLoaderSingle<DecalInfoPool>
    {
        /// <summary>
        /// Final entries, keyed by helper names and filled only by Link.
        /// </summary>
        SortedDictionary<string, DecalInfo> list;
        /// <summary>
        /// Entries keyed by the raw carId from the table, filled while rows are loaded.
        /// </summary>
        SortedDictionary<string, DecalInfo> templist;
        Dictionary<string, DecalInfo.DecalPos[]> decalList;
        //[DecalInfo][DecalInfo]--carID 번호
        //[DecalInfo][DecalInfo][..][..]--sticker개수만큼
        //[DecalInfo][EOL]
        //[DecalInfo][DecalInfo]----다음 차량
        int stickerCount;
        /// <summary>
        /// Slot of the current row within its decal group: 0 on a header row, then one higher for
        /// each following row.
        /// </summary>
        int array;
        string decalID;
        string prevCarID;
        /// <summary>
        /// Array for the current decal group, sized to stickerCount, or the car's existing array
        /// when it already has this decalID.
        /// </summary>
        DecalInfo.DecalPos[] decalPos;

        public DecalInfoPool()
            : base()
        {
        }

        public override int Count
        {
            get
            {
                if (list == null)
                    return 0;

                return list.Count;
            }
        }

        void Awake()
        {
            templist = new SortedDictionary<string, DecalInfo>();
            list = new SortedDictionary<string, DecalInfo>();

            paths.Add("Table/Local/DecalInfo");

            // Load is passed for the rows and Link for the step after them, so both dictionaries
            // must exist before this call.
            DoLoad(Load, Link, null);
        }

        protected override void _OnDestroy()
        {
            if (list != null)
            {
                foreach (var pair in list)
                {
                    DecalInfo entity = pair.Value;
                    entity.Dispose();
                }

                list.Clear();
                list = null;
            }
        }

        /// <summary>
        /// Yields entries in sorted key order. An empty or destroyed pool asserts and yields
        /// nothing, and Link iterates this way too.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            if (list == null || list.Count == 0)
            {
                Evaluation.ASSERT(false, "[RALNEZO] flyweight list is empty : " + this.name);

                yield break;
            }

            foreach (var pair in list)
            {
                var flyweight = pair.Value;

                yield return flyweight;
            }
        }

        /// <summary>
        /// Returns false without asserting when the ID is absent, unlike the overload below.
        /// </summary>
        public bool Get(string ID, out DecalInfo entity)
        {
            if (list.TryGetValue(ID, out entity) == false)
            {
                return false;
            }

            return true;
        }
        public DecalInfo Get(string ID)
        {
            DecalInfo entity = null;

            if (list.TryGetValue(ID, out entity) == false)
            {
                Evaluation.ASSERT(false, "[RALNEZO] Cannot find decalInfo : " + ID);

                return null;
            }

            return entity;
        }

        void Load(CSVRow row)
        {
            string carID = FindCarID(row);

            // load
            DecalInfo entity = new DecalInfo();

            entity.Load(row);

            Add(carID, entity);
        }

        void Add(string carID, DecalInfo entity)
        {
            decalPos[array] = entity.DecalPosInfo;

            // The group is stored only on its last row. With stickerCount 3, the header has array
            // 0 and the next two rows have 1 and 2, so the third row saves the full array. A new
            // car gets its decal dictionary loaded into this entity, while a known car only gains
            // or replaces the decalID entry.
            if (array == (stickerCount - 1))
            {
                if (!templist.ContainsKey(carID))
                {
                    decalList.Add(decalID, decalPos);
                    entity.Load(decalList); //마지막에 같이 넣어준다
                    templist.Add(carID, entity);
                }
                else
                    templist[carID].DecalList[decalID] = decalPos;
            }
        }

        string FindCarID(CSVRow row)
        {
            string carID;
            row.Get("carId", out carID);

            // An empty carId marks a continuation row, which belongs to the previous car and moves
            // to the next slot.
            if (string.IsNullOrEmpty(carID))
            {
                carID = prevCarID;
                array++;
            }
            else
            {
                prevCarID = carID;
                array = 0;
                row.Get("decalId", out decalID);
                row.Get("stickerCount", out stickerCount);
                // For a car already seen, its DecalList is reused, so further decal groups go into
                // the same dictionary.
                if(!templist.ContainsKey(carID))
                    decalList = new Dictionary<string, DecalInfo.DecalPos[]>();
                else
                    decalList = templist[carID].DecalList;
                if (!decalList.TryGetValue(decalID, out decalPos))
                {
                    decalPos = new DecalInfo.DecalPos[stickerCount];
                }
            }
           

            return carID;
        }

        /// <summary>
        /// 미리 로드된 인포들에 다른 인포들을 연결시킨다
        /// </summary>
        void Link()
        {
            DecalCarIDHelper hCarID;
            DecalIDHelper hDecalID;

            foreach (var pair in templist)
            {
                // Cars without a car helper entry are left out of list, and decal IDs without a
                // decal helper entry are left out of that car's dictionary.
                if (DecalCarIDHelper.POOL.Get(pair.Key, out hCarID))
                {
                    Dictionary<string, DecalInfo.DecalPos[]> dict = new Dictionary<string, DecalInfo.DecalPos[]>();
                    foreach (var pair2 in pair.Value.DecalList)
                    {
                        if (DecalIDHelper.POOL.Get(pair2.Key, out hDecalID))
                        {
                            dict.Add(hDecalID.Name, pair2.Value);
                        }
                    }

                    DecalInfo entity = new DecalInfo();
                    entity.Load(dict);

                    list.Add(hCarID.Name, entity);
                }
            }

            // Runs once list is complete, so each entity links against the final pool.
            foreach (DecalInfo entity in this)
            {
                entity.Link();
            }
        }
    }
}
