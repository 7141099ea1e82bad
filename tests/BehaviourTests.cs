/*
 * Exercises small scene behaviours through Play's helpers and the Engine clock: music that resumes
 * when its component is toggled, star scaling over time, the effect scene's copies and wrapping
 * index, the region's rotation lock and back press, and an object kept across a scene load. Each
 * test starts on a new data folder. The static SoundManager volume is changed and put back inside
 * the test because it outlives any one scene.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

// Music on re-enable, stars, the effect-test scene and the small behaviours.
public class BehaviourTests
{
    [Fact]
    public void AutoBgmRestartsThePlayingLoopAtTheTargetVolume()
    {
        // Both auto components are toggled before any music has started, and the manager still has
        // no AudioSource; one appears only after StartMusic.
        Scene scene = Play.Fresh().Do("disable AutoBGM", "enable AutoBGM", "disable AutoSFX", "enable AutoSFX");
        Assert.Null(SoundManager.instance.GetComponent<AudioSource>());

        SoundManager.instance.StartMusic("bgm");
        AudioSource source = SoundManager.instance.GetComponent<AudioSource>();
        // The source is stopped by hand, so the assertions after the re-enable show that enabling
        // AutoBGM starts it again.
        source.Stop();
        // The target volume is set before the toggle and restored right after it. The asserted 0.5
        // shows the volume is read when the component is enabled, and restoring it keeps the
        // static from reaching later tests.
        SoundManager.targetMusicVolume = 0.5f;
        scene.Do("disable AutoBGM", "enable AutoBGM");
        SoundManager.targetMusicVolume = 1f;
        Assert.True(source.isPlaying);
        Assert.True(source.loop);
        Assert.Equal(0.5f, source.volume);
        Assert.Equal("bgm", SoundManager.instance._playingLoop.stream.name);
    }

    [Fact]
    public void AStarPopsAfterItsDelayAndSettlesBackToExactlyOne()
    {
        Scene scene = Play.Fresh().Do("enable LevelClear");
        Transform star = scene.objects["MoveStar1"].transform;
        // At 0.4 s the star must be mid-pop, above 1 by more than 0.01. After 2 more seconds the
        // assertions need exactly 1, not a nearby value.
        Engine.Run(0.4f);
        Assert.True(star.localScale.x > 1.01f);
        Engine.Run(2f);
        Assert.Equal(Vector3.one, star.localScale);
        Assert.Equal(1f, star.localScale.x);
    }

    [Fact]
    public void StarManagerGrowsOneToThreeStarsASecondApart()
    {
        Scene scene = Play.Fresh();
        Engine.Run(0.5f);
        // The nine stars BackStar0 to BackStar8. Half a second in, exactly one is past 0.55 scale;
        // after 3 more seconds between one and three are at full size.
        Transform[] stars = Enumerable.Range(0, 9).Select(i => scene.objects["BackStar" + i].transform).ToArray();
        Assert.Single(stars, s => s.localScale.x > 0.55f);
        Engine.Run(3f);
        Assert.InRange(stars.Count(s => s.localScale.x >= 1f), 1, 3);
    }

    [Fact]
    public void TheEffectSceneMakesItsCopiesAndItsButtonsWrapTheIndex()
    {
        FxmTestSingleMain main = Program.EffectScene(Play.NewFolder());
        Engine.Frame();
        // A copy is told apart from its inner child by having no parent. Each copy holds a child
        // also named Spark at its origin.
        GameObject[] copies = Engine.SceneObjects().Where(o => o.name == "Spark" && o.transform.parent == null).ToArray();
        Assert.Equal(3, copies.Length);
        Transform copy = copies[0].transform;
        Assert.Equal("Spark", copy.GetChild(0).gameObject.name);
        Assert.Equal(Vector3.zero, copy.GetChild(0).localPosition);
        Assert.InRange(copy.localPosition.x, -10f, 10f);
        Assert.Equal(0f, copy.localPosition.z);
        Assert.Contains("Fxm._ChangePrefabMultiFrame Flash", Engine.reports);

        // Three presses of After from index 0 step 0→1→2→0, wrapping to 0. One Before from 0 then
        // wraps back to 2, the last of the three.
        for (int i = 0; i < 3; i++)
        {
            Engine.ClickGUI("After");
            Engine.Frame();
        }
        Assert.Equal(0, main.m_nIndex);
        Engine.ClickGUI("Before");
        Engine.Frame();
        Assert.Equal(2, main.m_nIndex);

        // Out-of-range values are clamped within one frame: the count comes down to 100 and the
        // scale goes up to 0.1.
        main.m_nCreateCount = 500;
        main.m_fCreateScale = 0f;
        Engine.Frame();
        Assert.Equal(100, main.m_nCreateCount);
        Assert.Equal(0.1f, main.m_fCreateScale);
    }

    /// <summary>
    /// Counts OnTouchDown messages, so the test can see that pressing Back passes the touch on to
    /// components on the Back object.
    /// </summary>
    class TouchReceiver : MonoBehaviour
    {
        public int touches;

        void OnTouchDown()
        {
            touches++;
        }
    }

    [Fact]
    public void RegionKeepsItsYawAndBackForwardsItsPress()
    {
        Scene scene = Play.Fresh();
        Transform region = scene.objects["Region"].transform;
        // Adds pitch and roll; after one frame only the 45 degree yaw may remain, within 0.01.
        region.rotation = Quaternion.Euler(30, 45, 10);
        Engine.Frame();
        Assert.True(Vector3.Distance(new Vector3(0, 45, 0), region.eulerAngles) < 0.01f);

        TouchReceiver receiver = scene.objects["Back"].AddComponent<TouchReceiver>();
        scene.Do("press Back");
        Assert.Equal(1, receiver.touches);
    }

    [Fact]
    public void DoNotDestroyKeepsItsObjectAcrossSceneLoads()
    {
        Engine.dataPath = Play.NewFolder();
        Engine.Reset();
        GameObject kept = new GameObject("Kept");
        GameObject child = new GameObject("Child");
        child.transform.parent = kept.transform;
        // Only the parent gets the marker. The child surviving shows the whole hierarchy is kept,
        // while the unmarked Other is destroyed by LoadScene.
        kept.AddComponent<DoNotDestroy>();
        GameObject other = new GameObject("Other");
        Engine.LoadScene();
        // Assert.True on a GameObject uses Unity's implicit bool, which is false once the object
        // is destroyed.
        Assert.True(kept);
        Assert.True(child);
        Assert.False(other);
    }
}
