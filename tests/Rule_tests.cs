using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class Rule_tests : Scene_test
{
    [Fact]
    public void save_score_keeps_only_a_higher_score()
    {
        Save_Manager save = new GameObject("save").AddComponent<Save_Manager>();
        Assert.True(save.save_score(5));
        Assert.False(save.save_score(5));
        Assert.False(save.save_score(3));
        Assert.Equal(5, save.load_score());
        Assert.True(save.save_score(6));
        Assert.Contains("score=6", File.ReadAllText(PlayerPrefs.path));
    }
}
