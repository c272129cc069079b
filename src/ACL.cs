using System.Collections.Generic;

// The game's own list and record: a cell, a sprite or a marker with its text, state and values,
// and the list of the records under it.
public class ACL
{
    public string t;
    public string text;
    public object k;
    public object l;
    public object n;

    public List<ACL> LstC = new List<ACL>();

    // Setting C appends the record to LstC.
    public ACL C
    {
        set { LstC.Add(value); }
    }
}
