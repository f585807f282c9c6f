/*
 * Shows one vehicle slot of the shop list and reports clicks on it. Open fills the icon, grade
 * sprite, name and level label, and turns the select mark on only when the slot's vehicle ID
 * matches the stored SelectVehicle. OnVehicleSelected updates that stored selection and the mark
 * whenever the selection changes. A click publishes the vehicle both as garage info and as
 * ability-bar content for the shop vehicle page.
 */
using UnityEngine;

namespace RALNEZO
{
	using RALNEZO.Content.Flyweight;

	public class ShopVehicleKey : MonoBehaviour
	{
        public UILabel lbLevel;
        public UILabel lbVechicleName;
        public UITexture vehicleTex;
        public UISprite gradeSprite;
        public GameObject select;
        public GameObject newMark;
        
		Vehicle vehicle     = null;
		Vehicle selectvehicle    = null;

		public Vehicle Vehicle { 
			get { return vehicle; } 
			set { vehicle = value; }
		}

		public Vehicle SelectVehicle {
			get { return selectvehicle; }
			set { selectvehicle = value; }
		}

		void Awake()
		{
			// 컴포넌트 검사
            Evaluation.ASSERT( lbLevel );
            Evaluation.ASSERT( lbVechicleName );
            Evaluation.ASSERT( vehicleTex );
            Evaluation.ASSERT( gradeSprite );
            Evaluation.ASSERT( select );
            Evaluation.ASSERT( newMark );
		}
		
		void OnDestroy()
		{
			lbLevel = null;
			lbVechicleName = null;
            vehicleTex = null;
            gradeSprite = null;
            select = null;
            newMark = null;

			if ( Vehicle != null )
				Vehicle = null;

			if ( SelectVehicle != null )
				SelectVehicle = null;
		}

        /// <summary>
        /// Clears the texts and disables the icon texture, but leaves Vehicle, SelectVehicle and
        /// the select mark unchanged.
        /// </summary>
        public void Init()
        {
            lbVechicleName.text = string.Empty;
            lbLevel.text = string.Empty;

            gradeSprite.spriteName = string.Empty;

            vehicleTex.enabled = false;
        }

        public void Open(Vehicle vehicle)
        {
            // A null vehicle changes nothing, so the slot keeps whatever it showed before.
            if (vehicle == null)
            {
                return;
            }

            Vehicle = vehicle;
            vehicleTex.enabled = true;
            SetSoftClipMaterial(vehicle);

            // 레어등급 이미지명
            gradeSprite.spriteName = Content.Helper.VehicleHelper.GetGradeIconName( vehicle.ShopLevel, true );

            // 자동차 이름
            lbVechicleName.text = vehicle.Name;

            // 셀렉트 마크 끄기
            select.SetActive(false);

            // 강화횟수 라벨 설정.
            lbLevel.text = PrintLevel(vehicle.ShopLevel);

            // 화면이 켜지는 시점에 들어올수 있다
            // 이런경우 SelectVehicle 이 null 이다
            // 따라서 새로 정렬면서 화면이 다시 그려지게 된다.
            // 선택된 차량이 있다면 마크를 켜고 끈다.
            if (SelectVehicle == null)
                return;

            // 선택표시
            bool isSelect = (Vehicle.ID == SelectVehicle.ID) ? true : false;
            select.SetActive(isSelect);
        }

        /// <summary>
        /// Garage info is sent before the ability bar update. Vehicle is whatever the last non-null
        /// Open set, and stays null if Open has never run with a vehicle.
        /// </summary>
        void OnClick()
        {
            // 클릭한 차량정보를 갱신 시킨다 - 여러곳에서 사용함
            GarageInfoEvent e = GarageInfoEvent.Instance();
            e.page = Define.AbilityPage.ShopVehicle;
            e.action = Define.GarageInfoEvent.CreateVehicle;
            e.content = Vehicle;
            e.Execute();

            // 클릭한 차량의 스펙을 출력한다
            UpdateAbilityBar updateBar = UpdateAbilityBar.Instance();
            updateBar.page = Define.AbilityPage.ShopVehicle;
            updateBar.contents = RALNEZO.Define.Contents.Vehicle;
            updateBar.iContent = Vehicle;
            updateBar.Execute();
        }

        /// <summary>
        /// shopLevel을 레벨 단위로 변경한다.
        /// </summary>
        private string PrintLevel(int shopLevel)
        {
            // Shop level is counted in steps of 20, so 25 shows "lv. 5". An exact multiple of 20
            // (0, 20, 40 and so on) and any level of 99 or above show "lv. Max" instead.
            int level = shopLevel % 20;

            string msg = string.Format("lv. {0}", level);
            if (99 <= shopLevel || level == 0)
            {
                msg = "lv. Max";
            }

            return msg;
        }
        #region 이벤트 수신

        /// <summary>
        /// 자동차가 선택되었을때 분기 처리
        /// </summary>
        public void OnVehicleSelected(Vehicle vehicle)
        {
            // A null on either side counts as no match, so passing null clears the stored
            // selection and hides the mark.
            bool isSelect = (Vehicle != null && vehicle != null && Vehicle.ID == vehicle.ID) ? true : false;

            SelectVehicle = vehicle;
            select.SetActive(isSelect);
        }
        #endregion 이벤트 수신

        private void SetSoftClipMaterial(Vehicle vehicle)
        {
            if (null == vehicle)
            {
                return;
            }

            string ID = vehicle.ID;
            // The icon is requested by vehicle ID through an asynchronous load into vehicleTex,
            // passing the texture's current material.
            Utility.VehicleIconAssetLoadAsync(ID, vehicleTex, Color.white, vehicleTex.material);
        }
    }
}
