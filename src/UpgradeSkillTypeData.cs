/*
 * Holds a SKILL_TYPE and a group number on a GameObject as public fields.
 */
using UnityEngine;

public class UpgradeSkillTypeData : MonoBehaviour 
{
    public SKILL_TYPE m_SkillType;

    public int m_nGroup;
}
