/*
 * Drives a 3×3×3 puzzle cube by keeping its 27 objects under ids 1 to 27 and a position table that
 * records which id sits in each grid cell, then turning slices both on screen and in that table.
 * Keys and MouseIteraction call rotate, which goes through addRotation to build a CubeRotation
 * with an axis and a cube set, queue it, and push its reverse onto an undo stack. Update starts
 * one queued turn at a time, and rotateCube animates it over several frames, changing the table
 * through RotationMatrix only at 90 degrees. DataEditor restores the state in Start and saves it
 * in Back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class Main : MonoBehaviour
{
    public GameObject cube111;
    public GameObject cube211;
    public GameObject cube311;
    public GameObject cube121;
    public GameObject cube221;
    public GameObject cube321;
    public GameObject cube131;
    public GameObject cube231;
    public GameObject cube331;
    public GameObject cube112;
    public GameObject cube212;
    public GameObject cube312;
    public GameObject cube122;
    public GameObject cube222;
    public GameObject cube322;
    public GameObject cube132;
    public GameObject cube232;
    public GameObject cube332;
    public GameObject cube113;
    public GameObject cube213;
    public GameObject cube313;
    public GameObject cube123;
    public GameObject cube223;
    public GameObject cube323;
    public GameObject cube133;
    public GameObject cube233;
    public GameObject cube333;
    DataEditor dataEditor;
    public GameObject gm;
    /// <summary>
    /// Indexed [i,j,k] with each index from 1 to 3 and index 0 unused, hence size 4; each cell
    /// holds the cubes key of the object occupying that grid position, and every turn permutes
    /// these ids.
    /// </summary>
    int[,,] table = new int[4, 4, 4];
    int[,,] tableLoad = new int[4, 4, 4];
    RotationMatrix rMatrix;
    int[,] rotTable = new int[4, 4];
    int number = 1;
    float rotAngle = 1f;
    Dictionary<int, GameObject> rotCubes;
    /// <summary>
    /// Filled once in Start and never changed after that; turns move ids between table cells, never
    /// between keys.
    /// </summary>
    Dictionary<int, GameObject> cubes;
    public List<Transform> cubesTransformsList;
    CubeRotation cubeRotation;
    /// <summary>
    /// Used first-in first-out: Update takes element 0, while addRotation and UndoRotation append
    /// at the end.
    /// </summary>
    List<CubeRotation> rotationsList; // Очередь вращений
    /// <summary>
    /// Used as a stack: UndoRotation takes the last element, so undos run newest first; it is
    /// cleared after a mix, so the shuffle cannot be undone.
    /// </summary>
    List<CubeRotation> rotationsUndoList; // Отмена вращений

    List<Transform> transformList;

    Vector3 zeroPoint; // Точка в 0,0,0 куба
    string rotateCase;
    /// <summary>
    /// True from the frame a turn is dequeued until it reaches 90 degrees; while true it blocks
    /// further dequeues, rotate and Back.
    /// </summary>
    bool cubeInRotation;
    /// <summary>
    /// Set when a turn finishes and read only by the mix step in Update to queue the next random
    /// turn.
    /// </summary>
    bool nextRotation;
    bool isColumn;
    bool rotDirection;
    bool mixCubes;
    int counterMix;
    /// <summary>
    /// Degrees turned so far in the current animated turn; reset to 0 when it reaches 90.
    /// </summary>
    float angle;
    /// <summary>
    /// Logs each layer k as three lines for j = 1, 2, 3 with i running left to right; with the
    /// starting layout, layer 1 prints 7 8 9, then 4 5 6, then 1 2 3.
    /// </summary>
    public void printCubes()
    {
        print("printCubes");
        print("Layer 1___________________");
        print(table[1, 1, 1] + " " + table[2, 1, 1] + " " + table[3, 1, 1]);
        print(table[1, 2, 1] + " " + table[2, 2, 1] + " " + table[3, 2, 1]);
        print(table[1, 3, 1] + " " + table[2, 3, 1] + " " + table[3, 3, 1]);

        print("Layer 2___________________");
        print(table[1, 1, 2] + " " + table[2, 1, 2] + " " + table[3, 1, 2]);
        print(table[1, 2, 2] + " " + table[2, 2, 2] + " " + table[3, 2, 2]);
        print(table[1, 3, 2] + " " + table[2, 3, 2] + " " + table[3, 3, 2]);

        print("Layer 3___________________");
        print(table[1, 1, 3] + " " + table[2, 1, 3] + " " + table[3, 1, 3]);
        print(table[1, 2, 3] + " " + table[2, 2, 3] + " " + table[3, 2, 3]);
        print(table[1, 3, 3] + " " + table[2, 3, 3] + " " + table[3, 3, 3]);

        print("___________________");

    }
    void Start()
    {
        cubeInRotation = false;

        rotCubes = new Dictionary<int, GameObject>();
        cubes = new Dictionary<int, GameObject>();
        rMatrix = new RotationMatrix();
        rotationsList = new List<CubeRotation>();
        rotationsUndoList = new List<CubeRotation>();

        // Keys 1 to 27 must match the numbers written into table below, because table cells are
        // looked up in this dictionary.
        cubes.Add(1, cube111);
        cubes.Add(2, cube211);
        cubes.Add(3, cube311);
        cubes.Add(4, cube121);
        cubes.Add(5, cube221);
        cubes.Add(6, cube321);
        cubes.Add(7, cube131);
        cubes.Add(8, cube231);
        cubes.Add(9, cube331);
        cubes.Add(10, cube112);
        cubes.Add(11, cube212);
        cubes.Add(12, cube312);
        cubes.Add(13, cube122);
        cubes.Add(14, cube222);
        cubes.Add(15, cube322);
        cubes.Add(16, cube132);
        cubes.Add(17, cube232);
        cubes.Add(18, cube332);
        cubes.Add(19, cube113);
        cubes.Add(20, cube213);
        cubes.Add(21, cube313);
        cubes.Add(22, cube123);
        cubes.Add(23, cube223);
        cubes.Add(24, cube323);
        cubes.Add(25, cube133);
        cubes.Add(26, cube233);
        cubes.Add(27, cube333);

        // Layers k run 1..3 and j runs from 3 down to 1, so id = i + 3·(3 − j) + 9·(k − 1); for
        // example table[1,3,1] = 1, table[1,1,1] = 7 and table[2,1,3] = 26.
        int n = 1;
        for (int k = 1; k <= 3; k++)
        {
            for (int j = 3; j >= 1; j--)
            {
                for (int i = 1; i <= 3; i++)
                {
                    table[i, j, k] = n;
                    n++;
                }
            }
        }

        transformList = new List<Transform>();

        foreach (GameObject cube in cubes.Values)
        {
            transformList.Add(cube.transform);
        }

        print("new dataEditor");
        dataEditor = new DataEditor();
        // When saved data exists, the table and every cube transform are overwritten in the same
        // i, j, k order, so saved index n − 1 pairs with id n.
        if (dataEditor.CheckFile() == true)
        {
            print("Exists");
            dataEditor.LoadData();
            List<int> load = dataEditor.gameData.cubesList;
            n = 1;
            for (int k = 1; k <= 3; k++)
            {
                for (int j = 3; j >= 1; j--)
                {
                    for (int i = 1; i <= 3; i++)
                    {
                        table[i, j, k] = load[n - 1];
                        // Cube id n gets the nth saved transform whatever cell the table now
                        // assigns it, so this relies on transforms being saved in id order.
                        cubes[n].transform.position = dataEditor.getPosition(n - 1);
                        cubes[n].transform.rotation = dataEditor.getQuaternion(n-1);
                        n++;
                    }
                }
            }
        }



        // Pivot for every slice turn in rotateCube, so the cube's centre has to sit at the world
        // origin.
        zeroPoint = new Vector3(0f, 0f, 0f);

        print("___________________");

    }
    /// <summary>
    /// Copies the i = column slice into a 3×3 matrix, with matrix (j, i) taken from table[column,
    /// i, 4 − j] (so matrix (1,1) is table[column,1,3]), rotates it, and writes it back through the
    /// same mapping; changing the mapping on one side only would scramble the slice instead of
    /// turning it.
    /// </summary>
    void rotateMatrixColumn(int column, bool up) // column value left to right. up true CCW, false CW
    {
        print("rotate column");
        for (int i = 1; i <= 3; i++)
        {
            for (int j = 1; j <= 3; j++)
            {

                rMatrix.setMatrixVal(j, i, table[column, i, 4 - j]);

            }
        }
        rMatrix.printMatrix();
        if (up)
        { rMatrix.rotateCCW(); }
        else { rMatrix.rotateCW(); }
        rMatrix.printMatrix();
        for (int i = 1; i <= 3; i++)
        {
            for (int j = 1; j <= 3; j++)
            {

                table[column, i, 4 - j] = rMatrix.getMatrixVal(j, i);

            }
        }
    }
    /// <summary>
    /// Same read, rotate and write-back pattern for the j = row slice, where matrix (j, i) maps
    /// directly to table[j, row, i].
    /// </summary>
    void rotateMatrixRow(int row, bool lft) //rrow value from top tu bottom. left true CW, false CCW
    {
        print("rotate Row");
        for (int i = 1; i <= 3; i++)
        {
            for (int j = 1; j <= 3; j++)
            {

                rMatrix.setMatrixVal(j, i, table[j, row, i]);

            }
        }
        if (lft) { rMatrix.rotateCW(); } else { rMatrix.rotateCCW(); }
        for (int i = 1; i <= 3; i++)
        {
            for (int j = 1; j <= 3; j++)
            {

                table[j, row, i] = rMatrix.getMatrixVal(j, i);

            }
        }
    }
    /// <summary>
    /// Handles the k = layer slice, with matrix (j, i) mapped to table[4 − j, i, layer], which
    /// mirrors the i axis; on this mirrored view, cw true selects rotateCCW.
    /// </summary>
    void rotateMatrixLayer(int layer, bool cw) //layer bottom 3 до 1. left true CW, false CCW
    {
        print("rotate Layer");
        for (int i = 1; i <= 3; i++)
        {
            for (int j = 1; j <= 3; j++)
            {

                rMatrix.setMatrixVal(j, i, table[4 - j, i, layer]);

            }
        }
        rMatrix.printMatrix();
        if (cw) { rMatrix.rotateCCW(); } else { rMatrix.rotateCW(); }
        rMatrix.printMatrix();
        for (int i = 1; i <= 3; i++)
        {
            for (int j = 1; j <= 3; j++)
            {

                table[4 - j, i, layer] = rMatrix.getMatrixVal(j, i);

            }
        }
    }
    /// <summary>
    /// Called each frame while cubeInRotation is true; each call turns the turn's cubes by
    /// 500·deltaTime degrees about zeroPoint, and the table changes only once the total equals 90.
    /// </summary>
    public void rotateCube(CubeRotation cubeRotation)
    { // Начинаем вращение куба

        print("rotateCube");
        print("CubeRotation=" + cubeRotation);
        int numb = cubeRotation.getNumb();
        bool dir = cubeRotation.getDir();
        float rotSpeed = 500f;

        rotAngle = rotSpeed * Time.deltaTime;
        // An overshoot is turned back on the next call: at angle 85 with deltaTime 0.02, the step
        // of 10 reaches 95, the next call rotates by −5 to land on 90, and the call after that
        // finishes.
        if (angle > 90f) rotAngle = 90f - angle;

        // Finishing clears cubeInRotation so Update can dequeue the next turn and sets
        // nextRotation for the mix step; the table is updated only here, after the visual turn.
        if (angle == 90f)
        {
            print("stop");
            cubeInRotation = false; angle = 0f; nextRotation = true;
            switch (cubeRotation.getRotCase())
            {
                case RotCase.Column: rotateMatrixColumn(numb, dir); break;
                case RotCase.Row: rotateMatrixRow(numb, dir); break;
                case RotCase.Layer: rotateMatrixLayer(numb, dir); break;
                // A whole-cube turn updates the table as all three columns turned the same way,
                // matching the x axis that addRotation gives CubeX; numb is not used here.
                case RotCase.CubeX:
                    rotateMatrixColumn(1, dir);
                    rotateMatrixColumn(2, dir);
                    rotateMatrixColumn(3, dir);
                    break;
            }

        }
        else
        {
            foreach (GameObject cube in cubeRotation.getCubesToRot().Values)
            {
                cube.transform.RotateAround(zeroPoint, cubeRotation.getDirVect(), rotAngle);
            }
            angle = rotAngle + angle;
        }
        // Runs on every call, so the mouse lock taken when the turn was queued is released on its
        // first animated frame, while cubeInRotation keeps rotate blocked until the turn ends.
        MouseIteraction.unLockMouse();


    }
    /// <summary>
    /// Builds and queues one turn without the cubeInRotation and lock checks that rotate performs;
    /// RandomRotation calls it directly.
    /// </summary>
    public void addRotation(string rotCaseSet, int numberSet, bool rotDirectionSet)
    {
        print("Add Rotation");
        MouseIteraction.LockMouse();
        printCubes();
        // The name must match a RotCase member exactly (Column, Row, Layer or CubeX); any other
        // string makes Enum.Parse throw.
        RotCase rc = (RotCase)System.Enum.Parse(typeof(RotCase), rotCaseSet);

        Vector3 dirVect = new Vector3();
        // A fresh dictionary per turn gives each queued CubeRotation its own cube set; because the
        // set is read from the table now, it matches the screen only if every earlier queued turn
        // has finished.
        rotCubes = new Dictionary<int, GameObject>();
        int n = 1;

        switch (rc)
        {
            // Takes the 9 ids with i = numberSet, keyed 1 to 9, to spin about +x for true or −x
            // for false.
            case RotCase.Column:
                n = 1;
                for (int k = 1; k <= 3; k++)
                {
                    for (int j = 1; j <= 3; j++)
                    {
                        rotCubes.Add(n, cubes[table[numberSet, j, k]]);
                        n++;
                    }
                }

                if (rotDirectionSet) { dirVect.Set(1f, 0f, 0f); } else { dirVect.Set(-1f, 0f, 0f); }

                break;
            // Takes the 9 ids with j = numberSet; true spins about −y and false about +y.
            case RotCase.Row:
                n = 1;
                for (int k = 1; k <= 3; k++)
                {
                    for (int j = 1; j <= 3; j++)
                    {
                        rotCubes.Add(n, cubes[table[j, numberSet, k]]);
                        n++;
                    }
                }
                if (rotDirectionSet) { dirVect.Set(0f, -1f, 0f); } else { dirVect.Set(0f, 1f, 0f); }
                break;
            // Takes the 9 ids with k = numberSet; true spins about −z and false about +z.
            case RotCase.Layer:
                n = 1;
                for (int k = 1; k <= 3; k++)
                {
                    for (int j = 1; j <= 3; j++)
                    {
                        rotCubes.Add(n, cubes[table[j, k, numberSet]]);
                        n++;
                    }
                }
                if (rotDirectionSet) { dirVect.Set(0f, 0f, -1f); } else { dirVect.Set(0f, 0f, 1f); }
                break;
            // Takes all 27 ids and turns them about the same x axis a column uses, so numberSet
            // does not change which cubes move.
            case RotCase.CubeX:
                n = 1;
                for (int k = 1; k <= 3; k++)
                {
                    for (int j = 1; j <= 3; j++)
                    {
                        for (int i =1; i<=3; i++)
                        {
                            rotCubes.Add(n, cubes[table[i, j, k]]);
                            n++;
                        }

                    }
                }
                if (rotDirectionSet) { dirVect.Set(1f, 0f, 0f); } else { dirVect.Set(-1f, 0f, 0f); }
                break;
        }
        CubeRotation cubeRotation = new CubeRotation(rc, numberSet, rotDirectionSet);


        cubeRotation.setDirVect(dirVect);
        cubeRotation.setCubesToRot(rotCubes);

        rotationsList.Add(cubeRotation);
        print("RotationsList = " + rotationsList);

        //Create and add rotation to undo list
        CubeRotation rotUndo = cubeRotation.reverseRotation();
        // The reverse is pushed when the turn is queued, so undo history follows the order in
        // which turns were requested.
        rotationsUndoList.Add(rotUndo);

        print("setup rotate end");

    }
    /// <summary>
    /// Entry point for keys and mouse drags, ignored while a turn animates or the mouse is locked;
    /// because it locks at once, only the first call in a frame is accepted, so two keys pressed
    /// together queue one turn.
    /// </summary>
    public void rotate(string rotCaseSet, int numberSet, bool rotDirectionSet)
    {
        if (!cubeInRotation && !MouseIteraction.isLocked)
        {
            MouseIteraction.LockMouse();
            addRotation(rotCaseSet, numberSet, rotDirectionSet);

        }

    }

    void Update()
    {
        // GetKey fires on every frame Escape is held, so Back is retried until no turn is
        // animating.
        if (Input.GetKey(KeyCode.Escape)) Back();

        if (Input.GetKeyDown(KeyCode.Q))
        { rotate("Column", 1, true); }
        if (Input.GetKeyDown(KeyCode.W))
        { rotate("Column", 2, true); }
        if (Input.GetKeyDown(KeyCode.E))
        { rotate("Column", 3, true); }

        if (Input.GetKeyDown(KeyCode.A))
        { rotate("Column", 1, false); }
        if (Input.GetKeyDown(KeyCode.S))
        { rotate("Column", 2, false); }
        if (Input.GetKeyDown(KeyCode.D))
        { rotate("Column", 3, false); }

        if (Input.GetKeyDown(KeyCode.T))
        { rotate("Row", 1, true); }
        if (Input.GetKeyDown(KeyCode.G))
        { rotate("Row", 2, true); }
        if (Input.GetKeyDown(KeyCode.B))
        { rotate("Row", 3, true); }

        if (Input.GetKeyDown(KeyCode.R))
        { rotate("Row", 1, false); }
        if (Input.GetKeyDown(KeyCode.F))
        { rotate("Row", 2, false); }
        if (Input.GetKeyDown(KeyCode.V))
        { rotate("Row", 3, false); }

        if (Input.GetKeyDown(KeyCode.U))
        { rotate("Layer", 3, true); }
        if (Input.GetKeyDown(KeyCode.J))
        { rotate("Layer", 2, true); }
        if (Input.GetKeyDown(KeyCode.M))
        { rotate("Layer", 1, true); }

        if (Input.GetKeyDown(KeyCode.Y))
        { rotate("Layer", 3, false); }
        if (Input.GetKeyDown(KeyCode.H))
        { rotate("Layer", 2, false); }
        if (Input.GetKeyDown(KeyCode.N))
        { rotate("Layer", 1, false); }

        if (Input.GetKeyDown(KeyCode.I))
        { rotate("CubeX", 3, true); }
        if (Input.GetKeyDown(KeyCode.O))
        { rotate("CubeX", 3, false); }

        //Back Key to undo rotation
        if (Input.GetKeyDown(KeyCode.Backspace)){
            // Undo works even mid-turn: the reverse is appended behind whatever is already queued.
            UndoRotation();
        }
        // Работаем с очередью вращения
        if (rotationsList.Count > 0 && cubeInRotation == false)
        {
            print("Next rotation");
            nextRotation = false;
            cubeRotation = new CubeRotation(rotationsList[0]);

            print("Rotations list - " + rotationsList);
            rotationsList.RemoveAt(0);
            cubeInRotation = true;
        }

        //Запускаем и продолжаем вращение куба
        if (cubeInRotation) rotateCube(cubeRotation);

        // Автоматическое вращение при перемешивании куба

        if (nextRotation && mixCubes)
        {
            // counterMix starts at 1, so 14 random turns are queued, one each time the previous
            // turn finishes (nextRotation stays true only until the next dequeue); at 15 the undo
            // stack is cleared and mixing stops.
            if (counterMix < 15)
            {
                print("Random rotation - " + counterMix);
                RandomRotation();
                counterMix++;
            }
            else { rotationsUndoList.Clear(); mixCubes = false; }
        }

    }

    //Return to Main menu

    public void Back()
    {
        // Saves the table and cube transforms only when no turn is animating, so no half-turned
        // transform is written; otherwise nothing happens.
        if (!cubeInRotation)
        {
            dataEditor.setData(table, cubes);
            dataEditor.SaveData();
            dataEditor.SaveDataJSON();
            SceneManager.LoadScene("Main_menu");
        }
    }
    // Restart level

    public void Reset()
    {
        // Deletes the saved state through DataEditor first, then reloads the Game scene, whose
        // Start restores data only when CheckFile reports a file.
        dataEditor.Delete();
        SceneManager.LoadScene("Game");
    }
    // Отмена действий
    public void UndoRotation()
    {
        // Moves the newest reverse turn from the undo stack to the end of the queue; since this
        // skips addRotation, no new undo entry is created, so repeated presses walk back through
        // history, and an empty stack does nothing.
        if (rotationsUndoList.Count > 0)
        {
            print("Get reverse rotation from list");
            print(rotationsUndoList);
            print(rotationsUndoList.Count - 1);
            rotationsList.Add(rotationsUndoList[rotationsUndoList.Count - 1]);
            rotationsUndoList.RemoveAt(rotationsUndoList.Count - 1);
        }
    }

    //Mix cubes from start level
    public void GenerateRandomRotations()
    {
        // Ignored mid-turn; otherwise sets nextRotation so the next Update queues the first random
        // turn.
        if (!cubeInRotation)
        {
            mixCubes = true;
            nextRotation = true;
            counterMix = 1;
        }

    }
    
    // Случайный поворот
    
    public void RandomRotation()
    {
        string rotCaseSetRND;
        // Random.Range with int arguments excludes the upper bound, so the case is 1 to 3, the
        // default branch is never taken, and CubeX is never picked.
        switch (Random.Range(1, 4))
        {
            case 1: rotCaseSetRND = "Column"; break;
            case 2: rotCaseSetRND = "Row"; break;
            case 3: rotCaseSetRND = "Layer"; break;
            default: rotCaseSetRND = "Layer"; break;
        }
        // Picks slice 1 to 3 and a 50/50 direction, then calls addRotation directly, skipping the
        // in-rotation and lock checks in rotate.
        int numberRND = Random.Range(1, 4);
        bool rotDirectionSetRND = 1 == Random.Range(0, 2);
        addRotation(rotCaseSetRND, numberRND, rotDirectionSetRND);
    }
}
