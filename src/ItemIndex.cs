/*
 * Attaches one serialized integer index to a game object.
 */
using UnityEngine;

public class ItemIndex : MonoBehaviour
{
	public int m_ItemIndex;
}
