/*
 * Defines the concrete enemy states that a state machine switches between, each forwarding its
 * work to the enemy's ZombieBase component. BeginState stores the enemy GameObject and its
 * ZombieBase, tags the state with its ENEMY_STATE value, then calls a state-specific entry hook.
 * EndState, ProcessMessage and ProcessLogic forward to matching ZombieBase methods, so the
 * behaviour lives in ZombieBase and these classes only route calls. BeginState has to run first,
 * since every other method reads the stored m_EnemyScript.
 */
using UnityEngine;

//============== 移动 ==============//
public class EnemyStateMove : EnemyStateBase
{
    public EnemyStateMove()
    {

    }

    public override void BeginState(GameObject kEnemy)
    {
        m_Enemy = kEnemy;
        // Every later call in this state goes through this stored reference.
        m_EnemyScript = kEnemy.GetComponent<ZombieBase>();
        m_EnemyState = ENEMY_STATE.STATE_MOVE;

        m_EnemyScript.MoveStateBegin();
    }

    public override void EndState()
    {
        m_EnemyScript.MoveStateEnd();
    }

    public override void ProcessMessage(MessageBase kMsg)
    {
        // The move, move-left and move-right states share this message handler and
        // ProcessLogicWithMove, so changing either affects all three.
        m_EnemyScript.ProcessMessageWithMove(kMsg);
    }

    public override void ProcessLogic()
    {
        m_EnemyScript.ProcessLogicWithMove();
    }
}

public class EnemyStateMoveLeft : EnemyStateBase
{
    public EnemyStateMoveLeft()
    {

    }

    public override void BeginState(GameObject kEnemy)
    {
        m_Enemy = kEnemy;
        m_EnemyScript = kEnemy.GetComponent<ZombieBase>();
        m_EnemyState = ENEMY_STATE.STATE_MOVE_LEFT;

        // Only the entry and exit hooks and the state tag set this state apart from plain move.
        m_EnemyScript.MoveLeftStateBegin();
    }

    public override void EndState()
    {
        m_EnemyScript.MoveLeftStateEnd();
    }

    public override void ProcessMessage(MessageBase kMsg)
    {
        m_EnemyScript.ProcessMessageWithMove(kMsg);
    }

    public override void ProcessLogic()
    {
        m_EnemyScript.ProcessLogicWithMove();
    }
}

public class EnemyStateMoveRight : EnemyStateBase
{
    public EnemyStateMoveRight()
    {

    }

    public override void BeginState(GameObject kEnemy)
    {
        m_Enemy = kEnemy;
        m_EnemyScript = kEnemy.GetComponent<ZombieBase>();
        m_EnemyState = ENEMY_STATE.STATE_MOVE_RIGHT;

        m_EnemyScript.MoveRightStateBegin();
    }

    public override void EndState()
    {
        m_EnemyScript.MoveRightStateEnd();
    }

    public override void ProcessMessage(MessageBase kMsg)
    {
        m_EnemyScript.ProcessMessageWithMove(kMsg);
    }

    public override void ProcessLogic()
    {
        m_EnemyScript.ProcessLogicWithMove();
    }
}
//==================================//

//============== 受到攻击 ==============//
public class EnemyStateBeAttack : EnemyStateBase
{
    public EnemyStateBeAttack()
    {

    }

    public override void BeginState(GameObject kEnemy)
    {
        m_Enemy = kEnemy;
        m_EnemyScript = kEnemy.GetComponent<ZombieBase>();
        m_EnemyState = ENEMY_STATE.STATE_BEATTACK;

        // BeAttack runs once on entry, and there is no per-tick logic here.
        m_EnemyScript.BeAttack();
    }

    /// <summary>
    /// Messages are ignored while the enemy is being attacked.
    /// </summary>
    public override void ProcessMessage(MessageBase msg)
    {
    }
}
//======================================//

//============== 事件 ==============//
public class EnemyStateSkill : EnemyStateBase
{
    public EnemyStateSkill()
    {

    }

    public override void BeginState(GameObject kEnemy)
    {
        m_Enemy = kEnemy;
        m_EnemyScript = kEnemy.GetComponent<ZombieBase>();
        m_EnemyState = ENEMY_STATE.STATE_SKILL;

        Debug.Log("m_EnemyScript.m_EnemyType : " + m_EnemyScript.m_EnemyType);
        m_EnemyScript.SkillStateBegin();
    }

    public override void EndState()
    {
        m_EnemyScript.SkillStateEnd();
    }

    public override void ProcessLogic()
    {
        //放大

        m_EnemyScript.Largen();
        // Largen and HandleLayer run on every logic tick, before the skill-specific logic.
        m_EnemyScript.HandleLayer();

        m_EnemyScript.ProcessLogicWithSkill();
    }

    public override void ProcessMessage(MessageBase kMsg)
    {
        // A bomb item message triggers BombAttack and is not passed on to ProcessMessageWithSkill;
        // every other message type is.
        if (kMsg.msg_Type == MESSAGE_TYPE.MESSAGE_BOMBITEM)
        {
            //发生攻击
            m_EnemyScript.BombAttack();
            return;
        }
        else
        {
            m_EnemyScript.ProcessMessageWithSkill(kMsg);
        }

    }

    /// <summary>
    /// Animation events are ignored in this state.
    /// </summary>
    public override void OnAnimEvent(string animName)
    {
       
    }
}
//===================================//

//============== 不动 ==============//
public class EnemyStateNone : EnemyStateBase
{
    public EnemyStateNone()
    {

    }

    public override void BeginState(GameObject kEnemy)
    {
        m_Enemy = kEnemy;
        m_EnemyScript = kEnemy.GetComponent<ZombieBase>();
        m_EnemyState = ENEMY_STATE.STATE_NONE;

        // The "none" animator flag is set on entry and cleared in EndState, so it is true only
        // while this state is active.
        m_EnemyScript.m_animator.SetBool("none", true);
    }

    public override void EndState()
    {
        m_EnemyScript.m_animator.SetBool("none", false);
    }

    /// <summary>
    /// The empty logic keeps the enemy still on every tick.
    /// </summary>
    public override void ProcessLogic()
    {
    }
}
//==================================//
