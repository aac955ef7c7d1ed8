using System.Collections.Generic;

/// <summary>
/// One crossword level on a 9-wide grid (index = row * 9 + col). cells[i] holds the grid indexes of
/// idioms[i]'s characters in order; blanks are the indexes the player fills.
/// </summary>
public class DataLevel
{
    public List<string> idioms {
        get;
        set;
    }
    public List<List<int>> cells {
        get;
        set;
    }
    public List<int> blanks {
        get;
        set;
    }

    public List<string> GetIdiomStrList() {
        return idioms;
    }
}
