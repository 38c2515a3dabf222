/*
 * Plays the engine's part, since there is no engine here: builds the three scenes that the scripts
 * load by name, steps their scripts, and turns typed commands into the player's input. The objects
 * are blank placeholders: no art and no renderer.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Host
{
    /// <summary>
    /// Each of the six face objects gets one child per strip name, so a game scene holds 54 strip
    /// objects. The drag command finds one by its face parent's name and its own name, as in "drag
    /// FaceFWD Row1".
    /// </summary>
    static string[] faces = { "FaceFWD", "FaceAFT", "FaceL", "FaceR", "FaceUPR", "FaceLWR" };
    static string[] strips = { "Row1", "Row2", "Row3", "Column1", "Column2", "Column3", "Layer1", "Layer2", "Layer3" };

    /// <summary>
    /// Input, the quit flag and the scene request are static, so each new Host clears them first.
    /// The pointer starts at the screen's centre, (960, 540) on the 1920 by 1080 screen.
    /// </summary>
    public Host()
    {
        Application.quitRequested = false;
        SceneManager.requested = null;
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        Load("Main_menu");
    }

    // Drops the current scene's objects, builds the named scene and starts its scripts.
    public void Load(string sceneName)
    {
        Debug.Log("Scene " + sceneName);
        // Clearing the list is all that unloading takes: Send only reaches objects in it, so the
        // old scripts get no further messages or coroutine steps.
        GameObject.scene.Clear();
        switch (sceneName)
        {
            case "Main_menu":
                GameObject menu = new GameObject("Menu");
                menu.AddComponent<Main_menu>();
                menu.AddComponent<UnityAdsScript>();
                break;
            case "Help":
                Help help = new GameObject("Help").AddComponent<Help>();
                help.canvas = new GameObject("Canvas").AddComponent<Canvas>();
                help.tr = new GameObject("Panel").AddComponent<RectTransform>();
                break;
            case "Game":
                Main main = new GameObject("Main").AddComponent<Main>();
                // Builds 27 cubes named cube{x}{y}{z}, each index 1 to 3, placed at index minus 2,
                // so cube123 sits at (-1, 0, 1). Main must declare a public field of each such
                // name, or GetField gives null and SetValue throws.
                for (int z = 1; z <= 3; z++)
                {
                    for (int y = 1; y <= 3; y++)
                    {
                        for (int x = 1; x <= 3; x++)
                        {
                            GameObject cube = new GameObject("cube" + x + y + z);
                            cube.transform.position = new Vector3(x - 2, y - 2, z - 2);
                            typeof(Main).GetField(cube.name).SetValue(main, cube);
                        }
                    }
                }
                GameObject cameraObject = new GameObject("Camera");
                CameraRotate cameraRotate = cameraObject.AddComponent<CameraRotate>();
                cameraRotate.camera = cameraObject.AddComponent<Camera>();
                cameraRotate.angleXZ = -90f;
                cameraRotate.angleY = 30f;
                new GameObject("Image").AddComponent<ImageMouse>();
                foreach (string face in faces)
                {
                    Transform faceTransform = new GameObject(face).transform;
                    foreach (string strip in strips)
                    {
                        GameObject stripObject = new GameObject(strip);
                        stripObject.transform.parent = faceTransform;
                        stripObject.AddComponent<MouseIteraction>().camera = cameraRotate.camera;
                    }
                }
                new GameObject("Ads").AddComponent<UnityAdsPlacement>();
                break;
        }
        // Start goes out only after every object of the scene exists, so a script's Start can find
        // the others.
        Send("Start");
    }

    void Send(string methodName)
    {
        // Iterates a snapshot because a script that makes a GameObject adds it to the scene list,
        // which would throw inside the foreach; objects made during the send miss this message.
        foreach (GameObject gameObject in GameObject.scene.ToArray())
        {
            gameObject.SendMessage(methodName);
        }
    }

    // One fixed step: FixedUpdate, the step's events, Update, then the coroutines. A scene asked for
    // is loaded after the step. False once the game has asked to quit.
    public bool Step(System.Action events = null)
    {
        Send("FixedUpdate");
        // The step's events run between FixedUpdate and Update, so the scripts' Update sees what a
        // click or mouse event changed.
        if (events != null) events();
        Send("Update");
        Send("ResumeCoroutines");
        // Input lasts one step: held keys, presses and the wheel are cleared here. A command that
        // holds a button across steps must add it again each step, as drag does.
        Input.held.Clear();
        Input.pressed.Clear();
        Input.scrollWheel = 0f;
        // The request is cleared before Load, so a Start that asks for another scene leaves that
        // request for the next step instead of loading it at once.
        if (SceneManager.requested != null)
        {
            string sceneName = SceneManager.requested;
            SceneManager.requested = null;
            Load(sceneName);
        }
        return !Application.quitRequested;
    }

    static Vector3 Pixels(string dx, string dy)
    {
        return new Vector3(float.Parse(dx, CultureInfo.InvariantCulture), float.Parse(dy, CultureInfo.InvariantCulture), 0f);
    }

    // Runs one typed command (README.md lists them). False once the game has asked to quit.
    public bool Run(string line)
    {
        // A blank line gives no words, so words[0] throws IndexOutOfRangeException and ends in the
        // unknown-command message; so do missing arguments, unparsable numbers and unknown key
        // names.
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "click":
                    // Sends the word as a method name to every object's scripts during one step,
                    // e.g. "click Play" reaches any script with a Play method. A name that no
                    // script has still takes a step and logs nothing.
                    return Step(() => Send(words[1]));
                case "key":
                    KeyCode key = System.Enum.Parse<KeyCode>(words[1]);
                    Input.held.Add(key);
                    Input.pressed.Add(key);
                    return Step();
                case "wait":
                    // Steps the given count and stops as soon as the game asks to quit; a count of
                    // zero or less steps nothing and returns true.
                    for (int i = int.Parse(words[1]); i > 0; i--)
                    {
                        if (!Step()) return false;
                    }
                    return true;
                case "drag":
                    GameObject strip = GameObject.scene.Find(o => o.name == words[2] && o.transform.parent != null && o.transform.parent.name == words[1]);
                    // The offset is parsed before the null check, so bad numbers are reported even
                    // when no strip matches.
                    Vector3 move = Pixels(words[3], words[4]);
                    if (strip == null) break;
                    // Three steps: press on the strip with the left button, then move the pointer
                    // by the offset and leave, then release with the button up. "drag FaceFWD Row1
                    // 40 0" moves the pointer 40 pixels right, and it stays there for later
                    // commands.
                    Input.held.Add(KeyCode.Mouse0);
                    Step(() => { strip.SendMessage("OnMouseEnter"); strip.SendMessage("OnMouseOver"); strip.SendMessage("OnMouseDown"); });
                    // The first step cleared the held keys, so the button is held again for the
                    // move.
                    Input.held.Add(KeyCode.Mouse0);
                    Input.mousePosition += move;
                    Step(() => strip.SendMessage("OnMouseExit"));
                    return Step(() => strip.SendMessage("OnMouseUp"));
                case "orbit":
                    Input.held.Add(System.Enum.Parse<KeyCode>(words[1]));
                    // The button is held and the pointer moves within the same single step;
                    // positions add up over commands.
                    Input.mousePosition += Pixels(words[2], words[3]);
                    return Step();
                case "wheel":
                    Input.scrollWheel = float.Parse(words[1], CultureInfo.InvariantCulture);
                    return Step();
                case "pointer":
                    // Calls the image's pointer handlers directly, as the event system would when
                    // the pointer enters or leaves it; any word other than enter or exit is
                    // unknown.
                    ImageMouse image = Object.FindObjectOfType(typeof(ImageMouse)) as ImageMouse;
                    if (image == null) break;
                    if (words[1] == "enter") return Step(() => image.OnPointerEnter(new PointerEventData()));
                    if (words[1] == "exit") return Step(() => image.OnPointerExit(new PointerEventData()));
                    break;
                case "show":
                    foreach (GameObject gameObject in GameObject.scene)
                    {
                        if (gameObject.name.StartsWith("cube") || gameObject.name == "Camera") Debug.Log(gameObject.name + " " + gameObject.transform.position);
                    }
                    return Step();
            }
        }
        catch (System.Exception e) when (e is System.IndexOutOfRangeException || e is System.FormatException || e is System.ArgumentException)
        {
        }
        // Reached by a command word that matches no case, by a break (no matching strip or image)
        // or by a caught exception; it takes no step and keeps the game running.
        Debug.Log("Unknown command: " + line);
        return true;
    }
}
