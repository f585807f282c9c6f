/*
 * Base for slot-style UI widgets that show one IContent with an icon sprite and a selection
 * highlight. Awake and OnDestroy forward to the _Awake and _OnDestroy hooks for subclasses. Open
 * fills the slot and Init returns it to blank.
 */
using System;
using RALNEZO;
using UnityEngine;

namespace RALNEZO
{
	public abstract class DCWidget : MonoBehaviour
	{
		protected IContent iContent;

		public UISprite icon;
		public UISprite selectImage;

		public IContent IContent { get { return iContent; } }

		public virtual bool Selected
		{
			// Selection lives in the highlight sprite's enabled flag; with no highlight sprite the
			// widget reads as unselected and writes are ignored.
			get { return (null != selectImage) ? selectImage.enabled : false; }
			set { if (null != selectImage) selectImage.enabled = value; }
		}

		public virtual bool IsEmpty { get { return (iContent == null) ? true : false; } }

		void Awake()
		{
			Evaluation.ASSERT(icon);
			Evaluation.ASSERT(selectImage);

			_Awake();
		}

		void OnDestroy()
		{
			_OnDestroy();

			icon = null;
			selectImage = null;
		}

		public bool SetActive(bool active)
		{
			gameObject.SetActive(active);
			return gameObject.activeSelf;
		}

		public virtual void Init()
		{
			iContent = null;
			Selected = false;

			icon.spriteName = String.Empty;

			gameObject.name = "empty";
		}

		public abstract void Open(IContent icontent);

		protected virtual void _Awake()
		{

		}

		protected virtual void _OnDestroy()
		{

		}
	}
}
