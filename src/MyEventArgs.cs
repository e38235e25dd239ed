// Event arguments carrying an id and a string.
using System;

public class MyEventArgs : EventArgs
{
    public int Id { get; private set; }
    public string Info { get; private set; }

    public MyEventArgs(int id, string info)
    {
        Id = id;
        Info = info;
    }
}
