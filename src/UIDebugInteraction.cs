/*
 * Pops up short labels that show score, mito and booster gains with a message, driven by combo,
 * drift, score and mito events, but only while the showScoreMitoBooster debug preference is on.
 * OnEvent maps each event to a message and three amounts; for the score and mito events it looks
 * at the event that triggered them. Show then clones sourceWidget as a child and fills it in, and
 * SetValueText hides any amount that is zero. Awake destroys this object as soon as it wakes.
 */
using UnityEngine;

namespace RALNEZO {
public class UIDebugInteraction : MonoBehaviour, EventManager.IHandler
{
	// ----------------------------------------
	// Iterator
	// ----------------------------------------
	// ----------------------------------------
	// Type Definition
	// ----------------------------------------
	// ----------------------------------------
	// Public Variable
	// ----------------------------------------
	public GameObject	sourceWidget;
	
	// ----------------------------------------
	// Event Handler
	// ----------------------------------------
	#region Event Handler
	void Awake()
	{
		Destroy(gameObject);
	}

	void Start()
	{
		ComboOnDangerousDrive.Register(this);
		ComboOnHighSpeed.Register(this);
		DriftInput.Register(this);
		IngameScoreAdded.Register(this);
		IngameMitoAdded.Register(this);

	}

	void OnDestroy()
	{
		ComboOnDangerousDrive.Unregister(this);
		ComboOnHighSpeed.Unregister(this);
		DriftInput.Unregister(this);
		IngameScoreAdded.Unregister(this);
		IngameMitoAdded.Unregister(this);
	}
	#endregion
	
	// ----------------------------------------
	// IEventHandler implements
	// ----------------------------------------
	#region IEventHandler implements
	public void OnEvent(IEvent iEvent)
	{
		// The preference is read on every event, so changing it takes effect without registering
		// again.
		if(! Pref.Inst.debug.showScoreMitoBooster)
			return;
		
		if(iEvent is ComboOnDangerousDrive)
		{
			Show("아슬아슬!", 0, 0, Pref.Inst.interAct.boosterCharge.onDangeroudDrive);
		}
		else if(iEvent is ComboOnHighSpeed)
		{
			// The high-speed combo is shown only while the player drives in reverse, and only when
			// PlayerStock exists.
			if(null != PlayerStock.Inst && PlayerStock.Inst.reverseDrive)
				Show("고속 역주행!", 0, 0, Pref.Inst.interAct.boosterCharge.highSpeedInversePerSec);
		}
		else if(iEvent is DriftInput)
		{
			DriftInput driftInput = iEvent as DriftInput;
			// Drift results other than normal and perfect, such as BadDrift, produce no popup.
			switch(driftInput.input)
			{
			case Define.UserInput.NormalDrift : Show("굿 드리프트!", 0, 0, Pref.Inst.interAct.boosterCharge.onNormalDrift);	break;
			case Define.UserInput.PerfectDrift : Show("퍼팩트 드리프트!", 0, 0, Pref.Inst.interAct.boosterCharge.onPerfectDrift);	break;
			}
			
		}
		else if(iEvent is IngameMitoAdded)
		{
			// Mito gains are labelled by the event that caused them; any other trigger type shows
			// nothing.
			IngameMitoAdded imAdded = iEvent as IngameMitoAdded;
			if(imAdded.triggerEvent is HUVDestroyed)
				Show("HUV 체포!", 0, imAdded.add, 0);
			else if(imAdded.triggerEvent is DriftInput)
			{
				DriftInput driftInput = imAdded.triggerEvent as DriftInput;
				switch(driftInput.input)
				{
				case Define.UserInput.NormalDrift : Show("굿 드리프트!", 0, imAdded.add, 0);	break;
				case Define.UserInput.PerfectDrift : Show("퍼팩트 드리프트!", 0, imAdded.add, 0);	break;
				}
				
			}
			else if(imAdded.triggerEvent is PlayerTouchCoinBox)
				Show("코인 박스!", 0, imAdded.add, 0);
		}
		else if(iEvent is IngameScoreAdded)
		{
			// Score gains are labelled by their trigger in the same way; a ComboSuccess trigger
			// shows the amount with an empty message.
			IngameScoreAdded isAdded = iEvent as IngameScoreAdded;
			if(isAdded.triggerEvent is DriftInput)
			{
				DriftInput driftInput = isAdded.triggerEvent as DriftInput;
				switch(driftInput.input)
				{
				case Define.UserInput.NormalDrift : Show("굿 드리프트!", isAdded.add, 0, 0);	break;
				case Define.UserInput.PerfectDrift : Show("퍼팩트 드리프트!", isAdded.add, 0, 0);	break;
				}
				
			}
			else if(isAdded.triggerEvent is HUVDestroyed)
				Show("HUV 체포!", isAdded.add, 0, 0);
			else if(isAdded.triggerEvent is ComboSuccess)
				Show(string.Empty, isAdded.add, 0, 0);
		}
	}
	#endregion

	// ----------------------------------------
	// aux
	// ----------------------------------------
	void Show(string msg, long score, long mito, long boost)
	{
		// Each call adds a new copy of sourceWidget under this object, so popups pile up rather
		// than replacing each other; the added SelfDestroy gets a lifetime of 2 seconds.
		GameObject obj = NGUITools.AddChild(gameObject, sourceWidget);
		SelfDestroy selfDestroy = obj.AddComponent<SelfDestroy>();
		selfDestroy.lifeTime = 2.0f;

		UILabel label = obj.GetComponent<UILabel>();
		if(null != label)
			label.text = msg;

		// For example, a mito gain of 30 from an HUV arrest passes score 0, mito 30 and boost 0,
		// which leaves only the mito child visible, with the text 30.
		SetValueText(obj, "score", score);
		SetValueText(obj, "mito", mito);
		SetValueText(obj, "boost", boost);

		obj.SetActive(true);
	}


	void SetValueText(GameObject go, string name, long value)
	{
		// Only direct children named score, mito or boost are looked up; a missing child or label
		// is skipped without notice.
		Transform trans = go.transform.FindChild(name);
		if(null == trans)
			return;

		// A zero amount hides its child instead of showing 0.
		if(value == 0)
		{
			trans.gameObject.SetActive(false);
			return;
		}

		UILabel UILabel = trans.GetComponent<UILabel>();
		if(null == UILabel)
			return;

		UILabel.text = value.ToString();
	}

}
} // namespace RALNEZO
