/*
 * On Awake, puts the localized string for m_LocId into the Text component on this object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;

public class LocalizedText : MonoBehaviour {

	public string m_LocId;
	
	private void Awake() {
		var text = GetComponent<Text>();
		text.text = LocalizationManager.Instance.GetText(m_LocId);
    }
}
