using UnityEngine;
using Xunit;

public class GameSceneTests : SceneTest
{
    static MessageBase Msg(MESSAGE_TYPE kType) { return new MessageBase { msg_Type = kType }; }

    [Fact]
    public void LogoAnim_StaysWithMenuBeginsOnReturnAndPlaysSound()
    {
        MainGameUIController pMain = OpenModeSelect();
        Animator a = Get<Animator>("m_Logo");
        Assert.False(a.GetBool("run"));
        Assert.True(a.GetBool("finished"));
        pMain.OnClick_ReturnBack();
        Assert.True(a.GetBool("run"));
        Assert.False(a.GetBool("finished"));
        Obj("m_Logo").SendMessage("OnAnim_PlaySound", "Logo_Zombie");
        AudioSource s = Get<AudioSource>("MainSceneSoundController");
        Assert.Equal("Logo_Zombie", s.clip.name);
        Assert.True(s.isPlaying);
    }

    [Fact]
    public void NewScoreLogoAnim_StopFreezesPlayResumes()
    {
        StartGame();
        GameObject o = Obj("NewScoreLogoAnimContr");
        o.SendMessage("OnAnim_Stop");
        Assert.Equal(0f, o.GetComponent<Animator>().speed);
        o.SendMessage("PlayAnim");
        Assert.Equal(1f, o.GetComponent<Animator>().speed);
    }

    [Fact]
    public void EnemyStates_BeginRunEachFrameAndTakeMessages()
    {
        StartGame();
        ZombieBase z = Get<ZombieBase>();
        Transform t = z.transform;
        Assert.Equal(ENEMY_STATE.STATE_MOVE, z.m_CurrentState.m_EnemyState);
        Assert.True(z.m_animator.GetBool("move"));
        float y = t.position.y;
        PlayerLoop.Run(1f);
        Assert.Equal(y - 1f, t.position.y, 2);
        z.ChangeState(new EnemyStateMoveLeft());
        Assert.Equal(ENEMY_STATE.STATE_MOVE_LEFT, z.m_CurrentState.m_EnemyState);
        PlayerLoop.Run(1f);
        Assert.Equal(-1f, t.position.x, 2);
        Assert.Equal(y - 1f, t.position.y, 2);
        z.ChangeState(new EnemyStateMoveRight());
        Assert.Equal(ENEMY_STATE.STATE_MOVE_RIGHT, z.m_CurrentState.m_EnemyState);
        PlayerLoop.Run(2f);
        Assert.Equal(1f, t.position.x, 2);
        z.ReceiveMessage(Msg(MESSAGE_TYPE.MESSAGE_BEATTACK));
        Assert.Equal(2, z.m_nHP);
        Assert.Equal(ENEMY_STATE.STATE_MOVE, z.m_CurrentState.m_EnemyState);

        z.ChangeState(new EnemyStateNone());
        Assert.True(z.m_animator.GetBool("none"));
        Assert.False(z.m_animator.GetBool("move"));
        Vector3 p = t.position;
        PlayerLoop.Run(0.5f);
        Assert.Equal(p.y, t.position.y);

        z.ChangeState(new EnemyStateSkill());
        Assert.False(z.m_animator.GetBool("none"));
        Assert.True(z.m_animator.GetBool("skill"));
        PlayerLoop.Run(1f);
        Assert.Equal(1.5f, t.localScale.x);
        Assert.Equal(t.position.y, t.position.z);
        PlayerLoop.Run(1.1f);
        Assert.Equal(ENEMY_STATE.STATE_MOVE, z.m_CurrentState.m_EnemyState);
        Assert.False(z.m_animator.GetBool("skill"));
        z.ChangeState(new EnemyStateSkill());
        z.ReceiveMessage(Msg(MESSAGE_TYPE.MESSAGE_BEATTACK));
        Assert.Equal(1, z.m_nHP);
        z.ChangeState(new EnemyStateSkill());
        z.ReceiveMessage(Msg(MESSAGE_TYPE.MESSAGE_BOMBITEM));
        Assert.Equal(0, z.m_nHP);
        Assert.False(Shown("ZombieBase"));
    }

    [Fact]
    public void Umeng_ResumesPausesSurvivesLoadsAndKillsAtQuit()
    {
        Umeng.Analytics.m_LastCall = null;
        StartMain();
        Assert.Equal("onResume", Umeng.Analytics.m_LastCall);
        GameObject u = Obj("UmengManager");
        u.SendMessage("OnApplicationPause", true);
        Assert.Equal("onPause", Umeng.Analytics.m_LastCall);
        u.SendMessage("OnApplicationPause", false);
        Assert.Equal("onResume", Umeng.Analytics.m_LastCall);
        Application.LoadLevel("Game");
        PlayerLoop.Step();
        Assert.Contains(u, PlayerLoop.Objects);
        Application.Quit();
        Assert.Equal("onKillProcess", Umeng.Analytics.m_LastCall);
    }

    [Fact]
    public void DebugScripts_RightClickScalesMiddleClickCountsGuiButtonsTween()
    {
        StartMain();
        PlayerLoop.PressMouseButton(1);
        PlayerLoop.Step();
        Assert.Equal(new Vector3(400f, 400f, 1f), Obj("TestPosition").transform.localScale);
        PlayerLoop.PressMouseButton(2);
        Assert.Contains("targetObj's num is : 2", Logged(PlayerLoop.Step));

        TweenPosition tw = Get<TweenPosition>("m_SetPanel");
        TestPlayTween.delegate_Toggle = k => tw.Toggle();
        PlayerLoop.PressGuiButton("click me");
        PlayerLoop.Run(2f / 30f);
        TestPlayTween.delegate_Toggle = null;
        Assert.Equal(0f, tw.duration);
        Assert.Equal(150f, tw.transform.localPosition.y);
        Get<MainGameUIController>().OnClick_PlayGame();
        PlayerLoop.PressGuiButton("Recover");
        PlayerLoop.Step();
        Assert.Equal(0.5f, tw.duration);
        Assert.True(Shown("windowMain"));
    }
}
