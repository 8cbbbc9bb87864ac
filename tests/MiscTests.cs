/*
 * Drives the Player through Play sessions and checks both what it prints and the live scene
 * objects: Play Games and Game Center sign-in, MeshCombineUtility.Combine on hand-built meshes,
 * the loading tip, the exit prompt, button messages, the touch sticks, billboards and the grenade
 * explosion. The mesh tests call Combine directly and need no session. Every other test reaches
 * its scene through new Play, Play.ToLobby or GameTests.ToGame before typing commands. Each
 * session is disposed at the end of its using block, which resets the Engine and deletes that
 * run's prefs file, so no test sees another's saved state.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DCM;
using UnityEngine;
using Xunit;

/// <summary>
/// Play Games sign-in, Game Center, mesh combining and the small scripts: tips, popups, button
/// messages, touch sticks, billboards and the grenade's explosion.
/// </summary>
public class MiscTests
{
    [Fact]
    public void PlayGamesSignsInSilentlyAtStartUnlessTestModeAndTheRankingButtonAsksThen()
    {
        // A fresh session with default prefs signs in silently on its very first frame, and the
        // library's signed-in flag agrees with the log.
        using (Play p = new Play())
        {
            Assert.Contains("attemptSilentAuthentication(): signed in", p.Run("frames 1"));
            Assert.True(Prime31.PlayGameServices.isSignedIn());
        }
        // A second session sets the tutorial flag and Google_Login's TestMode before any frame has
        // run, so the silent attempt never starts.
        using (Play p = new Play())
        {
            PlayerPrefs.SetInt("Tutorial", 1);
            Assert.DoesNotContain("attemptSilentAuthentication", p.Run("set Google_Login Google_Login.TestMode true", "frames 1"));
            Assert.False(Prime31.PlayGameServices.isSignedIn());
            // These are the same two waits Play.ToLobby uses to get from Main through the loading
            // scene to the lobby.
            p.Run("wait 1.2", "wait 3.1");
            // With no one signed in, the first worldscore message only authenticates; the second,
            // now signed in, opens the leaderboards.
            Assert.Contains("authenticate(): signed in", p.Run("send Button_Rank worldscore"));
            Assert.Contains("showLeaderboards", p.Run("send Button_Rank worldscore"));
        }
    }

    [Fact]
    public void GameCenterPanelIsOffUntilSwitchedOnAndItsButtonsReachTheNativeLibrary()
    {
        // These are the labels of the GameCenterGUI buttons that the commands press, one "gui"
        // command per button.
        string[] buttons = { "Submit Score", "Report Achievement", "Show Banner", "Show GameCenter", "Reset Achievements", "showLeaderboard", "showAchievements" };
        using (Play p = new Play())
        {
            // While GameCenterGUI is disabled, "show" lists no IsLogin button, and nobody is
            // logged in yet.
            Assert.DoesNotContain("gui: IsLogin", p.Run("frames 1", "show"));
            Assert.False(GameCenter.IsLogin());

            // The GUI is switched on while the loading scene is up, one frame after the 1.2 second
            // wait that leads into it.
            p.Run("wait 1.2", "set GameCenter GameCenterGUI.enabled true", "frames 1");
            Assert.Equal("Loading", Engine.ActiveScene);
            Assert.Contains("log: IS login False", p.Run("gui IsLogin", "frames 1"));
            Assert.Contains("log: AuthenticationChanged_player_authenticated", p.Run("gui Authenticate Local User", "frames 1"));
            Assert.True(GameCenter.IsLogin());
            Assert.Contains("log: IS login True", p.Run("gui IsLogin", "frames 1"));
            // SelectMany interleaves each button with "frames 1", so every press gets a frame of
            // its own, and the only check is that no error line is printed.
            string log = p.Run(buttons.SelectMany(b => new[] { "gui " + b, "frames 1" }).ToArray());
            Assert.DoesNotContain("error:", log);

            // The not-authenticated callback is sent straight to the GameCenter object, and it
            // logs its own name.
            Assert.Contains("log: AuthenticationChanged_player_not_authenticated", p.Run("send GameCenter AuthenticationChanged_player_not_authenticated"));
        }
    }

    /// <summary>A unit quad in the xy plane facing -z, with uv = xy, and nothing else.</summary>
    static Mesh Quad()
    {
        // Vertices run 0,0 to 0,1 to 1,1 to 1,0, so triangles 0-1-2 and 0-2-3 wind clockwise when
        // seen from -z.
        Mesh quad = new Mesh();
        quad.vertices = new[] { new Vector3(0, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0), new Vector3(1, 0, 0) };
        quad.uv = new[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0) };
        quad.triangles = new[] { 0, 1, 2, 0, 2, 3 };
        return quad;
    }

    /// <summary>
    /// Passes when the two vectors differ by less than 1e-4 in length, and on failure shows both
    /// values.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 1e-4f, expected + " != " + actual); }

    [Fact]
    public void MeshesCombineUnderTheCapPlacedMirroredAndFilled()
    {
        Mesh quad = Quad();
        Mesh slope = new Mesh();
        slope.vertices = new[] { new Vector3(0, 0, 0), new Vector3(0, 1, 1), new Vector3(1, 0, 0) };
        slope.uv = new[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 0) };
        slope.uv2 = new[] { new Vector2(0.5f, 0.5f), new Vector2(0.5f, 0.5f), new Vector2(0.5f, 0.5f) };
        slope.colors = new[] { Color.red, Color.red, Color.red };
        slope.triangles = new[] { 0, 1, 2 };
        Matrix4x4 stretch = Matrix4x4.Scale(new Vector3(1, 2, 1));
        // One quad is moved 2 along x, a second is mirrored in x (negative determinant), and the
        // slope is stretched to twice its height.
        var parts = new List<MeshInstance>
        {
            new MeshInstance { mesh = quad, transform = Matrix4x4.TRS(new Vector3(2, 0, 0), Quaternion.identity, Vector3.one) },
            new MeshInstance { mesh = quad, transform = Matrix4x4.Scale(new Vector3(-1, 1, 1)) },
            new MeshInstance { mesh = slope, transform = stretch },
        };

        // Two quads fill the cap of 8 vertices exactly, so the slope's 3 vertices cannot join them
        // and start a second mesh.
        IList<Mesh> combined = MeshCombineUtility.Combine(parts, 8);

        Assert.Equal(new[] { 8, 3 }, combined.Select(m => m.vertexCount));
        Mesh quads = combined[0];
        // Vertex 2 of the first quad, (1,1,0), moved 2 along x, comes out at (3,1,0).
        Near(new Vector3(3, 1, 0), quads.vertices[2]);
        // Vertex 6 is vertex 2 of the mirrored quad: (1,1,0) with x negated gives (-1,1,0).
        Near(new Vector3(-1, 1, 0), quads.vertices[6]);
        // The second quad's indices are offset by its 4 vertices, and because its transform
        // mirrors, each triangle's last two indices are swapped (0,1,2 becomes 4,6,5) so it still
        // faces the same way.
        Assert.Equal(new[] { 0, 1, 2, 0, 2, 3, 4, 6, 5, 4, 7, 6 }, quads.triangles);
        // The source quad had no normals set, yet once it has been combined it reports four.
        Assert.Equal(4, quad.normals.Length);
        // Every normal of both quads points to -z; this works for the mirrored one only because
        // its winding was swapped.
        foreach (Vector3 n in quads.normals) Near(new Vector3(0, 0, -1), n);
        Assert.Equal(new Vector4(1, 0, 0, -1), quads.tangents[0]);
        // The mirrored quad's tangent follows its reversed x axis, while w stays -1 as on the
        // unmirrored quad.
        Assert.Equal(new Vector4(-1, 0, 0, -1), quads.tangents[4]);
        Assert.All(quads.uv2, v => Assert.Equal(Vector2.zero, v));
        // Quads without uv2 or colours get zero uv2 and white colours, one per vertex.
        Assert.All(quads.colors, c => Assert.Equal(Color.white, c));

        // Normals follow the stretched surface (inverse transpose); uv2 and colours are copied.
        Vector3[] v = combined[1].vertices;
        // The slope's normal equals the normalised cross product of its transformed edges, which
        // is what the inverse transpose gives under a non-uniform stretch.
        Near(Vector3.Cross(v[1] - v[0], v[2] - v[0]).normalized, combined[1].normals[0]);
        Near(stretch.MultiplyPoint(slope.vertices[1]), v[1]);
        Assert.Equal(slope.uv2, combined[1].uv2);
        Assert.Equal(slope.colors, combined[1].colors);
        // GetScale returns the per-axis scale of the matrix, and it still does so when a 90 degree
        // turn about z is part of the matrix.
        Assert.Equal(new Vector3(2, 3, 4), Matrix4x4.Scale(new Vector3(2, 3, 4)).GetScale());
        Near(new Vector3(2, 3, 4), Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0, 0, 90), new Vector3(2, 3, 4)).GetScale());

        // Tangents lie in the surface and follow the stretch itself, not its inverse transpose.
        Mesh diagonal = Quad();
        // Every vertex gets the diagonal tangent (1,1,0), with w set to 1.
        diagonal.tangents = Enumerable.Repeat(new Vector4(1, 1, 0, 1), 4).ToArray();
        // No cap is given, so the default one applies; stretching x by 2 turns (1,1,0) into
        // (2,1,0), whereas the inverse transpose would give (0.5,1,0).
        Vector4 t = MeshCombineUtility.Combine(new[] { new MeshInstance { mesh = diagonal, transform = Matrix4x4.Scale(new Vector3(2, 1, 1)) } })[0].tangents[0];
        Near(new Vector3(2, 1, 0).normalized, new Vector3(t.x, t.y, t.z));

        // A mesh without uv gets zero uv in line with its vertices, and tangents across its normal.
        Mesh plain = new Mesh();
        plain.vertices = slope.vertices;
        plain.triangles = slope.triangles;
        // The mesh without uv goes first, so its gap sits in front of the quad's uv.
        Mesh mixed = MeshCombineUtility.Combine(new[] { plain, Quad() }.Select(m => new MeshInstance { mesh = m, transform = Matrix4x4.identity }).ToList())[0];
        // Three zero uvs pad out the plain mesh, so the quad's uvs land on vertices 3 to 6,
        // exactly alongside its positions.
        Assert.Equal(new[] { Vector2.zero, Vector2.zero, Vector2.zero }.Concat(Quad().uv), mixed.uv);
        // The generated tangent is perpendicular to the normal, checked to four decimal places.
        Assert.Equal(0f, Vector3.Dot(mixed.normals[0], new Vector3(mixed.tangents[0].x, mixed.tangents[0].y, mixed.tangents[0].z)), 4);
    }

    [Fact]
    public void NullMeshesAreLeftOutNothingCombinesIntoNoMeshAndNoMeshPassesTheCap()
    {
        // An instance with no mesh is skipped, and when nothing is left the result is an empty
        // list rather than an empty mesh.
        Assert.Empty(MeshCombineUtility.Combine(new[] { new MeshInstance() }));
        IList<Mesh> one = MeshCombineUtility.Combine(new[] { new MeshInstance(), new MeshInstance { mesh = Quad(), transform = Matrix4x4.identity } });
        // The null instance in front is dropped, and the quad alone forms the single result.
        Assert.Equal(4, one.Single().vertexCount);
        // Two quads at a cap of one quad: each stands alone, none past the cap and none empty.
        Assert.Equal(new[] { 4, 4 }, MeshCombineUtility.Combine(new[] { Quad(), Quad() }.Select(q => new MeshInstance { mesh = q, transform = Matrix4x4.identity }).ToList(), 4).Select(m => m.vertexCount));
    }

    [Fact]
    public void LoadingTipIsInTheSavedLanguageOnAPanelThatSlidesIn()
    {
        using (Play p = new Play())
        {
            // The two frames run in Main, and the language is set before the loading scene starts,
            // so the tip is picked in language 2.
            p.Run("frames 2");
            PlayerPrefs.SetInt("Language", 2);
            p.Run("wait 1.2");
            Assert.Equal("Loading", Engine.ActiveScene);
            UILabel tip = Play.Get<UILabel>("Label_Tip");
            // The tip shown is one of the language-2 entries of LoadingScene.Tips.
            Assert.Contains(tip.text, LoadingScene.Tips[2]);
            // Language 2 also switches the label to the font_JP typeface.
            Assert.Equal("font_JP", tip.trueTypeFont.name);
            Animation slide = Play.Get<Animation>("Tip");
            Assert.Equal("Tip_SlideIn", slide.lastPlayed);
            // A speed of 1 means the clip plays forwards, sliding the panel in.
            Assert.Equal(1f, slide["Tip_SlideIn"].speed);
        }
    }

    [Fact]
    public void ExitPromptIsHiddenAtLoadAndScalesUpWithAnOvershootEachTimeItIsShown()
    {
        using (Play p = Play.ToLobby())
        {
            // GameObject.Find only sees active objects, so the prompt is hidden when the lobby
            // loads.
            Assert.Null(GameObject.Find("UI_EXIT"));
            // Escape shows the prompt, which starts at zero scale.
            p.Run("key Escape", "frames 1");
            Transform exit = GameObject.Find("UI_EXIT").transform;
            Assert.Equal(Vector3.zero, exit.localScale);
            p.Run("wait 1.6");
            // At 1.6 s the scale has passed 1 and sits between 1.15 and 1.25, which is the
            // overshoot.
            Assert.InRange(exit.localScale.x, 1.15f, 1.25f);
            p.Run("wait 0.7");
            // After a further 0.7 s it has settled at exactly one.
            Assert.Equal(Vector3.one, exit.localScale);

            // A second Escape hides the prompt and puts its scale back to zero.
            p.Run("key Escape", "frames 1");
            Assert.Equal(Vector3.zero, exit.localScale);
            p.Run("key Escape", "frames 1", "wait 0.5");
            // A third Escape shows it again, and half a second in it is still growing, so every
            // showing starts again from zero.
            Assert.InRange(exit.localScale.x, 0.05f, 0.6f);
        }
    }

    [Fact]
    public void ButtonMessageSendsItsNumberOnItsOwnTrigger()
    {
        using (Play p = Play.ToLobby())
        {
            // Once Slot_2's trigger is changed to OnDoubleClick, an ordinary click leaves the
            // price at "0".
            p.Run("send Lobby tochar", "frames 1", "set Slot_2 UIButtonMessageInt.trigger OnDoubleClick", "click Slot_2");
            UILabel price = Play.Get<UILabel>("Label_Price");
            Assert.Equal("0", price.text);
            p.Run("send Slot_2 OnDoubleClick");
            Assert.Equal("5000", price.text);

            // Each case gives a trigger, the NGUI message that should fire it, and the bool
            // argument it needs; OnRelease is OnPress with false, and OnMouseOut is OnSelect with
            // false.
            var cases = new (string slot, string trigger, string message, bool arg, string price)[]
            {
                ("Slot_3", "OnPress", "OnPress", true, "8000"),
                ("Slot_4", "OnRelease", "OnPress", false, "12000"),
                ("Slot_1", "OnMouseOver", "OnHover", true, "3000"),
                ("Slot_3", "OnMouseOut", "OnSelect", false, "8000"),
            };
            foreach (var c in cases)
            {
                // The message is first sent with the opposite argument, which must not fire the
                // trigger.
                p.Run("set " + c.slot + " UIButtonMessageInt.trigger " + c.trigger, "send " + c.slot + " " + c.message + " " + (!c.arg).ToString().ToLower());
                // This check relies on the label not already showing the case's price. The second
                // Slot_3 case passes only because Slot_1 has just set 3000, so reordering the
                // cases can make it fail or pass without proving anything.
                Assert.NotEqual(c.price, price.text);
                p.Run("send " + c.slot + " " + c.message + " " + c.arg.ToString().ToLower());
                Assert.Equal(c.price, price.text);
            }
        }
    }

    [Fact]
    public void EachStickTypeGivesItsValues()
    {
        using (Play p = GameTests.ToGame(0, 0))
        {
            GameTests.Only();
            p.Run("frames 2");
            FPTouchControllerValue value = Object.FindObjectOfType<FPTouchControllerValue>();

            // Static: a touch must start on the stick; 0.15 of its 0.3 reach (54 px) is half way.
            FPTouchControllerNGUI.SetJoystickType(FPTouchControllerNGUI.JoystickEnum.Static);
            // A touch at 400,180 starts off the static stick, so dragging it 54 px gives no value.
            p.Run("touch 1 400 180", "frames 1", "touch 1 454 180", "frames 1");
            Assert.Equal(Vector2.zero, value.JoystickValue);
            // Starting on the stick and dragging 54 px right gives 0.5, so full reach is 108 px.
            p.Run("lift 1", "frames 1", "touch 1 208 180", "frames 1", "touch 1 262 180", "frames 1");
            Assert.Equal(0.5f, value.JoystickValue.x, 2);
            // A drag of 220 px upward goes past the reach and is clamped to 1; y grows upward on
            // screen.
            p.Run("touch 1 208 400", "frames 1");
            Assert.Equal(1f, value.JoystickValue.y, 2);
            // The finger is lifted and 30 frames run so the stick is back at rest before the type
            // changes.
            p.Run("lift 1", "frames 30");

            // Dynamic: the stick is centred wherever the touch starts on the left.
            FPTouchControllerNGUI.SetJoystickType(FPTouchControllerNGUI.JoystickEnum.Dynamic);
            // The dynamic stick is centred on the first touch, so a 27 px drag down gives 27/108 =
            // -0.25.
            p.Run("touch 1 400 500", "frames 1", "touch 1 400 473", "frames 1");
            Assert.Equal(-0.25f, value.JoystickValue.y, 2);
            p.Run("lift 1", "frames 30");
            // A shorter dynamic reach than the static one still gives 1 at full deflection.
            FPTouchControllerNGUI.instance.DynamicJoystick.MaxDistance = 0.15f;
            FPTouchControllerNGUI.SetJoystickType(FPTouchControllerNGUI.JoystickEnum.Dynamic);
            // With MaxDistance at 0.15 the reach is 54 px, and a 100 px drag is clamped to -1.
            p.Run("touch 1 400 500", "frames 1", "touch 1 400 400", "frames 1");
            Assert.Equal(-1f, value.JoystickValue.y, 2);
            p.Run("lift 1", "frames 1");

            // Joystick rotation: half the deflection, times the sensitivity.
            FPTouchControllerNGUI.SetRotationType(FPTouchControllerNGUI.RotationEnum.Joystick);
            // A 54 px drag left on the right-hand stick is -0.5 deflection, and halving it gives
            // the -0.25 checked.
            p.Run("touch 2 1072 180", "frames 1", "touch 2 1018 180", "frames 1");
            Assert.Equal(-0.25f, value.RotationValue.x, 2);
            p.Run("lift 2", "frames 1");
            // Lifting the finger drops the rotation back to zero.
            Assert.Equal(Vector2.zero, value.RotationValue);

            // Acceleration: the tilt as it is read, frame after frame.
            FPTouchControllerNGUI.SetJoystickType(FPTouchControllerNGUI.JoystickEnum.Acceleration);
            Input.acceleration = new Vector3(0.3f, -0.6f, 0);
            p.Run("frames 3");
            // The tilt's x and y come through unchanged as the joystick value.
            Assert.Equal(new Vector2(0.3f, -0.6f), value.JoystickValue);
        }
    }

    [Fact]
    public void TheFlameFacesTheViewUprightAndIsDrawnAfterTheOpaqueWorldAndAHealthBarTurnsUprightToTheCamera()
    {
        using (Play p = GameTests.ToGame(0, 0))
        {
            GameTests.Only("Zombie_Range1");
            p.Run("frames 2");
            Transform bar = GameObject.Find("Zombie_Range1/EnemyCanvas").transform;
            Vector3 toCamera = GameObject.Find("FPSCamera").transform.position - bar.position;
            // Zeroing y compares only the horizontal direction, because the bar turns upright
            // about the vertical axis.
            toCamera.y = 0;
            Near(toCamera.normalized, bar.forward);
            // A drag on the right half after the 4.2 s start turns the view so that it looks down
            // and to the right, as the next check confirms.
            p.Run("wait 4.2", "touch 2 900 300", "frames 1", "touch 2 1100 200", "frames 1", "lift 2", "frames 1");
            Vector3 view = Camera.main.transform.forward;
            Assert.True(view.y < -0.01f && view.x > 0.1f);
            Transform flame = GameObject.Find("BarrelFlame").transform;
            view.y = 0;
            // The flame's forward is the view direction flattened to the horizontal, so it faces
            // the view while staying upright.
            Near(view.normalized, flame.forward);
            // 3000 is Unity's transparent queue, which is drawn after the opaque geometry.
            Assert.Equal(3000, flame.GetComponent<Renderer>().material.renderQueue);
        }
    }

    [Fact]
    public void TheGrenadeExplosionClearsItselfASecondLater()
    {
        using (Play p = GameTests.ToGame(0, 0))
        {
            GameTests.Only();
            // The grenade is thrown by a press and release, and 1.1 s later its explosion clone
            // exists.
            p.Run("press Button_Grenade", "frames 1", "release Button_Grenade", "frames 2", "wait 1.1");
            Assert.NotNull(GameObject.Find("GrenadeExplosion(Clone)"));
            // One more second later the clone has removed itself.
            p.Run("wait 1");
            Assert.Null(GameObject.Find("GrenadeExplosion(Clone)"));
        }
    }
}
