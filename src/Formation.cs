/*
 * Struct grouping a formation ID, its EnemyInfo array and an offset flag.
 */
using UnityEngine;

public struct Formation
{
    public int m_FormationID;
    public EnemyInfo[] m_EnemyInfo;
    public bool m_bCanOffest;
}
