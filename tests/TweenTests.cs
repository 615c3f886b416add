/*
 * Checks the UGUI tween components and Tools helpers by running frames and comparing positions,
 * sizes and values. Most tests reset Host into a new folder, build bare GameObjects, and start
 * tweens or call helpers. The frame counts imply that each Host frame advances time by 1/30 s, so
 * a 1 s tween is half way after 15 frames and done after 31. Two tests start the full game
 * instead, to read the splash and home windows, and two call static lookups without resetting
 * Host.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BrateLix.Common;
using UGUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class TweenTests
{
    private static void NewWorld()
    {
        // The folder name is made unique per call by a new Guid.
        Host.Reset(Path.Combine(Path.GetTempPath(), "tween-" + Guid.NewGuid().ToString("N")));
    }

    private static void Near(Vector3 expected, Vector3 actual)
    {
        // The 0.001 tolerance absorbs float drift from frame stepping; the message prints both
        // vectors.
        Assert.True(Vector3.Distance(expected, actual) < 0.001f, expected + " != " + actual);
    }

    [Fact]
    public void RectTransformTweensMoveHalfWayAtHalfTimeAndStopAtTheirEnd()
    {
        NewWorld();
        GameObject panel = new GameObject("Panel");
        UITweenPosition position = UITweenPosition.Begin(panel, 1f, new Vector3(300f, 0f, 0f));
        UITweenScale scale = UITweenScale.Begin(panel, 1f, new Vector3(2f, 2f, 1f));
        UITweenRotation rotation = UITweenRotation.Begin(panel, 1f, Quaternion.Euler(0f, 0f, 90f));
        UITweenWidthHeight size = UITweenWidthHeight.Begin(panel.AddComponent<UITweenWidthHeight>(), 1f, new Vector2(200f, 50f));
        GameObject mover = new GameObject("Mover");
        // The mover covers 150 units at 375 units per second, so it arrives after 0.4 s, which is
        // 12 frames.
        UITweenSpeedMove move = UITweenSpeedMove.Begin(mover, new Vector3(0f, 150f, 0f), 375f);
        RectTransform rect = panel.GetComponent<RectTransform>();

        // Six frames is 0.2 s, half the mover's 0.4 s, hence 75.
        Host.RunFrames(6);
        Near(new Vector3(0f, 75f, 0f), mover.GetComponent<RectTransform>().anchoredPosition3D);
        // Fifteen frames in all is 0.5 s. The 1 s tweens are half way: 150 of 300, scale 1.5, 45°,
        // and size from the default 100×100 half way to 200×50. The mover, past its 0.4 s, sits
        // exactly at its end and has disabled itself.
        Host.RunFrames(9);
        Near(new Vector3(150f, 0f, 0f), rect.anchoredPosition3D);
        Near(new Vector3(1.5f, 1.5f, 1f), rect.localScale);
        Assert.Equal(45f, rect.localRotation.eulerAngles.z, 2);
        Near(new Vector2(150f, 75f), rect.sizeDelta);
        Assert.Equal(new Vector3(0f, 150f, 0f), mover.GetComponent<RectTransform>().anchoredPosition3D);
        Assert.False(move.enabled);

        // Thirty-one frames is just over 1 s, so every tween holds its exact end value and is
        // disabled.
        Host.RunFrames(16);
        Assert.Equal(new Vector3(300f, 0f, 0f), rect.anchoredPosition3D);
        Assert.Equal(new Vector3(2f, 2f, 1f), rect.localScale);
        Assert.Equal(90f, rect.localRotation.eulerAngles.z, 2);
        Assert.Equal(new Vector2(200f, 50f), rect.sizeDelta);
        Assert.False(position.enabled || scale.enabled || rotation.enabled || size.enabled);
    }

    [Fact]
    public void ComponentValueTweensReachTheirEndAndTheCounterRoundsToTheNearest()
    {
        NewWorld();
        GameObject bar = new GameObject("Bar");
        // Outline derives from Shadow and is added second. The asserts expect the shadow tween to
        // move only the first Shadow, leaving the Outline at its default (1, -1).
        bar.AddComponent<Shadow>();
        bar.AddComponent<Outline>();
        UITweenerFill fill = UITweenerFill.Begin(bar, 1f, 0.5f);
        UITweenShadowDistance shadow = UITweenShadowDistance.Begin(bar, 1f, new Vector2(4f, -4f));
        GameObject slider = new GameObject("Slider");
        UITweenerSlider.Begin(slider, 1f, 0.8f);
        GameObject count = new GameObject("Count", typeof(Text));
        count.GetComponent<Text>().text = "0";
        UITweenNumberCounter.Begin(count, 1f, 100u);
        GameObject cam = new GameObject("Camera");
        UITweenOrthoSize ortho = UITweenOrthoSize.Begin(cam, 1f, 10f);

        // Four frames is 2/15 s: 100 × 2/15 ≈ 13.3, shown as 13.
        Host.RunFrames(4);
        Assert.Equal("13", count.GetComponent<Text>().text);
        Host.RunFrames(27);
        // The test added no Image, Slider or Camera, so these reads rely on Begin having added
        // them.
        Assert.Equal(0.5f, bar.GetComponent<Image>().fillAmount);
        Assert.Equal(new Vector2(4f, -4f), bar.GetComponent<Shadow>().effectDistance);
        Assert.Equal(new Vector2(1f, -1f), bar.GetComponent<Outline>().effectDistance);
        Assert.Equal(0.8f, slider.GetComponent<Slider>().value, 5);
        Assert.Equal("100", count.GetComponent<Text>().text);
        Assert.Equal(10f, cam.GetComponent<Camera>().orthographicSize);
        Assert.False(fill.enabled || shadow.enabled || ortho.enabled);
    }

    [Fact]
    public void ToolsBuildTheUiRootAndOnlyOneEventSystem()
    {
        NewWorld();
        GameObject root = Tools.CreateNewCanvas_Camera();
        GameObject camera = Tools.CreateNewCamera_Camera();
        Assert.Equal(RenderMode.ScreenSpaceCamera, root.GetComponent<Canvas>().renderMode);
        // 1 << 5 limits the camera to layer 5, Unity's built-in UI layer.
        Assert.Equal(1 << 5, camera.GetComponent<Camera>().cullingMask);
        Assert.True(camera.GetComponent<Camera>().orthographic);
        Assert.NotNull(Tools.CreateEventSystem().GetComponent<StandaloneInputModule>());
        // With an EventSystem already present, a second call returns null rather than a duplicate.
        Assert.Null(Tools.CreateEventSystem());
    }

    [Fact]
    public void ToolsActivateFindAndDestroy()
    {
        NewWorld();
        GameObject parent = new GameObject("Parent", typeof(Canvas));
        GameObject child = new GameObject("Child");
        child.transform.SetParent(parent.transform);
        child.SetActive(false);
        Tools.SetActive(parent, false);
        Assert.False(Tools.GetActive(parent));
        Tools.SetActive(parent, true);
        // Turning the parent back on also turns on the child that had been off.
        Assert.True(child.activeSelf);
        Assert.Same(parent.GetComponent<Canvas>(), Tools.FindInParents<Canvas>(child));
        Tools.Destroy(child.transform);
        // Destroy detaches the child at once, but Unity removes the object only at the end of the
        // frame, hence the frame before the null check.
        Assert.Equal(0, parent.transform.childCount);
        Host.RunFrame();
        Assert.True(child == null);
    }

    [Fact]
    public void ConstrainTargetToOtherClampsAtOnceOrBySpring()
    {
        NewWorld();
        RectTransform other = new GameObject("Other", typeof(RectTransform)).GetComponent<RectTransform>();
        other.sizeDelta = new Vector2(200f, 100f);
        RectTransform target = new GameObject("Target", typeof(RectTransform)).GetComponent<RectTransform>();
        target.sizeDelta = new Vector2(40f, 20f);
        target.SetParent(other);
        target.localPosition = new Vector3(150f, 0f, 0f);

        // Other is 200×100 and the target is 40×20, both with centre pivots, so the target's
        // centre must stay within ±80 in x and ±40 in y; at x 150 it is pulled to 80.
        Assert.True(Tools.ConstrainTargetToOther(target, other, true));
        Assert.Equal(new Vector3(80f, 0f, 0f), target.localPosition);
        // Already inside, the second call moves nothing and returns false.
        Assert.False(Tools.ConstrainTargetToOther(target, other, true));

        target.localPosition = new Vector3(0f, -90f, 0f);
        // With false, the call starts a spring: y stays at -90 at once and reaches the limit of
        // -40 within 60 frames.
        Assert.True(Tools.ConstrainTargetToOther(target, other, false));
        Assert.Equal(-90f, target.localPosition.y);
        Host.RunFrames(60);
        Assert.Equal(-40f, target.localPosition.y, 3);
    }

    [Fact]
    public void RectTransformPixelAndWorldGeometry()
    {
        NewWorld();
        RectTransform parent = new GameObject("Parent", typeof(RectTransform)).GetComponent<RectTransform>();
        parent.sizeDelta = new Vector2(800f, 600f);
        RectTransform rect = new GameObject("Rect", typeof(RectTransform)).GetComponent<RectTransform>();
        rect.SetParent(parent);
        rect.anchorMin = new Vector2(0.5f, 0f);
        rect.anchorMax = new Vector2(0.5f, 1f);
        rect.sizeDelta = new Vector2(100f, -40f);
        rect.localPosition = new Vector3(60f, 0f, 0f);

        // Anchors at x 0.5 over the full height make the rect 100 wide and 600 − 40 = 560 tall.
        // Its centre at parent x 400 + 60 puts the left edge at 410, and the 40 is split as 20 at
        // each end.
        Assert.Equal(new Vector2(410f, 20f), Tools.GetRectTransformPixelPos(rect));
        Assert.Equal(new Vector2(100f, 560f), Tools.GetRectTransformPixelSize(rect));
        // Setting the height to 100 keeps x and y at 410 and 20, as the next rect shows.
        Tools.SetRectTransformPixelHeight(rect, 100f);
        Assert.Equal(new Rect(410f, 20f, 100f, 100f), Tools.GetRectTransformPixelRect(rect));

        parent.localScale = new Vector3(2f, 2f, 1f);
        // With the parent scaled by 2, the left edge at local 10 and the top edge at local 280
        // (300 − 20) become 20 and 560. The 100×100 rect becomes 200×200 in world units.
        Assert.Equal(new Vector2(20f, 560f), Tools.GetWorldPosition_LT(rect));
        Tools.SetWorldPosition_RB(rect, new Vector2(0f, 0f));
        // With the bottom-right corner placed at the origin, the top-left corner sits one world
        // size away, at (-200, 200).
        Assert.Equal(new Vector2(-200f, 200f), Tools.GetWorldPosition_LT(rect));
        Assert.Equal(new Vector2(200f, 200f), Tools.GetWorladSize(rect));
    }

    [Fact]
    public void ComponentListPoolHandsBackReleasedListsEmpty()
    {
        // The pool type is reached by reflection through the assembly that holds Tools.
        Type pool = typeof(Tools).Assembly.GetType("UGUI.ComponentListPool");
        Func<List<Component>> get = () => (List<Component>)pool.GetMethod("Get").Invoke(null, null);
        List<Component> list = get();
        list.Add(null);
        pool.GetMethod("Release").Invoke(null, new object[] { list });
        List<Component> again = get();
        Assert.Same(list, again);
        Assert.Empty(again);
        // While the first list is still out, another Get must hand out a different list.
        Assert.NotSame(again, get());
    }

    [Fact]
    public void TheSplashShowsTheStandardImageOffAndroid()
    {
        StartTests.StartGame(true);
        Host.RunFrame();
        // This is read one frame after the start: the standard Texture child is on and TextureWMB
        // is off.
        Transform window = GameObject.Find("UIRoot/Windows/SceneLoadingWindow").transform;
        Assert.True(window.Find("Texture").gameObject.activeSelf);
        Assert.False(window.Find("TextureWMB").gameObject.activeSelf);
    }

    [Fact]
    public void TheCertificationButtonIsHiddenOnTheHomeOffAndroid()
    {
        StartTests.StartGame(true);
        // Three hundred frames give the start time to reach the home window.
        Host.RunFrames(300);
        Transform home = GameObject.Find("UIRoot/Windows/HomeInfoWnd").transform;
        Assert.False(home.Find("btnAttestation").gameObject.activeSelf);
    }

    [Fact]
    public void AClickOnTheTerrainMovesAlongTheArcToThePoint()
    {
        NewWorld();
        GameObject terrain = new GameObject("Terrain", typeof(BoxCollider));
        terrain.tag = "Terrain";
        terrain.GetComponent<BoxCollider>().size = new Vector3(100f, 1f, 100f);
        GameObject target = new GameObject("Target");
        GameObject go = new GameObject("Go");
        go.transform.position = new Vector3(0f, 0f, -20f);
        GameObject eye = new GameObject("Eye", typeof(Camera));
        eye.GetComponent<Camera>().orthographic = true;
        eye.GetComponent<Camera>().orthographicSize = 10f;
        eye.transform.position = new Vector3(0f, 10f, 0f);
        // The camera looks straight down from y 10 with a half-height of 10, so the top centre of
        // the screen lies over z 10; the box's top face is at y 0.5.
        eye.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        CourseiTweenLine line = eye.AddComponent<CourseiTweenLine>();
        line.target = target;
        line.go = go;

        Host.SetMouse(new Vector3(Screen.width / 2f, Screen.height));
        Host.RunFrame();
        // Moving the mouse without pressing the button leaves go in place.
        Assert.Equal(new Vector3(0f, 0f, -20f), go.transform.position);
        Host.SetMouseButton(0, true);
        Host.RunFrame();
        Near(new Vector3(0f, 0.1f, 10f) / 3f, target.transform.position);
        Host.RunFrames(15);
        // Sixteen frames after the press, go is 3 high, above both ends of its path.
        Assert.Equal(3f, go.transform.position.y, 2);
        Host.RunFrames(16);
        // Thirty-two frames after the press, go has landed on the hit point (0, 0.5, 10).
        Near(new Vector3(0f, 0.5f, 10f), go.transform.position);
    }

    [Fact]
    public void ErrorTextsAreLookedUpByCode()
    {
        Assert.Equal("您的等级不足，不能接！", ErrorStrUtil.getTaskStr(103));
        Assert.Equal("你没有结婚，不能接该任务", ErrorStrUtil.getTaskStr(212));
        // Codes without an entry (102 and 5 for tasks, 17 for transmits) give an empty string.
        Assert.Equal(string.Empty, ErrorStrUtil.getTaskStr(102));
        Assert.Equal(string.Empty, ErrorStrUtil.getTaskStr(5));
        Assert.Equal("副本不能传送", ErrorStrUtil.getTransmitStr(31));
        Assert.Equal(string.Empty, ErrorStrUtil.getTransmitStr(17));
    }
}
