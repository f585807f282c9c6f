using UnityEngine;
using RALNEZO.Content.Flyweight;

namespace RALNEZO
{
    /// <summary>
    /// Sort control of the garage's vehicle list: a list of sort types (grade, hatchback, sports,
    /// sedan, RV) and a button that flips the order. Each choice hands its localized label to sort.
    /// </summary>
    public class GarageCarSortButton : MonoBehaviour
    {
        public delegate void OnSort(string sort);

        public OnSort sort = null;
        public UIPopupList typeList;
        public GameObject orderButton;
        public UILabel orderLabel;

        private bool ascending = false;

        public void Init()
        {
            Evaluation.ASSERT(typeList);
            Evaluation.ASSERT(orderButton);
            Evaluation.ASSERT(orderLabel);

            typeList.items.Clear();
            foreach (string key in new string[] { "GRADE", "HATCHBACK", "SPORTS", "SEDAN", "RV" })
            {
                typeList.items.Add(Localize.POOL.Create(key).ToString());
            }
            typeList.value = typeList.items[0];
            EventDelegate.Add(typeList.onChange, OnChangeType);

            // The list starts descending.
            ascending = false;
            orderLabel.text = Localize.POOL.Create("DESCENDING").ToString();
            UIEventListener.Get(orderButton).onClick += OnClickOrder;
        }

        void OnDestroy()
        {
            sort = null;
        }

        private void OnChangeType()
        {
            if (null != sort)
            {
                sort(typeList.value);
            }
        }

        private void OnClickOrder(GameObject go)
        {
            ascending = !ascending;
            orderLabel.text = Localize.POOL.Create(ascending ? "ASCENDING" : "DESCENDING").ToString();
            if (null != sort)
            {
                sort(orderLabel.text);
            }
        }
    }
}
