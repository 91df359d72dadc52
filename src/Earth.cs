/*
 * Shows the first N background skin children under this transform, where N is the saved background
 * skin count, and hides the rest. Each child is found by the object name in SkinManager's list. If
 * the newest unlocked skin has not been validated yet, it is validated, gets a pop effect and
 * plays its new-skin animation. References are fetched on the first call, so this works whenever
 * it is first called.
 */
using UnityEngine;

public class Earth : SingletonMB<Earth> {

    public GameObject m_PopEffect;

    private Transform m_Transform;
    private SaveManager m_SaveManager;
    private SkinManager m_SkinManager;
    private bool m_Initialized = false;

    public void RefreshSkins()
    {
        if (!m_Initialized)
        {
            m_Initialized = true;
            m_Transform = transform;
            m_SkinManager = SingletonMB<SkinManager>.Instance;
            m_SaveManager = SingletonMB<SaveManager>.Instance;
        }

        int skinCount = m_SaveManager.GetBackgroundSkinCount();
        // Example: with a count of 3 and five skins, indices 0–2 are shown, 3–4 are hidden, and
        // index 2 is the one that may pop. With a count of 0, no index equals -1, so nothing pops.
        for (int i = 0; i < m_SkinManager.backgroundSkins.Count; i++ )
        {
            BackgroundSkinData skin = m_SkinManager.backgroundSkins[i];
            GameObject obj = m_Transform.Find(skin.m_ObjectName).gameObject;

            if(i < skinCount)
            {
                obj.SetActive(true);
            }
            else
            {
                obj.SetActive(false);
            }

            // Validating first means the pop plays once, not on every later refresh.
            if (!m_SaveManager.IsBackgroundSkinValidated() && i == skinCount - 1)
            {
                m_SaveManager.ValidateBackgroundSkin();
                Instantiate(m_PopEffect, obj.transform.position, m_PopEffect.transform.rotation);
                obj.GetComponent<EarthSkin>().PlayAsNew();
            }

        }
    }


}
