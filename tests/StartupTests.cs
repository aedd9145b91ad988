using UnityEngine;
using Xunit;

public class StartupTests : SceneTest
{
    [Fact]
    public void Startup_PutsUpBannerMusicAndTitleAfterHalfASecond()
    {
        PlayerLoop.Reset("Main");
        StartMain();
        Assert.True(AdMobAndroid.m_bBannerShown);
        Assert.Equal("Music_0", Get<AudioSource>("MusicController").clip.name);
        Assert.True(Shown("windowMain"));
        Assert.True(Get<Animator>("m_Logo").GetBool("run"));
        Assert.Null(PlayerLoop.LastError);
    }
}
