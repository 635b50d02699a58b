/*
 * Pans this object in response to drag deltas and keeps its world position within ±m_ftWidth
 * horizontally and ±m_ftHeight vertically.
 */
using UnityEngine;

public class Level_BG : MonoBehaviour {
    public float m_ftWidth = 10;
    public float m_ftHeight = 10;
    void DragEvent(Vector2 delta)
    {
        
    }
    void OnDrag(Vector2 delta)
    {
        Vector3 pos = transform.position;

        // Both axes scale by 2/Screen.height. With a 640-pixel-high screen, a 160-pixel drag moves
        // 0.5 world units.
        pos.x += (float)delta.x / (float)Screen.height*2;
        pos.y += (float)delta.y / (float)Screen.height*2;
        pos.x = Mathf.Clamp(pos.x, -m_ftWidth, m_ftWidth);
        pos.y = Mathf.Clamp(pos.y, -m_ftHeight, m_ftHeight);
        transform.position = pos;
    }
}
