using UnityEngine;
using Xunit;

public class FlowTests
{
    [Fact]
    public void RingsScoreAndCoinsCount()
    {
        Play.Returning(coins: 5);
        Play.Do("tap btnStart");
        Play.Wait(1);
        Play.Do("ring", "ring", "coin");
        Play.Wait(1);
        Assert.Equal("2", Play.Text("lblScore"));
        Assert.Equal("6", Play.Text("lblCoins"));
        Assert.False(Play.Find("coin0").activeSelf);
    }
}
