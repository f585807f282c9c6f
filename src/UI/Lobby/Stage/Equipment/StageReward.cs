/*
 * Shows a stage reward either as an item sprite or as a vehicle texture with a grade sprite,
 * chosen by which content pool holds the reward ID. The matching image is shown and the other is
 * hidden through the bool overloads of SetItem and SetVehicle. Child components are found by name
 * on first use and cached in the private fields, which is why each setter checks for null before
 * touching them.
 */
using UnityEngine;
using RALNEZO;

namespace RALNEZO.UI.Lobby.Stage.Equipment
{
    public class StageReward : MonoBehaviour
    {
        // Item
        private UISprite itemImage;

        // Vehicle
        private UITexture vehicleImage;
        private UISprite vehicleGrade;

        /// <summary>
        /// 차량이나 아이템을 판별하여 출력한다. 
        /// </summary>
        public void Open( string rewardID, int vehicleLevel )
        {
            // The item pool is checked first, so an ID found in both pools shows as an item.
            // vehicleLevel is used only for the vehicle grade icon.
            RALNEZO.Content.Flyweight.Item item = null;
            RALNEZO.Content.Flyweight.Vehicle vehicle = null;

            if ( RALNEZO.Content.Flyweight.Item.POOL.Get( rewardID, out item ) )
            {
                this.SetItem( item );
                this.SetVehicle( false );
            }
            else if ( RALNEZO.Content.Flyweight.Vehicle.POOL.Get( rewardID, out vehicle ) )
            {
                this.SetItem( false );
                this.SetVehicle( vehicle, vehicleLevel );
            }
            else
            {
                // An unknown ID only raises an assert; both images keep their previous state.
                Evaluation.ASSERT( false, "can not find reward : " + rewardID );
            }

        }   


        /// <summary>
        /// 아이템의 종류를 구분하여 출력한다.
        /// </summary>
        private void SetItem( RALNEZO.Content.Flyweight.Item flyweight )
        {
            // 첫 진입이라면 컴포넌트를 확보한다.
            if ( null == this.itemImage )
            {
                // The child is searched for by name once and cached, so later calls skip the
                // search.
                Transform t = this.transform.FindDownward( "SPRITE.Item" );
                Evaluation.ASSERT( t );

                this.itemImage = t.gameObject.GetComponent<UISprite>();
                Evaluation.ASSERT( this.itemImage );
            }
            
            this.itemImage.gameObject.SetActive( true );
            this.itemImage.spriteName = flyweight.IconImage;
        }


        /// <summary>
        /// 코드가 복잡해지는 것을 막기 위하여 itemImage 와 vehicleImage를
        /// 공용으로 컨트롤 할때는 이 함수를 사용한다.
        /// </summary>
        private void SetItem( bool active )
        {
            // 첫 진입이라면 컴포넌트를 확보한다.
            if ( null == this.itemImage )
            {
                Transform t = this.transform.FindDownward( "SPRITE.Item" );
                Evaluation.ASSERT( t );

                this.itemImage = t.gameObject.GetComponent<UISprite>();
                Evaluation.ASSERT( this.itemImage );
            }

            this.itemImage.gameObject.SetActive( active );
        }


        /// <summary>
        /// 차량을 구분하여 출력한다.
        /// </summary>
        private void SetVehicle( RALNEZO.Content.Flyweight.Vehicle flyweight, int level )
        {
            // 첫 진입이라면 컴포넌트를 확보한다.
            if ( null == this.vehicleImage )
            {
                Transform i = this.transform.FindDownward( "TEXTURE.Vehicle" );
                Evaluation.ASSERT( i );

                this.vehicleImage = i.gameObject.GetComponent<UITexture>();
                Evaluation.ASSERT( this.vehicleImage );
            }

            if ( null == this.vehicleGrade )
            {
                Transform g = this.transform.FindDownward( "SPRITE.Grade" );
                Evaluation.ASSERT( g );

                this.vehicleGrade = g.gameObject.GetComponent<UISprite>();
                Evaluation.ASSERT( this.vehicleGrade );
            }

            this.vehicleImage.gameObject.SetActive( true );
            // The vehicle icon is requested by ID with no material passed. The grade sprite
            // follows the level given to Open, not the vehicle's own data.
            Utility.VehicleIconAssetLoadAsync( flyweight.ID, this.vehicleImage, Color.white, null );
            this.vehicleGrade.spriteName = RALNEZO.Content.Helper.VehicleHelper.GetGradeIconName( level, true );
        }


        /// <summary>
        /// 코드가 복잡해지는 것을 막기 위하여 itemImage 와 vehicleImage를
        /// 공용으로 컨트롤 할때는 이 함수를 사용한다.
        /// </summary>
        private void SetVehicle( bool active )
        {
            // 첫 진입이라면 컴포넌트를 확보한다.
            if ( null == this.vehicleImage )
            {
                Transform t = this.transform.FindDownward( "TEXTURE.Vehicle" );
                Evaluation.ASSERT( t );

                this.vehicleImage = t.gameObject.GetComponent<UITexture>();
                Evaluation.ASSERT( this.vehicleImage );
            }
            
            // Only vehicleImage is toggled here; vehicleGrade keeps its state.
            this.vehicleImage.gameObject.SetActive( active );
        }
    }
}
