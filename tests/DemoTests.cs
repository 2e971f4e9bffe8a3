/*
 * Loads the Demo scene before each test and drives it through HostTest's commands, checking what
 * the scripts visibly do: follow, look, billboard, spin and texture scroll, flags that track their
 * components, a panel brought to the front, a scene reload on Fire1, and a printed pinch.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DemoTests : HostTest
{
    public DemoTests() { Do("load Demo"); }

    [Fact]
    public void FollowLookTurnSpinAndScroll()
    {
        Do("wait 1");
        Assert.InRange(Obj("Follower").transform.position.y, 2, 3);
        Assert.Equal(1, Obj("Looker").transform.forward.z, 3);
        var billboard = Obj("Billboard").transform.forward;
        Assert.Equal(0, billboard.y, 3);
        Assert.True(billboard.x < 0 && billboard.z < 0);
        Assert.Equal(1, Obj("Rotator").transform.forward.x, 2);
        Assert.Equal(-0.5, Obj("Samoflange").transform.forward.y, 1);
        Assert.Equal(1, ((Vector2)Get<Renderer>("Scroller").materials[0].properties["_MainTex"]).x, 1);
        // With smooth rotation off, the follower is expected to stand upright after a tenth of a
        // second.
        Do("set Follower cameraFollow.smoothRotation false", "wait 0.1");
        Assert.True(Obj("Follower").transform.up.y > 0);
    }

    [Fact]
    public void FlagsFollowTheirComponentsPanelComesToFrontAndFire1LoadsDemo()
    {
        Do("wait 0.1");
        Assert.True(Get<TelladorCO>("Sign").IsVisible);
        Assert.True(Get<temp>("Button").isButtonEnabled);
        Do("set Sign Renderer.enabled false", "set Button Button.enabled false", "wait 0.1");
        Assert.False(Get<TelladorCO>("Sign").IsVisible);
        Assert.False(Get<temp>("Button").isButtonEnabled);
        Do("call Panel SetActive true");
        Assert.Equal(1, Obj("Panel").transform.GetSiblingIndex());
        var play = Get<Play>("Play");
        Do("press Fire1", "wait 0.1");
        // A different live Play instance shows that Fire1 loaded the Demo scene again.
        Assert.True(Get<Play>("Play") && Get<Play>("Play") != play);
    }

    [Fact]
    public void PinchInLogsPinch()
    {
        Do("call Gestures On_PinchIn");
        Assert.Contains("pinch", Printed);
    }
}
