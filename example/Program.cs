// The start: the host's part that Unity plays for the scripts. It builds the scene, reads
// commands one a line from the file named on the command line or from standard input, runs
// frames between them, and prints what each job gives back.
using System;
using System.IO;

public static class Program {
  public static int Main(string[] a_sArguments) {
    TextReader oReader = a_sArguments.Length > 0 ? new StreamReader(a_sArguments[0]) : Console.In;
    Commands oCommands = new Commands(SceneBuilder.Build(), Console.Out);
    string sLine;
    while ((sLine = oReader.ReadLine()) != null) {
      oCommands.Run(sLine);
    }
    return 0;
  }
}
