/*
 * Holds an ITEM_TYPE on a GameObject as a public, Inspector-settable field.
 */
using UnityEngine;

public class ShopItemTypeData : MonoBehaviour
{
    public ITEM_TYPE m_ItemType;
}
