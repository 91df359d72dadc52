/*
 * Lists the monster skins, one item each under this object: its Image shows the skin, its child
 * "Lock" is shown while the skin is locked and its child "Current" on the skin in use. A skin
 * button makes an unlocked skin the current one; a locked skin changes nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkinView : SingletonMB<SkinView>
{
    public GameObject m_ItemPrefab;

    private List<GameObject> m_Items = new List<GameObject>();

    public void Load()
    {
        for (int i = 0; i < m_Items.Count; ++i)
        {
            Destroy(m_Items[i]);
        }
        m_Items.Clear();

        SkinManager skinManager = SingletonMB<SkinManager>.Instance;
        int current = SingletonMB<SaveManager>.Instance.GetCurrentDieZoneSkin();

        for (int i = 0; i < skinManager.skins.Count; ++i)
        {
            SkinData skin = skinManager.skins[i];
            GameObject item = Instantiate(m_ItemPrefab, transform);
            item.GetComponent<Image>().sprite = skin.m_SkinImage;
            item.transform.Find("Lock").gameObject.SetActive(!skinManager.IsSkinUnlocked(skin));
            item.transform.Find("Current").gameObject.SetActive(i == current);
            m_Items.Add(item);
        }
    }

    public void OnSkinButton(int _Index)
    {
        SkinData skin = SingletonMB<SkinManager>.Instance.skins[_Index];
        if (!SingletonMB<SkinManager>.Instance.IsSkinUnlocked(skin))
        {
            return;
        }

        SingletonMB<SaveManager>.Instance.SetCurrentDieZoneSkin(_Index);
        SingletonMB<DieZone>.Instance.ChangeSkin(skin.m_SkinImage);
        Load();
    }
}
