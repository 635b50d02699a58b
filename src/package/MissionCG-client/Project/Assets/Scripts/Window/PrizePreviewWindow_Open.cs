/*
 * Click handler that opens and resets the prize preview panel, then advances the mission cover to
 * its next step.
 */
using UnityEngine;

public class PrizePreviewWindow_Open : MonoBehaviour
{
    void OnClick()
    {
        Base.GetInit().GetWindow("Panel-PrizePreview").SetActive(true);
        Base.GetInit().GetWindow("Panel-PrizePreview").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Cover-Mission-2").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
    }
}
