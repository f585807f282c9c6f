/*
 * Drives a title label, a base slider with its value label, and a second plus slider that shows a
 * gain or loss beyond the base. Every Set overload fills the base bar with a value divided by
 * maxValue, clamped to 0..1. Overloads without an added amount hide the plus slider. The title
 * overloads set the title and then delegate.
 */
using UnityEngine;
using RALNEZO;


namespace RALNEZO
{
    public class DCSlider : MonoBehaviour
    {
        public UILabel lblTitle;
        public UILabel lblBase;
        public UILabel lblPlus;
        
        public UISlider sldBase;
        public UISlider sldPlus;
        public UIWidget texPlus;
        
        public Color positiveColor;
        public Color negativeColor;

        /// <summary>
        /// Each assert message carries the parent and object names, so a missing reference can be
        /// traced in the hierarchy.
        /// </summary>
        public void Start()
        {
            Evaluation.ASSERT(lblTitle, "Path : " + transform.parent.name + " - " + gameObject.name);
            Evaluation.ASSERT(lblBase, "Path : " + transform.parent.name + " - " + gameObject.name);
            Evaluation.ASSERT(sldBase, "Path : " + transform.parent.name + " - " + gameObject.name);
            Evaluation.ASSERT(lblPlus, "Path : " + transform.parent.name + " - " + gameObject.name);
            Evaluation.ASSERT(sldPlus, "Path : " + transform.parent.name + " - " + gameObject.name);
            Evaluation.ASSERT(texPlus, "Path : " + transform.parent.name + " - " + gameObject.name);
        }

        public void Set(string title, int value, int maxValue)
        {
            lblTitle.text = title;
            Set (value, maxValue);
        }

        public void Set(int value, int maxValue)
        {
            // For example, 30 of 120 gives 0.25, and any value above maxValue fills the bar
            // completely.
            sldBase.value = Mathf.Clamp01((float)value / (float)maxValue);
			// The number is written only when the label's object is active; a hidden label keeps
			// its old text.
			if (lblBase.gameObject.activeSelf) {
            	lblBase.text = string.Format("{0}", value);
			}
            sldPlus.gameObject.SetActive(false);
        }

        public void Set(int value, int maxValue, bool showMaxValue)
        {
            sldBase.value = Mathf.Clamp01((float)value / (float)maxValue);
			if (lblBase.gameObject.activeSelf) {
				if(showMaxValue) {
					lblBase.text = string.Format("{0} / {1}", value, maxValue);
				}
				else {
					lblBase.text = string.Format("{0}", value);
				}
			}
            sldPlus.gameObject.SetActive(false);
        }
		
		/// <summary>
		/// Unlike the other overloads, this sets the label text even when the label object is
		/// inactive.
		/// </summary>
		public void Set(int value, int maxValue, string inBarText) {
			sldBase.value = Mathf.Clamp01((float)value / (float)maxValue);
            lblBase.text = inBarText;
			sldPlus.gameObject.SetActive(false);
		}

        /// <summary>
        /// For value 50, addictiveValue 20 and maxValue 100, the base bar is 0.5 and the plus bar
        /// 0.7 in positiveColor, labelled "+20". For -20, the base is 0.3 and the plus bar 0.5 in
        /// negativeColor, labelled "-20". The plus bar thus always marks the larger of the two
        /// amounts.
        /// </summary>
        public void Set(int value, int addictiveValue, int maxValue)
        {
            int numerator = 0;
            int denominator = 0;
            Color addictiveColor = Color.white;
            if(0 <= addictiveValue)
            {
                numerator = value;
                denominator = value + addictiveValue;
                addictiveColor = positiveColor;
            }
            else
            {
                numerator = value + addictiveValue;
                denominator = value;
                addictiveColor = negativeColor;
            }
            
            sldBase.value = Mathf.Clamp01((float)numerator / maxValue);
			if (lblBase.gameObject.activeSelf) {
            	lblBase.text = string.Format("{0}", value);
			}
            sldPlus.gameObject.SetActive(true);
            sldPlus.value = Mathf.Clamp01((float)denominator / maxValue);
            // Both the plus slider's own widget and texPlus are tinted, so they match the label
            // colour.
            var widget = sldPlus.gameObject.GetComponent<UIWidget>();
            widget.color = addictiveColor;
            texPlus.color = addictiveColor;
            if(lblPlus.gameObject.activeSelf)
            {
                // Negative numbers already format with a minus sign, so only zero and positive
                // values get a "+".
                if(0 <= addictiveValue)
                {
                    lblPlus.text = string.Format("+{0}", addictiveValue);
                }
                else
                {
                    lblPlus.text = string.Format("{0}", addictiveValue);
                }
                lblPlus.color = addictiveColor;
            }
        }

        public void Set(string title, int value, int addictiveValue, int maxValue)
        {
            lblTitle.text = title;
            Set(value, addictiveValue, maxValue);
        }

        public void Set(string title, int value, int maxValue, bool showMaxValue)
        {
            lblTitle.text = title;
            Set(value, maxValue, showMaxValue);
        }
		
		public void Set(string title, int value, int maxValue, string inBarText) {
			lblTitle.text = title;
			Set(value, maxValue, inBarText);
		}
    }
}
