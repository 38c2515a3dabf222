/*
 * Turns a mouse drag on one sticker collider into a slice turn on Main. Start reads the slice kind
 * and number from this object's name and the face from its parent's name; the mouse callbacks
 * track press and hover, and Update stores a world-space origin at press, then measures the drag
 * every frame and, once one axis passes zone, calls main.rotate with a direction chosen per face.
 * Clearing isClicked afterwards makes each drag produce at most one turn. The static isLocked is
 * shared by every instance and by Main, which sets it when a turn is queued and clears it in
 * rotateCube.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MouseIteraction : MonoBehaviour
{

    public GameObject obj;
    bool isClicked;
    bool isClickedOn;
    bool isOver;
    /// <summary>
    /// Re-armed on press and on leaving the collider, so the next hovered Update stores a new drag
    /// origin.
    /// </summary>
    bool isFirst = true;
    Vector3 mouseWorldPos;
    Vector3 vect1;
    string name;
    string rotCase;
    string faceCase;
    int number;
    /// <summary>
    /// Drag threshold in world units, measured between points 2 units in front of the camera.
    /// </summary>
    float zone = 0.1f;
    Main main;
    public Camera camera;
    /// <summary>
    /// Static, so one value covers every sticker: while it is true, no origin is stored and no drag
    /// is evaluated.
    /// </summary>
    public static bool isLocked = false;

    public static void LockMouse()
    {
        isLocked = true;
    }

    public static void unLockMouse()
    {
        isLocked = false;
    }
    void Start()
    {

        main = FindObjectOfType(typeof(Main)) as Main;
        obj = gameObject;
        // The parent's name selects the face branch in Update; any name other than the six handled
        // faces matches no case and does nothing.
        faceCase = obj.transform.parent.name;
        name = obj.name;
        // The last character is the number and the rest is the case, so Row3 gives number 3 and
        // rotCase Row, while Row12 would give number 2 and rotCase Row1; a name that does not end
        // in a digit makes int.Parse throw.
        number = int.Parse(name.Substring(name.Length - 1));
        rotCase = name.Substring(0, name.Length - 1);

    }

    void OnMouseEnter()
    {
        
    }
    /// <summary>
    /// Unity sends OnMouseUp to the collider that received the press even if the pointer has moved
    /// off it, so releasing anywhere ends this drag.
    /// </summary>
    void OnMouseUp()
    {
        isClicked = false;
        isClickedOn = false;
    }
    void OnMouseDown()
    {
        isClicked = true;
        isFirst = true;

    }
    void OnMouseExit()
    {
        isOver = false;
        // If the button is still held, coming back over this collider stores a fresh origin; until
        // then, Update keeps measuring from the old one.
        isFirst = true;


    }
    void OnMouseOver()
    {
        isOver = true;

        if (isClicked)
        {
            isClickedOn = true;
        }

        if (isClicked)
        {
        }
    }

    void Update()
    {



        // Stores the origin once per press, only while hovering and unlocked, taking the mouse at
        // depth 2 so later points are comparable with it.
        if (isClicked && isOver && isFirst && !isLocked) // Условия для начала вращения
        {
            print("store pos-" + name);
            mouseWorldPos = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 2f));
            isFirst = false;

        }

        // Runs on every frame of the press, including the one that stored the origin, where the
        // drag is zero; holding the right button pauses evaluation without ending the press.
        if (isClicked && !Input.GetKey(KeyCode.Mouse1) && !isLocked) //Начало вращения
        {
            Vector3 vect2 = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 2));
            Vector3 vect = vect2 - mouseWorldPos;
            // Each face maps drags onto world axes with its own signs, and opposite faces reverse
            // them: a positive x drag on a Row sticker sends true on FaceFWD but false on FaceAFT.
            switch (faceCase)
            {
                case "FaceFWD":
                    print("FaceFWD");
                    switch (rotCase)
                    {
                        case "Row":
                            print("Row");
                            if (vect.x > zone) { main.rotate("Row", number, true); isClicked = false; }
                            if (vect.x < -zone) { main.rotate("Row", number, false); isClicked = false; }
                            break;
                        case "Column":
                            print("Column");
                            // The middle column sticker also serves row 2: a sideways drag turns
                            // the middle row and a vertical drag turns column 2; if both axes pass
                            // zone in one frame, the first rotate locks the mouse and the second
                            // call is ignored.
                            if (number == 2)
                            {
                                if (vect.x > zone) { main.rotate("Row", number, true); isClicked = false; }
                                if (vect.x < -zone) { main.rotate("Row", number, false); isClicked = false; }
                            }

                            if (vect.y > zone) { main.rotate(rotCase, number, true); isClicked = false; }
                            if (vect.y < -zone) { main.rotate(rotCase, number, false); isClicked = false; }
                            break;

                    }
                    break;

                case "FaceUPR":
                    print("FaceUPR");
                    switch (rotCase)
                    {
                        case "Layer":

                            // On the top face, the middle layer sticker also turns column 2 with a
                            // z drag, while x drags turn the layer itself.
                            if (number == 2)
                            {
                                if (vect.z > zone) { main.rotate("Column", number, true); isClicked = false; }
                                if (vect.z < -zone) { main.rotate("Column", number, false); isClicked = false; }
                            }
                            if (vect.x > zone) { print("Layer >"); main.rotate(rotCase, number, true); isClicked = false; }
                            if (vect.x < -zone) { print("Layer <"); main.rotate(rotCase, number, false); isClicked = false; }
                            break;
                        case "Column":
                            // Top-face columns respond to z drags, because columns turn about the
                            // x axis.
                            if (vect.z > zone) { print("Column >"); main.rotate(rotCase, number, true); isClicked = false; }
                            if (vect.z < -zone) { print("Column <"); main.rotate(rotCase, number, false); isClicked = false; }
                            break;

                    }
                    break;
                case "FaceR":
                    print("FaceR");
                    switch (rotCase)
                    {
                        case "Row":
                            print("Row");
                            // Side-face rows respond to z drags, with FaceL below using the
                            // opposite signs.
                            if (vect.z > zone) { main.rotate("Row", number, true); isClicked = false; }
                            if (vect.z < -zone) { main.rotate("Row", number, false); isClicked = false; }
                            break;
                        case "Layer":
                            print("Layer");
                            if (number == 2)
                            {
                                if (vect.z > zone) { main.rotate("Row", number, true); isClicked = false; }
                                if (vect.z < -zone) { main.rotate("Row", number, false); isClicked = false; }
                            }

                            // On FaceR a positive y drag sends false to the layer, which is the
                            // reverse of FaceL.
                            if (vect.y > zone) { main.rotate(rotCase, number, false); isClicked = false; }
                            if (vect.y < -zone) { main.rotate(rotCase, number, true); isClicked = false; }
                            break;

                    }
                    break;
                case "FaceL":
                    print("FaceL");
                    switch (rotCase)
                    {
                        case "Row":
                            print("Row");
                            if (vect.z > zone) { main.rotate("Row", number, false); isClicked = false; }
                            if (vect.z < -zone) { main.rotate("Row", number, true); isClicked = false; }
                            break;
                        case "Layer":
                            print("Layer");
                            if (number == 2)
                            {
                                if (vect.z > zone) { main.rotate("Row", number, false); isClicked = false; }
                                if (vect.z < -zone) { main.rotate("Row", number, true); isClicked = false; }
                            }

                            if (vect.y > zone) { main.rotate(rotCase, number, true); isClicked = false; }
                            if (vect.y < -zone) { main.rotate(rotCase, number, false); isClicked = false; }
                            break;

                    }
                    break;
                case "FaceLWR":
                    print("FaceLWR");
                    switch (rotCase)
                    {
                        case "Layer":

                            if (number == 2)
                            {
                                // The bottom face reverses every direction used by FaceUPR.
                                if (vect.z > zone) { main.rotate("Column", number, false); isClicked = false; }
                                if (vect.z < -zone) { main.rotate("Column", number, true); isClicked = false; }
                            }
                            if (vect.x > zone) { print("Layer >"); main.rotate(rotCase, number, false); isClicked = false; }
                            if (vect.x < -zone) { print("Layer <"); main.rotate(rotCase, number, true); isClicked = false; }
                            break;
                        case "Column":
                            if (vect.z > zone) { print("Column >"); main.rotate(rotCase, number, false); isClicked = false; }
                            if (vect.z < -zone) { print("Column <"); main.rotate(rotCase, number, true); isClicked = false; }
                            break;

                    }
                    break;
                case "FaceAFT":
                    print("FaceAFT");
                    switch (rotCase)
                    {
                        case "Row":
                            print("Row");
                            if (vect.x > zone) { print("Row >"); main.rotate("Row", number, false); isClicked = false; }
                            if (vect.x < -zone) { print("Row <"); main.rotate("Row", number, true); isClicked = false; }
                            break;
                        case "Column":
                            print("Column");
                            if (number == 2)
                            {
                                if (vect.x > zone) { print("Row >"); main.rotate("Row", number, false); isClicked = false; }
                                if (vect.x < -zone) { print("Row <"); main.rotate("Row", number, true); isClicked = false; }
                            }

                            if (vect.y > zone) { print("Column >"); main.rotate(rotCase, number, false); isClicked = false; }
                            if (vect.y < -zone) { print("Column <"); main.rotate(rotCase, number, true); isClicked = false; }
                            break;

                    }
                    break;
            }


        }

    }
}
