/*
 * Holds designer-set materials for the player, monster and bubble, and the monster trail's start
 * and end colours, as a project asset.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SpecialData", menuName = "Keeper data/Special")]
public class SpecialData : ScriptableObject
{
    public Material m_PlayerMaterial;
    public Material m_MonsterMaterial;
    public Material m_BubbleMaterial;
    public Color m_MonsterTrailStartColor;
    public Color m_MonsterTrailEndColor;
}
