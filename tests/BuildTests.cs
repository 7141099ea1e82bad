using Example;
using UnityEngine;
using Xunit;

public class BuildTests
{
    [Fact]
    public void TheStartCommandBuildsTheFirstLevelAndReportsATypo()
    {
        Scene scene = Play.Fresh();
        Assert.Equal("unknown command tpa (tap, swipe, press, enable, disable, wait)", Program.Run(scene, "tpa PlayLevel 0 0"));
        scene.Do("tap PlayLevel 0 0");
        Assert.Equal("....\n....\n....\n....\n11.1\n", scene.BoardText());
        Assert.Empty(Engine.errors);
    }
}
