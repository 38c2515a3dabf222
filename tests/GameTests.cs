/*
 * Plays the game through typed commands to the example host and checks the result against the
 * scene's objects. Main's private table is read by reflection, and each entry is compared with
 * where that cube stands. The constructor gives every test its own temporary save folder and
 * captures everything logged, and Dispose removes the folder. Input, the scene list and the save
 * path are static, so each test depends on the Host constructor resetting them and on tests
 * running one at a time.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The scripts share the engine's static state (input, scene, save folder), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game through the example host, as a player would, in its own save folder.
public class GameTests : IDisposable
{
    StringWriter log = new StringWriter();
    Host host;

    public GameTests()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory("cube").FullName;
        // Debug.Log writes to the console here, so the log string collects every line the scripts
        // and the host print.
        Console.SetOut(log);
        host = new Host();
    }

    public void Dispose()
    {
        Directory.Delete(Application.persistentDataPath, true);
    }

    bool Run(params string[] lines)
    {
        bool running = true;
        // Only the last command's result is returned; an earlier false is overwritten.
        foreach (string line in lines) running = host.Run(line);
        return running;
    }

    static T Find<T>() where T : MonoBehaviour
    {
        return UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
    }

    static int[,,] Table()
    {
        int[,,] table = (int[,,])typeof(Main).GetField("table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Find<Main>());
        // A copy, so a snapshot taken before a turn keeps its values for comparison after it.
        return (int[,,])table.Clone();
    }

    // Cube n starts as cube{X}{Y}{Z}, counted x first, then y, then z.
    static Transform Cube(int n)
    {
        // For cube 4: x = 3 % 3 + 1 = 1, y = 3 / 3 % 3 + 1 = 2, z = 3 / 9 + 1 = 1. That gives
        // cube121, which Host places at (-1, 0, -1).
        return GameObject.scene.Find(o => o.name == "cube" + ((n - 1) % 3 + 1) + ((n - 1) / 3 % 3 + 1) + ((n - 1) / 9 + 1)).transform;
    }

    static void AssertNear(Vector3 expected, Vector3 actual)
    {
        // Turns add float error, so each axis may be off by up to 0.01.
        Assert.True(Math.Abs(expected.x - actual.x) < 0.01f && Math.Abs(expected.y - actual.y) < 0.01f && Math.Abs(expected.z - actual.z) < 0.01f,
            "expected " + expected + ", was " + actual);
    }

    // table[i,j,k] names the cube at (i-2, 2-j, k-2).
    static void AssertTableMatchesCubes()
    {
        int[,,] table = Table();
        for (int i = 1; i <= 3; i++)
            for (int j = 1; j <= 3; j++)
                for (int k = 1; k <= 3; k++)
                    AssertNear(new Vector3(i - 2, 2 - j, k - 2), Cube(table[i, j, k]).position);
    }

    static void AssertSolved()
    {
        AssertTableMatchesCubes();
        for (int n = 1; n <= 27; n++)
        {
            Quaternion rotation = Cube(n).rotation;
            // An unturned cube has w of 1 or -1, both the identity rotation; any turn left over
            // moves |w| away from 1.
            Assert.True(Math.Abs(Math.Abs(rotation.w) - 1f) < 0.001f, "cube " + n + " is turned");
        }
        // table[1,3,1] is the corner (-1, -1, -1), where cube111, number 1, starts; table[3,1,3]
        // is (1, 1, 1), where cube333, number 27, starts.
        Assert.Equal(1, Table()[1, 3, 1]);
        Assert.Equal(27, Table()[3, 1, 3]);
    }

    static int Count(string text, string line)
    {
        // Counts log lines equal to the whole text, allowing a trailing carriage return, so a line
        // that only contains the text is not counted.
        return Regex.Matches(text, "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline).Count;
    }

    [Fact]
    public void MenuPlayLoadsGameHelpLoadsHelpExitQuits()
    {
        Run("click Play");
        Assert.NotNull(Find<Main>());
        Run("click Back", "click Help");
        Assert.NotNull(Find<Help>());
        Run("click Back");
        Assert.NotNull(Find<Main_menu>());
        Assert.False(Run("click Exit"));
    }

    [Fact]
    public void HelpScalesThePanelByCanvasWidthAndBackLoadsMenu()
    {
        Run("click Help");
        // The stub canvas is 1920 pixels wide, and the scale must also appear in the log.
        Assert.Equal(1.875f, Find<Help>().tr.localScale.x);
        Assert.Contains("Scale-1.875", log.ToString());
        Run("click Back");
        Assert.NotNull(Find<Main_menu>());
    }

    [Fact]
    public void NewGameStartsSolved()
    {
        Run("click Play");
        AssertSolved();
        Assert.Equal(4, Table()[1, 2, 1]);
        AssertNear(new Vector3(-1f, 0f, -1f), Cube(4).position);
    }

    [Fact]
    public void EveryKeyTurnsItsLayerAndTheTableFollowsTheCubes()
    {
        Run("click Play");
        foreach (string key in "Q W E A S D T G B R F V U J M Y H N I O".Split(' '))
        {
            int[,,] before = Table();
            // Ten steps of 0.02 s each are taken as enough for a turn to end before the next key.
            Run("key " + key, "wait 10");
            Assert.NotEqual(before, Table());
            AssertTableMatchesCubes();
        }

        // A key pressed in a frame that has no fixed step.
        int[,,] last = Table();
        // Sends Update without FixedUpdate, as in a frame with no fixed step. Pressed is cleared
        // by hand because Host.Step, which clears it, is not used here.
        Input.pressed.Add(KeyCode.Q);
        foreach (GameObject gameObject in GameObject.scene.ToArray()) gameObject.SendMessage("Update");
        Input.pressed.Clear();
        Run("wait 10");
        Assert.NotEqual(last, Table());
        AssertTableMatchesCubes();
    }

    [Fact]
    public void AKeyDuringATurnIsIgnored()
    {
        // W arrives on the step after Q, while Q's turn still runs. The end state is solved only
        // if W did nothing and A turned Q's layer back.
        Run("click Play", "key Q", "key W", "wait 20", "key A");
        Run("wait 10");
        AssertSolved();
    }

    [Fact]
    public void DragSelectsTheTurnAndAShortDragTurnsNothing()
    {
        // After 100 steps, a 5-pixel drag must turn nothing. A 40-pixel drag on the same strip
        // turns a layer, which key R then turns back.
        Run("click Play", "wait 100", "drag FaceFWD Row1 5 0", "wait 10");
        AssertSolved();
        Run("drag FaceFWD Row1 40 0", "wait 10");
        AssertTableMatchesCubes();
        Run("key R", "wait 10");
        AssertSolved();
    }

    [Fact]
    public void UndoReversesTheLastTurnAndThenNothing()
    {
        // Backspace undoes Q, and the UndoRotation button then undoes T; the last Backspace finds
        // nothing to undo.
        Run("click Play", "key T", "wait 10", "key Q", "wait 10", "key Backspace", "wait 10");
        Run("click UndoRotation", "wait 10");
        AssertSolved();
        Run("key Backspace", "wait 10");
        AssertSolved();
    }

    [Fact]
    public void MixMakesFourteenTurnsAndClearsUndo()
    {
        Run("click Play", "click GenerateRandomRotations", "wait 200");
        // The mix logs one "Add Rotation" line per turn, and a Backspace afterwards leaves the
        // table as mixed.
        Assert.Equal(14, Count(log.ToString(), "Add Rotation"));
        AssertTableMatchesCubes();
        int[,,] mixed = Table();
        Run("key Backspace", "wait 10");
        Assert.Equal(mixed, Table());
    }

    [Fact]
    public void BackSavesAndPlayResumes()
    {
        Run("click Play", "key Q", "wait 10", "key T", "wait 10");
        int[,,] table = Table();
        Vector3 position = Cube(1).position;
        Quaternion rotation = Cube(1).rotation;
        // Escape loads the menu and writes both save files. Position and rotation must then come
        // back exactly equal, not just near.
        Run("key Escape");
        Assert.NotNull(Find<Main_menu>());
        Assert.True(File.Exists(Application.persistentDataPath + "/gamesave.save"));
        Assert.True(File.Exists(Application.persistentDataPath + "/gamesave_json.save"));
        Run("click Play");
        Assert.Equal(table, Table());
        AssertTableMatchesCubes();
        Assert.Equal(position, Cube(1).position);
        Assert.Equal(rotation, Cube(1).rotation);
    }

    [Fact]
    public void BackIsIgnoredWhileATurnRuns()
    {
        // Back on the step right after Q, while the turn runs, leaves the game loaded and writes
        // no save.
        Run("click Play", "key Q", "click Back");
        Assert.NotNull(Find<Main>());
        Assert.False(File.Exists(Application.persistentDataPath + "/gamesave.save"));
    }

    [Fact]
    public void MalformedSaveIsLoggedAndTheCubeStartsSolved()
    {
        // With truncated JSON, the failure shows in the log and the game falls back to a solved
        // cube.
        File.WriteAllText(Application.persistentDataPath + "/gamesave.save", "{\"cubesList\": [1, 2");
        Run("click Play");
        Assert.Contains("JsonException", log.ToString());
        AssertSolved();
    }

    [Fact]
    public void ResetDeletesTheSaveAndStartsSolved()
    {
        Run("click Play", "key Q", "wait 10", "click Back", "click Play", "click Reset");
        Assert.False(File.Exists(Application.persistentDataPath + "/gamesave.save"));
        AssertSolved();
    }

    [Fact]
    public void CameraZoomsWithinBoundsAndOrbitsByAtMostFiveAStep()
    {
        Run("click Play");
        CameraRotate camera = Find<CameraRotate>();
        // The wheel and the zoomPlus button together bring r to 9.5. Thirty more wheel steps stop
        // at 5, and 110 zoomMinus clicks stop at 30.
        Run("wheel 1", "click zoomPlus", "wait 1");
        Assert.Equal(9.5f, camera.r);
        for (int i = 0; i < 30; i++) Run("wheel 1");
        Assert.Equal(5f, camera.r);
        for (int i = 0; i < 110; i++) Run("click zoomMinus");
        Assert.Equal(30f, camera.r);

        // With the right button held, the pointer moves 40 pixels left and 3 up. In that one step
        // angleXZ goes only from -90 to -85, and angleY from 30 to 27.
        Run("orbit Mouse1 -40 3");
        Assert.Equal(-85f, camera.angleXZ);
        Assert.Equal(27f, camera.angleY);
        // With the left button, orbiting needs the pointer over the image. Before pointer enter
        // and after pointer exit the angle stays; in between it goes from -85 to -80.
        Run("orbit Mouse0 -40 0");
        Assert.Equal(-85f, camera.angleXZ);
        Run("pointer enter", "orbit Mouse0 -40 0", "pointer exit", "orbit Mouse0 -40 0");
        Assert.Equal(-80f, camera.angleXZ);

        // After 300 steps the camera has settled at r = 30 on the sphere set by the two angles;
        // the expected point uses 3.14 for π.
        Run("wait 300");
        float angleXZ = -80f * 3.14f / 180f, angleY = 27f * 3.14f / 180f;
        AssertNear(new Vector3(30f * (float)(Math.Cos(angleXZ) * Math.Cos(angleY)), 30f * (float)Math.Sin(angleY), 30f * (float)(Math.Sin(angleXZ) * Math.Cos(angleY))),
            camera.camera.transform.position);
    }

    [Fact]
    public void AdShowsOnceAfterThirtySecondsAndGoToGameLoadsMenu()
    {
        // 1491 steps of 0.02 s reach 29.82 s with no ad finished; 110 more reach 32.02 s, when
        // exactly one ad has shown.
        Run("click Play", "wait 1490");
        Assert.Equal(0, Count(log.ToString(), "Finished"));
        Run("wait 110");
        Assert.Equal(1, Count(log.ToString(), "Finished"));
        Assert.Equal(1, Count(log.ToString(), "Showing ad rewardedVideo"));
        Run("click goToGAame");
        Assert.NotNull(Find<Main_menu>());

        // The ad is not ready until long after 30 s: it is still shown once.
        FieldInfo ready = typeof(UnityEngine.Monetization.Monetization).GetField("initialized", BindingFlags.Static | BindingFlags.NonPublic);
        Run("click Play");
        // Ready is cleared on the step after Play, so the 30 s pass while the ad service is not
        // ready. One step after it is ready again, the second ad shows.
        ready.SetValue(null, false);
        Run("wait 1600");
        ready.SetValue(null, true);
        Run("wait 1");
        Assert.Equal(2, Count(log.ToString(), "Showing ad rewardedVideo"));
    }
}
