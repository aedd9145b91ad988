/*
 * Checks behaviour driven by frames or by messages. This covers the logo animator and its sound
 * event, and the new score animation's stop and resume. It also covers the zombie's states with
 * their movement, skill and damage, the Umeng analytics calls across pause, scene load and quit,
 * and debug scripts fed mouse and GUI button presses.
 */
using UnityEngine;
using Xunit;

public class GameSceneTests : SceneTest
{
    /// <summary>
    /// Builds a message with only its type set, which is all these tests give ReceiveMessage.
    /// </summary>
    static MessageBase Msg(MESSAGE_TYPE kType) { return new MessageBase { msg_Type = kType }; }

    [Fact]
    public void LogoAnim_StaysWithMenuBeginsOnReturnAndPlaysSound()
    {
        MainGameUIController pMain = OpenModeSelect();
        // After mode select the logo is finished and not running; returning to the title starts it
        // again.
        Animator pAnimator = Get<Animator>("m_Logo");
        Assert.False(pAnimator.GetBool("run"));
        Assert.True(pAnimator.GetBool("finished"));
        pMain.OnClick_ReturnBack();
        Assert.True(pAnimator.GetBool("run"));
        Assert.False(pAnimator.GetBool("finished"));
        // The animation event passes a clip name, and the sound controller's source then holds
        // that clip and plays it.
        Obj("m_Logo").SendMessage("OnAnim_PlaySound", "Logo_Zombie");
        AudioSource pSource = Get<AudioSource>("MainSceneSoundController");
        Assert.Equal("Logo_Zombie", pSource.clip.name);
        Assert.True(pSource.isPlaying);
    }

    [Fact]
    public void NewScoreLogoAnim_StopFreezesPlayResumes()
    {
        StartGame();
        GameObject pLogo = Obj("NewScoreLogoAnimContr");
        pLogo.SendMessage("OnAnim_Stop");
        Assert.Equal(0f, pLogo.GetComponent<Animator>().speed);
        pLogo.SendMessage("PlayAnim");
        Assert.Equal(1f, pLogo.GetComponent<Animator>().speed);
    }

    [Fact]
    public void EnemyStates_BeginRunEachFrameAndTakeMessages()
    {
        StartGame();
        ZombieBase pZombie = Get<ZombieBase>();
        Transform pTransform = pZombie.transform;
        Assert.Equal(ENEMY_STATE.STATE_MOVE, pZombie.m_CurrentState.m_EnemyState);
        Assert.True(pZombie.m_animator.GetBool("move"));
        float fStartY = pTransform.position.y;
        // Moving down at one unit a second, y drops by 1 after 1 second, checked to two decimals.
        // Moving left then changes only x, by the same rate, and 2 seconds to the right take x
        // from -1 to 1.
        PlayerLoop.Run(1f);
        Assert.Equal(fStartY - 1f, pTransform.position.y, 2);
        pZombie.ChangeState(new EnemyStateMoveLeft());
        Assert.Equal(ENEMY_STATE.STATE_MOVE_LEFT, pZombie.m_CurrentState.m_EnemyState);
        PlayerLoop.Run(1f);
        Assert.Equal(-1f, pTransform.position.x, 2);
        Assert.Equal(fStartY - 1f, pTransform.position.y, 2);
        pZombie.ChangeState(new EnemyStateMoveRight());
        Assert.Equal(ENEMY_STATE.STATE_MOVE_RIGHT, pZombie.m_CurrentState.m_EnemyState);
        PlayerLoop.Run(2f);
        Assert.Equal(1f, pTransform.position.x, 2);
        // A hit leaves 2 HP and sends the zombie back to moving.
        pZombie.ReceiveMessage(Msg(MESSAGE_TYPE.MESSAGE_BEATTACK));
        Assert.Equal(2, pZombie.m_nHP);
        Assert.Equal(ENEMY_STATE.STATE_MOVE, pZombie.m_CurrentState.m_EnemyState);

        // The none state clears the move flag, sets its own flag and holds the position.
        pZombie.ChangeState(new EnemyStateNone());
        Assert.True(pZombie.m_animator.GetBool("none"));
        Assert.False(pZombie.m_animator.GetBool("move"));
        Vector3 kPosition = pTransform.position;
        PlayerLoop.Run(0.5f);
        Assert.Equal(kPosition.y, pTransform.position.y);

        pZombie.ChangeState(new EnemyStateSkill());
        Assert.False(pZombie.m_animator.GetBool("none"));
        Assert.True(pZombie.m_animator.GetBool("skill"));
        // During the skill the scale is 1.5 and z follows y. After 2.1 seconds in total the zombie
        // is moving again with the skill flag cleared.
        PlayerLoop.Run(1f);
        Assert.Equal(1.5f, pTransform.localScale.x);
        Assert.Equal(pTransform.position.y, pTransform.position.z);
        PlayerLoop.Run(1.1f);
        Assert.Equal(ENEMY_STATE.STATE_MOVE, pZombie.m_CurrentState.m_EnemyState);
        Assert.False(pZombie.m_animator.GetBool("skill"));
        pZombie.ChangeState(new EnemyStateSkill());
        // A hit during the skill takes one HP. The bomb item takes the last one, and at 0 HP the
        // object is hidden.
        pZombie.ReceiveMessage(Msg(MESSAGE_TYPE.MESSAGE_BEATTACK));
        Assert.Equal(1, pZombie.m_nHP);
        pZombie.ChangeState(new EnemyStateSkill());
        pZombie.ReceiveMessage(Msg(MESSAGE_TYPE.MESSAGE_BOMBITEM));
        Assert.Equal(0, pZombie.m_nHP);
        Assert.False(Shown("ZombieBase"));
    }

    [Fact]
    public void Umeng_ResumesPausesSurvivesLoadsAndKillsAtQuit()
    {
        // Cleared first so that the onResume read after StartMain comes from this start.
        Umeng.Analytics.m_LastCall = null;
        StartMain();
        Assert.Equal("onResume", Umeng.Analytics.m_LastCall);
        GameObject pUmeng = Obj("UmengManager");
        pUmeng.SendMessage("OnApplicationPause", false);
        pUmeng.SendMessage("OnApplicationPause", true);
        Assert.Equal("onPause", Umeng.Analytics.m_LastCall);
        pUmeng.SendMessage("OnApplicationPause", false);
        Assert.Equal("onResume", Umeng.Analytics.m_LastCall);
        // The Umeng object is still among the objects after the Game scene loads, and Quit reaches
        // it with onKillProcess.
        Application.LoadLevel("Game");
        PlayerLoop.Step();
        Assert.Contains(pUmeng, PlayerLoop.Objects);
        Application.Quit();
        Assert.Equal("onKillProcess", Umeng.Analytics.m_LastCall);
    }

    [Fact]
    public void DebugScripts_RightClickScalesMiddleClickCountsGuiButtonsTween()
    {
        StartMain();
        // A right click (button 1) sets TestPosition's scale to 400, 400, 1 on the next Step. A
        // middle click (button 2) logs the target's count.
        PlayerLoop.PressMouseButton(1);
        PlayerLoop.Step();
        Assert.Equal(new Vector3(400f, 400f, 1f), Obj("TestPosition").transform.localScale);
        PlayerLoop.PressMouseButton(2);
        Assert.Contains("targetObj's num is : 2", Logged(PlayerLoop.Step));

        TweenPosition pTween = Get<TweenPosition>("m_SetPanel");
        // The click me button sets the tween duration to 0 and puts the panel at y 150. Recover
        // puts the duration back to 0.5 and leaves the title window shown.
        PlayerLoop.PressGuiButton("click me");
        PlayerLoop.Step();
        Assert.Equal(0f, pTween.duration);
        Assert.Equal(150f, pTween.transform.localPosition.y);
        Get<MainGameUIController>().OnClick_PlayGame();
        PlayerLoop.PressGuiButton("Recover");
        PlayerLoop.Step();
        Assert.Equal(0.5f, pTween.duration);
        Assert.True(Shown("windowMain"));
    }
}
