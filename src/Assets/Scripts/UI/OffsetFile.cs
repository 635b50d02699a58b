/*
 * Exposes one text asset field for other components to read.
 */
using UnityEngine;

public class OffsetFile : MonoBehaviour
{
	public TextAsset m_Offset_File;
}
