/*
 * Calls library classes directly in this process, without the game's command interface. It covers
 * big numbers, the pooled hero list layout, AES round trips, a gradient mesh effect, a recycling
 * scroll view, two hole components, depth sorting, paused-time particles and the Android share
 * call. Set writes private fields by reflection and Node makes RectTransform objects. Most tests
 * drive frames with EngineLoop and destroy what they created at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The library parts nothing in the game calls, and layouts the player does not print, run in this
/// process on the engine stand-in.</summary>
public class LibraryTests
{
    /// <summary>
    /// Looks the field up among instance members, public or not; a wrong name gives null, and
    /// SetValue then throws.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

    /// <summary>
    /// The object gets a RectTransform at creation; a given parent is set without keeping the world
    /// position, so local values stay at their defaults.
    /// </summary>
    static GameObject Node(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    [Fact]
    public void NumAddsSubtractsComparesAndShowsBigNumbers()
    {
        // The carry runs through all 21 nines: adding 1 gives 1 followed by 21 zeros, a value
        // beyond long.
        Assert.Equal("1000000000000000000000", (new Num("999999999999999999999") + new Num(1)).value);
        Assert.Equal("-3", (new Num(5) + new Num(-8)).GetString());
        // A string operand converts to Num: 3 - 8 gives -5.
        Assert.Equal("-5", (new Num(3) - "8").GetString());
        // Multiplying 250 by 1.5 gives the integer string 375.
        Assert.Equal("375", (new Num(250) * 1.5f).value);
        Assert.True(new Num(-3) < 0 && new Num("12") > new Num("9") && new Num(7) == 7);
        Assert.True(new Num(-42) == -42 && new Num(-3) < -2 && !(new Num(-5) >= -3));
        // 1234567 shows as 1.23M, in millions with two decimals.
        Assert.Equal("1.23M", new Num(1234567).ToString());
        // A round trip through the string conversion keeps the sign.
        Assert.Equal(new Num(-42), (Num)(string)new Num(-42));
    }

    [Fact]
    public void HeroListLaysOutATypeFromItsFirstSlotWithCellsFilledAheadInThePool()
    {
        // Attribute, config and user data are initialised before the hero list is built.
        new InitCustomAttributes().Init();
        ConfigDataMgr.Instance.Init();
        UserMgr.Instance.Init();
        GameObject pool = Node("pool"), content = Node("content");
        // The pool gets four Cell_hero objects up front; it must be empty after Init(1), so the
        // list took all four.
        PoolMgr.Instance.initPool("Cell_hero", pool.transform, 4);
        PoolMgr.Instance.OutPool("NodeHeroArray", content.transform).GetComponent<NodeHeroArray>().Init(1);
        Transform heroes = content.transform.Find("NodeHeroArray(Clone)/node_hero");
        Assert.Equal(0, pool.transform.childCount);
        // The first cell shows type 1's first hero with a count of 0 out of 8.
        Assert.Equal("孔子0/8", heroes.GetChild(0).Find("text_name").GetComponent<Text>().text);
        // Layout starts at the first slot, x -205; the fourth cell sits 315 higher at the same x.
        Assert.Equal(new Vector2(-205, 0), ((RectTransform)heroes.GetChild(0)).anchoredPosition);
        Assert.Equal(new Vector2(-205, 315), ((RectTransform)heroes.GetChild(3)).anchoredPosition);
        UnityEngine.Object.Destroy(pool);
        UnityEngine.Object.Destroy(content);
    }

    [Fact]
    public void AesEncryptionRoundTripsTextWithItsKey()
    {
        const string key = "成语接龙2020";
        byte[] secret = AESEncryption.AESEncrypt("一心一意", key);
        // The output is whole 16-byte AES blocks.
        Assert.Equal(0, secret.Length % 16);
        Assert.NotEqual(Encoding.UTF8.GetBytes("一心一意"), secret);
        Assert.Equal("一心一意", Encoding.UTF8.GetString(AESEncryption.AESDecrypt(secret, key)));
        // The byte[] overloads round-trip as well.
        Assert.Equal(new byte[] { 1, 2, 3 }, AESEncryption.AESDecrypt(AESEncryption.AESEncrypt(new byte[] { 1, 2, 3 }, key), key));
    }

    [Fact]
    public void ColorExtColoursAQuadAlongItsDirection()
    {
        // Builds one white 10x10 quad, applies the effect with the given private direction and mid
        // flag, and returns the resulting vertex list.
        List<UIVertex> Modify(string direction, bool isMid)
        {
            ColorExt effect = Node("text").AddComponent<ColorExt>();
            effect.color = new Color(1, 0, 0);
            Set(effect, "isMid", isMid);
            // Direction is a private nested enum, so it is reached by reflection and parsed from
            // its name.
            Set(effect, "mDirection", Enum.Parse(typeof(ColorExt).GetNestedType("Direction", BindingFlags.NonPublic), direction));
            VertexHelper vh = new VertexHelper();
            List<UIVertex> quad = new List<UIVertex>();
            foreach (Vector3 p in new[] { new Vector3(0, 0), new Vector3(0, 10), new Vector3(10, 10), new Vector3(10, 0) })
                quad.Add(new UIVertex { position = p, color = Color.white });
            // Two triangles with six indices over the four corners.
            vh.AddUIVertexStream(quad, new List<int> { 0, 1, 2, 2, 3, 0 });
            effect.ModifyMesh(vh);
            // GetUIVertexStream expands back to one vertex per index.
            vh.GetUIVertexStream(quad);
            UnityEngine.Object.Destroy(effect.gameObject);
            return quad;
        }
        Color32 red = new Color(1, 0, 0), white = Color.white;
        // Vertical turns the top edge at y 10 red and leaves the rest white; Horizontal does the
        // same for the right edge at x 10.
        Assert.All(Modify("Vertical", false), v => Assert.Equal(v.position.y == 10 ? red : white, v.color));
        Assert.All(Modify("Horizontal", false), v => Assert.Equal(v.position.x == 10 ? red : white, v.color));
        List<UIVertex> mid = Modify("Vertical", true);
        // 12 vertices means four triangles, so the mid mode splits the quad, and the red vertices
        // are those at x 5.
        Assert.Equal(12, mid.Count);
        Assert.All(mid, v => Assert.Equal(v.position.x == 5 ? red : white, v.color));
    }

    [Fact]
    public void ScrollViewControllerRecyclesCellsThatScrollOut()
    {
        GameObject view = Node("Scroll View");
        ((RectTransform)view.transform).sizeDelta = new Vector2(300, 400);
        Transform content = Node("Content", Node("Viewport", view.transform).transform).transform;
        ScrollViewController scroll = view.AddComponent<ScrollViewController>();
        GameObject cell = Node("cell");
        // Twenty items of height 80 in a 400-high view make seven cells; the callback names each
        // cell after its item index.
        scroll.Init(cell, 20, 80, (index, go) => go.name = "cell" + index);
        Assert.Equal(7, content.childCount);
        Assert.Equal("cell6", content.GetChild(6).name);
        // Three MoveDown steps, each followed by 0.4 s of frames so the scroll can settle.
        for (int i = 0; i < 3; i++)
        {
            scroll.MoveDown();
            EngineLoop.Run(0.4f);
        }
        // cell0 left the top and its object came back as cell7 at y -600.
        Assert.Equal("cell1", content.GetChild(0).name);
        Assert.Equal("cell7", content.GetChild(6).name);
        Assert.Equal(-600, content.GetChild(6).localPosition.y);
        // Moving the content back and running one frame brings cell0 back to the top.
        content.localPosition = new Vector3(0, -80);
        EngineLoop.Frame();
        Assert.Equal("cell0", content.GetChild(0).name);
        UnityEngine.Object.Destroy(view);
        UnityEngine.Object.Destroy(cell);
    }

    [Fact]
    public void HoleLetsRaycastsThroughOnlyOutsideItsRect()
    {
        GameObject go = Node("hole");
        go.transform.position = new Vector3(375, 667);
        Hole hole = go.AddComponent<Hole>();
        // With the hole at 375,667, the point 400,700 falls inside its rect and is blocked, while
        // 10,10 outside passes.
        Assert.False(hole.IsRaycastLocationValid(new Vector2(400, 700), null));
        Assert.True(hole.IsRaycastLocationValid(new Vector2(10, 10), null));
        hole.enabled = false;
        // When disabled, the hole lets every point through.
        Assert.True(hole.IsRaycastLocationValid(new Vector2(400, 700), null));
        UnityEngine.Object.Destroy(go);
    }

    [Fact]
    public void HoleImageCutsItselfOutOfTheMaskAboveIt()
    {
        GameObject canvas = Node("canvas");
        canvas.AddComponent<Canvas>();
        GameObject mask = Node("mask", canvas.transform);
        mask.AddComponent<Image>();
        mask.AddComponent<Mask>();
        HoleImage hole = Node("hole", mask.transform).AddComponent<HoleImage>();
        Material ui = new Material(Shader.Find("UI/Default"));
        // Under a Mask the material gets a stencil test of NotEqual against 1, so it draws only
        // where the mask did not write.
        Assert.StartsWith("Stencil Id:1, Op:Keep, Comp:NotEqual,", hole.GetModifiedMaterial(ui).name);
        HoleImage free = Node("free", canvas.transform).AddComponent<HoleImage>();
        // With no Mask above, the same material object comes back.
        Assert.Same(ui, free.GetModifiedMaterial(ui));
        UnityEngine.Object.Destroy(canvas);
    }

    [Fact]
    public void UIDepthSortsACanvasOrTheRenderersBelowIt()
    {
        GameObject ui = Node("ui");
        // On a RectTransform object the order goes to an overriding Canvas; with isUI false it
        // goes to the renderers below instead.
        ui.AddComponent<UIDepth>().order = 5;
        GameObject effect = new GameObject("effect");
        UIDepth depth = effect.AddComponent<UIDepth>();
        depth.isUI = false;
        depth.order = 7;
        // The particle renderer child takes the effect's order 7 once a frame has run.
        Renderer renderer = new GameObject("sparks", typeof(ParticleSystemRenderer)).GetComponent<Renderer>();
        renderer.transform.SetParent(effect.transform);
        EngineLoop.Frame();
        Assert.True(ui.GetComponent<Canvas>().overrideSorting);
        Assert.Equal(5, ui.GetComponent<Canvas>().sortingOrder);
        Assert.Equal(7, renderer.sortingOrder);
        UnityEngine.Object.Destroy(ui);
        UnityEngine.Object.Destroy(effect);
    }

    [Fact]
    public void ParticaleAnimatorPlaysParticlesInRealTimeWhileTheGameIsPaused()
    {
        GameObject go = new GameObject("particles");
        go.AddComponent<ParticaleAnimator>();
        ParticleSystem particles = go.GetComponent<ParticleSystem>();
        EngineLoop.Frame();
        // With timeScale at 0, a second of frames must still advance the particles; finally
        // restores the scale for later tests.
        Time.timeScale = 0;
        try
        {
            EngineLoop.Run(1);
        }
        finally
        {
            Time.timeScale = 1;
        }
        // Allows ±0.05 s for frame steps.
        Assert.InRange(particles.time, 0.95f, 1.05f);
        UnityEngine.Object.Destroy(go);
    }

    [Fact]
    public void WxGroupShareAsksTheActivityToShareWithThePlayersName()
    {
        // The Android call is expected on standard error, which is captured and restored even if
        // the call throws.
        TextWriter stderr = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            UnityToAndroid.OnWxGroupShareClick();
        }
        finally
        {
            Console.SetError(stderr);
        }
        // The share goes to the current activity's wxShare with an https link and a message naming
        // this device.
        Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.wxShare(https://", log.ToString());
        Assert.Contains("您的好友" + SystemInfo.deviceName + "也在玩", log.ToString());
    }
}
