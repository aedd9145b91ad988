using UnityEngine;

/// <summary>
/// Base of the enemy states. Every hook does nothing here, so a state overrides only the ones it needs.
/// </summary>
public abstract class EnemyStateBase
{
    protected GameObject m_Enemy;
    protected ZombieBase m_EnemyScript;
    public ENEMY_STATE m_EnemyState;

    public virtual void BeginState(GameObject kEnemy)
    {
    }

    public virtual void EndState()
    {
    }

    public virtual void ProcessMessage(MessageBase kMsg)
    {
    }

    public virtual void ProcessLogic()
    {
    }

    public virtual void OnAnimEvent(string kAnimName)
    {
    }
}
