/*
 * A click asks Panel-OtherPlayerCounter to buy the slot at m_nIndex, which is set for each button
 * in the inspector.
 */
using UnityEngine;

public class OtherPlayerCounter_Buy : MonoBehaviour
{
    public int m_nIndex = 0;

    private void OnClick()
    {
        Base.GetInit().GetWindow("Panel-OtherPlayerCounter").SendMessage("Buy", m_nIndex, SendMessageOptions.DontRequireReceiver);
    }
}
