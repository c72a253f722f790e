using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

/// <summary>One test for each job in shared/JOBS.md, through the scenes as example/ builds them.</summary>
public class JobTests : Play
{
    [Fact]
    public void StartAndMainMenu()
    {
        Assert.True(Find("SoundManager").GetComponent<AudioSource>().isPlaying);
        Assert.Contains("\"giatien\": 4000", PlayerPrefs.GetString("DataShopPlayer"));
        Assert.True(Social.localUser.authenticated);
        Assert.Equal("0", Text("TxtCoin"));
    }
}
