// Stand-in for the Amplitude analytics SDK: it sends nothing; with logging on, it says that it started.
using System;

public class Amplitude
{
    public static readonly Amplitude Instance = new Amplitude();
    public bool logging;

    public void init(string apiKey)
    {
        if( logging )
            Console.WriteLine("Analytics started");
    }
}
