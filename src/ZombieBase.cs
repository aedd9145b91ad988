using UnityEngine;

/// <summary>
/// A zombie run by the states in EnemyState.cs: it holds the current state, hands it each frame and
/// message, and does the moves, hits and skill the states ask for.
/// </summary>
public class ZombieBase : MonoBehaviour
{
    public ENEMY_TYPE m_EnemyType;
    public Animator m_animator;
    public EnemyStateBase m_CurrentState;

    // Scene settings
    public float m_fSpeed = 1.0f;
    public int m_nHP = 3;
    public float m_fSkillTime = 2.0f;
    public float m_fMaxScale = 1.5f;

    Vector3 m_MoveDir;
    float m_fSkillTimer;

    void Awake()
    {
        m_animator = GetComponent<Animator>();
    }

    void Start()
    {
        ChangeState(new EnemyStateMove());
    }

    void Update()
    {
        m_CurrentState.ProcessLogic();
    }

    /// <summary>
    /// The new state is current before it begins, so a state that changes state on entry (BeAttack)
    /// leaves its own choice current.
    /// </summary>
    public void ChangeState(EnemyStateBase kState)
    {
        if (m_CurrentState != null)
            m_CurrentState.EndState();

        m_CurrentState = kState;
        kState.BeginState(gameObject);
    }

    public void ReceiveMessage(MessageBase kMsg)
    {
        m_CurrentState.ProcessMessage(kMsg);
    }

    //============== 移动 ==============//
    public void MoveStateBegin()
    {
        m_animator.SetBool("move", true);
        m_MoveDir = new Vector3(0, -1, 0);
    }

    public void MoveStateEnd()
    {
        m_animator.SetBool("move", false);
    }

    public void MoveLeftStateBegin()
    {
        m_animator.SetBool("move", true);
        m_MoveDir = new Vector3(-1, 0, 0);
    }

    public void MoveLeftStateEnd()
    {
        m_animator.SetBool("move", false);
    }

    public void MoveRightStateBegin()
    {
        m_animator.SetBool("move", true);
        m_MoveDir = new Vector3(1, 0, 0);
    }

    public void MoveRightStateEnd()
    {
        m_animator.SetBool("move", false);
    }

    public void ProcessLogicWithMove()
    {
        transform.position += m_MoveDir * (m_fSpeed * Time.deltaTime);
    }

    public void ProcessMessageWithMove(MessageBase kMsg)
    {
        if (kMsg.msg_Type == MESSAGE_TYPE.MESSAGE_BEATTACK)
        {
            ChangeState(new EnemyStateBeAttack());
        }
        else if (kMsg.msg_Type == MESSAGE_TYPE.MESSAGE_BOMBITEM)
        {
            BombAttack();
        }
    }

    //============== 受到攻击 ==============//
    public void BeAttack()
    {
        --m_nHP;
        if (m_nHP > 0)
        {
            ChangeState(new EnemyStateMove());
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void BombAttack()
    {
        m_nHP = 0;
        gameObject.SetActive(false);
    }

    //============== 技能 ==============//
    public void SkillStateBegin()
    {
        m_animator.SetBool("skill", true);
        m_fSkillTimer = 0.0f;
    }

    public void SkillStateEnd()
    {
        m_animator.SetBool("skill", false);
    }

    public void ProcessLogicWithSkill()
    {
        m_fSkillTimer += Time.deltaTime;
        if (m_fSkillTimer >= m_fSkillTime)
        {
            ChangeState(new EnemyStateMove());
        }
    }

    public void ProcessMessageWithSkill(MessageBase kMsg)
    {
        if (kMsg.msg_Type == MESSAGE_TYPE.MESSAGE_BEATTACK)
        {
            ChangeState(new EnemyStateBeAttack());
        }
    }

    /// <summary>
    /// Grows x and y by one per second, up to m_fMaxScale.
    /// </summary>
    public void Largen()
    {
        Vector3 tScale = transform.localScale;
        float tSize = Mathf.Min(tScale.x + Time.deltaTime, m_fMaxScale);
        transform.localScale = new Vector3(tSize, tSize, tScale.z);
    }

    /// <summary>
    /// z follows y, so a zombie lower on the screen is nearer the camera and draws in front.
    /// </summary>
    public void HandleLayer()
    {
        Vector3 tPos = transform.position;
        transform.position = new Vector3(tPos.x, tPos.y, tPos.y);
    }
}
