/*
 * Shows the twelve equipment slots and two set-bonus rows for one vehicle in the garage. OnEnable
 * maps each child GaragePartsSlot into equipSlot by its slot value, and Open then gives every slot
 * the vehicle and fills the slots holding parts mounted on that vehicle, placed by their carSlot.
 * UpdateSetInfo writes the vehicle's first and second part-set options, falling back to a gray
 * "none" line. Disabling the page clears every slot and both set rows.
 */
namespace RALNEZO
{
    using RALNEZO.Content;
    using RALNEZO.Content.Instance;
    using UnityEngine;

    public class GaragePartsPage : MonoBehaviour
    {
        public UILabel firstRowSetAbility;
        public UILabel secondRowSetAbility;
        public UILabel decalLabel;
        public UILabel boostLabel;
        public UILabel lightLabel;
        public UILabel paintLabel;
        /// <summary>
        /// Normal color of the set rows, taken from the first row in Awake so it can be restored
        /// after a row has been grayed.
        /// </summary>
        private Color setAbilityColor = Color.white;
        /// <summary>
        /// Indexed by each slot's slot value cast to int, so those values must lie in 0..11;
        /// entries stay null until OnEnable runs.
        /// </summary>
        private GaragePartsSlot[] equipSlot = new GaragePartsSlot[12];
		
        public bool IsActive
        {
            get
            {
                return base.gameObject.activeSelf;
            }
        }

        private void Awake()
        {
            Evaluation.ASSERT(firstRowSetAbility);
            Evaluation.ASSERT(secondRowSetAbility);
            setAbilityColor = firstRowSetAbility.color;
        }

        private void OnEnable()
        {
            // This finds active and inactive child slots, so every slot's entry is filled.
            GaragePartsSlot[] item = base.GetComponentsInChildren<GaragePartsSlot>(true);
            Evaluation.ASSERT(item.Length == this.equipSlot.Length);
            foreach (GaragePartsSlot slot in item)
            {
                // A slot value outside 0..11 throws here.
                int index = (int) slot.slot;
                this.equipSlot[index] = slot;
            }
        }

        private void OnDisable()
        {
            this.SlotClear();
        }

        private void OnDestroy()
        {
            this.equipSlot = null;
        }

        /// <summary>
        /// A null content returns at once; a missing item bag also returns, before the slots are
        /// cleared, so earlier contents stay. The Vehicle loop has no null check, so Open relies on
        /// OnEnable having filled every entry. Parts are placed only when carGID is nonzero and
        /// equals this vehicle's GID, each at its carSlot, e.g. carSlot 3 fills equipSlot[3].
        /// </summary>
        public void Open(IContent iContent)
        {
            if (iContent == null)
                return;

            Vehicle vehicle = iContent as Vehicle;
            Evaluation.ASSERT(vehicle);

            Content.Instance.Bag.Item itemBag = Content.Instance.Bag.Item.Inst;
            if (null == itemBag)
            {
                return;
            }

            this.SlotClear();

            foreach (GaragePartsSlot item in this.equipSlot)
            {
                item.Vehicle = vehicle;
            }
            decalLabel.enabled = true;
            paintLabel.enabled = true;
            lightLabel.enabled = true;
            boostLabel.enabled = true;
            foreach (Item parts in itemBag)
            {
                if ((0 == parts.stock.carGID) ||
                    (parts.stock.carGID != vehicle.stock.GID))
                    continue;

                this.equipSlot[parts.stock.carSlot].Init(parts);
            }
            UpdateSetInfo(vehicle);
        }

        /// <summary>
        /// Both rows share the fallback text, the localized set-option title and the localized none
        /// word joined by " - ", shown in gray; when a set exists its option text is shown in the
        /// color saved in Awake.
        /// </summary>
        void UpdateSetInfo(Vehicle vehicle)
        {

            //세트효과 1
            Content.Flyweight.ItemSet farstSetFly = vehicle.stock.firstPartsSetFly;
            Localize componentTitle = Content.Flyweight.Localize.POOL.Create("Set_option");
            Localize componentNone = Content.Flyweight.Localize.POOL.Create("NONE");
            string componentNoneTitle = componentTitle.ToString() + " - " + componentNone.ToString();
            if (farstSetFly == null)
            {
                this.firstRowSetAbility.text = componentNoneTitle;
                this.firstRowSetAbility.color = Color.gray;
            }
            else
            {
                Localize fristPartSetDesc = farstSetFly.Option.Value;
                this.firstRowSetAbility.text = fristPartSetDesc.ToString();
                this.firstRowSetAbility.color = this.setAbilityColor;
            }
            //세트효과2
            Content.Flyweight.ItemSet secondSetFly = vehicle.stock.secondPartsSetFly;
            if (secondSetFly == null)
            {
                this.secondRowSetAbility.text = componentNoneTitle;
                this.secondRowSetAbility.color = Color.gray;
            }
            else
            {
                Localize secondPartSetDesc = secondSetFly.Option.Value;
                this.secondRowSetAbility.text = secondPartSetDesc.ToString();
                this.secondRowSetAbility.color = this.setAbilityColor;
            }
        }

        /// <summary>
        /// Skips null entries, so it can run before OnEnable has filled the array. Only the set-row
        /// texts are blanked; their colors keep whatever UpdateSetInfo last set.
        /// </summary>
        public void SlotClear()
        {
            foreach (GaragePartsSlot slot in this.equipSlot)
            {
                if (null != slot)
                {
                    slot.Init();
                }
            }
            this.firstRowSetAbility.text = string.Empty;
            this.secondRowSetAbility.text = string.Empty;
        }

        public void SetActive(bool active)
        {
            base.gameObject.SetActive(active);
        }
    }
}
