/*
 * The boss's life bar: the fill of the Image on this object. SetVisible shows or hides the Image
 * only, so the view's object stays active and can still be found.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeView : SingletonMB<LifeView>
{
    private Image m_Image;

    private void Awake()
    {
        m_Image = GetComponent<Image>();
    }

    public void SetFillValue(float _Value)
    {
        m_Image.fillAmount = _Value;
    }

    public void SetVisible(bool _Visible)
    {
        m_Image.enabled = _Visible;
    }
}
