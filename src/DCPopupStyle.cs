using UnityEngine;
using RALNEZO.Content;

namespace RALNEZO
{
    /// <summary>
    /// One layout of DCPopup, for one content kind. SetOption fills it from the popup's options;
    /// subclasses add the content's name, image and price.
    /// </summary>
    public abstract class DCPopupStyle : MonoBehaviour
    {
        public UILabel titleLabel;
        public UILabel descLabel;
        public UILabel nameLabel;
        public UILabel inputText;
        public UISprite spriteImage;
        public UITexture uiImage;
        public DCPrice cashPrice;
        public DCPrice mitoPrice;

        /// <summary>
        /// Set from the options: the price is shown in cash rather than mito.
        /// </summary>
        protected bool useCash = false;

        public abstract Define.Contents Content { get; }

        /// <summary>
        /// The value of the input whose label inputText is (the label shows a placeholder while
        /// the input is empty).
        /// </summary>
        public string Get
        {
            get
            {
                UIInput input = (null == inputText) ? null : inputText.GetComponentInParent<UIInput>();
                return (null == input) ? string.Empty : input.value;
            }
        }

        public virtual void SetOption(DCPopup.Optionable option)
        {
            useCash = option.useCssh;
            if (false == string.IsNullOrEmpty(option.forceTitle))
            {
                SetText(titleLabel, option.forceTitle);
            }
        }

        protected void SetText(UILabel label, string text)
        {
            if (null == label || null == text)
            {
                return;
            }
            label.text = text;
        }

        protected void SetImage(UISprite sprite, string spriteName)
        {
            if (null == sprite)
            {
                return;
            }
            sprite.spriteName = spriteName;
        }

        /// <summary>
        /// Shows the vehicle's icon in the texture, as the shop's vehicle list does; the picture
        /// arrives asynchronously.
        /// </summary>
        protected void SetImage(UITexture texture, IContent content)
        {
            var vehicleFly = RALNEZO.Content.Flyweight.Vehicle.Extract(content);
            if (null == texture || null == vehicleFly)
            {
                return;
            }
            Utility.VehicleIconAssetLoadAsync(vehicleFly.ID, texture, Color.white, texture.material);
        }
    }
}
