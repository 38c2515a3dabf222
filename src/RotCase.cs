// The kinds of turn: a column (about x), a row (about y), a layer (about z), or the whole cube about x.
public enum RotCase
{
    Column,
    Row,
    Layer,
    CubeX
}
