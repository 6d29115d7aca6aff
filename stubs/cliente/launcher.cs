// Stand-in for the game client's launcher.exe: it only records that it was started, and in which folder,
// in launcher.log in its working directory.
using System;
using System.IO;

class Launcher
{
    static void Main()
    {
        File.AppendAllText("launcher.log", "started in " + Environment.CurrentDirectory + Environment.NewLine);
    }
}
