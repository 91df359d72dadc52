/*
 * Asset menu data for a skin: an index, a bought flag, a save id, an image and its linked
 * achievements.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu (fileName = "Skin", menuName = "Keeper data/Skins/Skin")]
public class SkinData : ScriptableObject {
	public int m_Index;
	public bool m_IsBought;
	public string m_SaveId;
	public Sprite m_SkinImage;
    public List<AchievementData> m_Achievements;
} //class SkinData
