/*
 * Shows a character's image in a shop slot. Set stores the character, makes the slot active, hides
 * the UITexture and starts loading its PNG from the CharacterM bundle. OnTextureLoaded then puts
 * the loaded texture on the widget and shows it again.
 */
using RALNEZO.Content.Flyweight;
using UnityEngine;

namespace RALNEZO
{
    public class ShopCharWdiget : MonoBehaviour
    {
        private Character flyweight;
        private UITexture uiTexture;
        private Texture2D texture;
        private AssetRequest assetRequest = AssetRequest.Create();

        public Character Flyweight { get { return this.flyweight; } }

        public void Set(Character fly)
        {
            // A null character leaves the slot and its previous character unchanged.
            if( null == fly )
                return;

            this.gameObject.SetActive( true );
            this.flyweight = fly;

            var name = string.Format( "Texture/CharacterM/{0}.png", flyweight.Image );
            assetRequest.AsyncLoadAsset("CharacterM", name, OnTextureLoaded);

            if( null == this.uiTexture )
                this.uiTexture = this.GetComponent< UITexture >();
            this.uiTexture.enabled = false;
        }

        void OnTextureLoaded(ref AssetRequest request)
        {
            Evaluation.ASSERT( null != request && (bool)request.Asset, request.Path );
            this.texture = request.Asset as Texture2D;
            if( null == this.uiTexture )
                this.uiTexture = this.GetComponent< UITexture >();
            uiTexture.mainTexture = texture;
            this.uiTexture.enabled = true;
        }
    }
}
