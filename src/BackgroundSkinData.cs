/*
 * Asset menu data for a background skin: an index and an object name.
 */
using UnityEngine;

[CreateAssetMenu (fileName = "Background skin", menuName = "Keeper data/Skins/Background skin")]
public class BackgroundSkinData : ScriptableObject {
	public int m_Index;
	public string m_ObjectName;
}
