/*
 * A 3×3 matrix of cube numbers, indices 1 to 3: a first, drawn left to right, b second, drawn top to
 * bottom. Main copies a layer of its table in, turns the matrix a quarter and copies it back.
 */
using UnityEngine;

public class RotationMatrix
{
    int[,] matrix = new int[4, 4];

    public void setMatrixVal(int a, int b, int value)
    {
        matrix[a, b] = value;
    }

    public int getMatrixVal(int a, int b)
    {
        return matrix[a, b];
    }

    // Clockwise as printMatrix draws it: the value at (a, b) moves to (4 - b, a).
    public void rotateCW()
    {
        int[,] turned = new int[4, 4];
        for (int a = 1; a <= 3; a++)
        {
            for (int b = 1; b <= 3; b++)
            {
                turned[4 - b, a] = matrix[a, b];
            }
        }
        matrix = turned;
    }

    // Counterclockwise: the value at (a, b) moves to (b, 4 - a).
    public void rotateCCW()
    {
        int[,] turned = new int[4, 4];
        for (int a = 1; a <= 3; a++)
        {
            for (int b = 1; b <= 3; b++)
            {
                turned[b, 4 - a] = matrix[a, b];
            }
        }
        matrix = turned;
    }

    public void printMatrix()
    {
        for (int b = 1; b <= 3; b++)
        {
            Debug.Log(matrix[1, b] + " " + matrix[2, b] + " " + matrix[3, b]);
        }
    }
}
