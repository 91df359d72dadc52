/*
 * Holds one bonus widget's icon Image and its countdown Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusView : MonoBehaviour
{
    public Image m_Sprite;
    public Text m_Text;
}
