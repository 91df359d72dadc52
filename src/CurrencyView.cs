/*
 * Shows the player's coins, the saved amount from Start. SetCurrency changes the number and, when
 * asked to animate, plays m_Tweener.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyView : SingletonMB<CurrencyView>
{
    public Text m_Text;
    public Tweener m_Tweener;

    private void Start()
    {
        SetCurrency(SingletonMB<SaveManager>.Instance.GetCurrency(), false);
    }

    public void SetCurrency(int _Amount, bool _Animate)
    {
        m_Text.text = _Amount.ToString();
        if (_Animate)
        {
            m_Tweener.Play();
        }
    }
}
