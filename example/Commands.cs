// The command language of the start: one command a line; words are separated by spaces and '#'
// starts a comment. A mistyped command or value is reported, and the run goes on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public partial class Commands {
  /// <summary>
  /// Each frame that RunFrames runs advances the engine by this fixed step of 1/30 s.
  /// ViewInterpolationFrames divides the view's travel time by it.
  /// </summary>
  private const float mc_fFrameTime = 1f / 30f;

  private readonly Scene m_oScene;
  private readonly TextWriter m_oOutput;
  /// <summary>
  /// The table is keyed by a command's first word and matches exactly, so "Brace" is unknown.
  /// Registering a key a second time replaces the earlier command.
  /// </summary>
  private readonly Dictionary<string, Action<string[]>> m_oCommands = new Dictionary<string, Action<string[]>>();

  public Commands(Scene a_oScene, TextWriter a_oOutput) {
    m_oScene = a_oScene;
    m_oOutput = a_oOutput;
    m_oCommands["frames"] = a_sArgs => RunFrames(Int(a_sArgs, 1));
    RegisterBuildingCommands();
    RegisterAccessoryCommands();
    RegisterHandleCommands();
    RegisterArcPillarCommands();
    RegisterScreensCommands();
    RegisterFramesCommands();
    RegisterAccessoryRenderingCommands();
    RegisterDeleteDuplicateCommands();
    RegisterSurfaceModeCommands();
    RegisterRoofCommands();
  }

  public void Run(string a_sLine) {
    // Everything from the first '#' is dropped, so "brace 2 # note" runs as "brace 2".
    int iComment = a_sLine.IndexOf('#');
    if (iComment >= 0) {
      a_sLine = a_sLine.Substring(0, iComment);
    }
    string[] sWords = a_sLine.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
    // Blank lines and lines holding only a comment do nothing and run no frames.
    if (sWords.Length == 0) {
      return;
    }
    Action<string[]> rCommand;
    if (!m_oCommands.TryGetValue(sWords[0], out rCommand)) {
      m_oOutput.WriteLine("error: unknown command '" + sWords[0] + "'");
      return;
    }
    // Only CommandException is reported here, and the run goes on; other exceptions leave Run. Two
    // extra frames follow a command only when it succeeds.
    try {
      rCommand(sWords);
      RunFrames(2);
    } catch (CommandException oException) {
      m_oOutput.WriteLine("error: " + sWords[0] + ": " + oException.Message);
    }
  }

  public void RunFrames(int a_iCount) {
    for (int i = 0; i < a_iCount; ++i) {
      EngineHost.RunFrame(mc_fFrameTime);
    }
  }

  private static string Word(string[] a_sArgs, int a_iIndex) {
    if (a_iIndex >= a_sArgs.Length) {
      throw new CommandException("missing value " + a_iIndex);
    }
    return a_sArgs[a_iIndex];
  }

  private static float Float(string[] a_sArgs, int a_iIndex) {
    float fValue;
    // The invariant culture reads '.' as the decimal point whatever the machine's locale is.
    // NumberStyles.Float also accepts a sign and an exponent, as in "1e2".
    if (!float.TryParse(Word(a_sArgs, a_iIndex), NumberStyles.Float, CultureInfo.InvariantCulture, out fValue)) {
      throw new CommandException("'" + a_sArgs[a_iIndex] + "' is not a number");
    }
    return fValue;
  }

  private static int Int(string[] a_sArgs, int a_iIndex) {
    int iValue;
    if (!int.TryParse(Word(a_sArgs, a_iIndex), NumberStyles.Integer, CultureInfo.InvariantCulture, out iValue)) {
      throw new CommandException("'" + a_sArgs[a_iIndex] + "' is not a whole number");
    }
    return iValue;
  }

  private static T Enum<T>(string[] a_sArgs, int a_iIndex) where T : struct {
    T eValue;
    // TryParse also accepts a number such as "7" and ignores case. IsDefined refuses numbers that
    // name no member of the enum.
    if (!System.Enum.TryParse(Word(a_sArgs, a_iIndex), true, out eValue) || !System.Enum.IsDefined(typeof(T), eValue)) {
      throw new CommandException("'" + a_sArgs[a_iIndex] + "' is not one of " + string.Join(", ", System.Enum.GetNames(typeof(T))));
    }
    return eValue;
  }

  /// <summary>
  /// Prints at most three decimals and drops trailing zeros: 2.5 prints as "2.5", 1.23456 as
  /// "1.235" and 3 as "3".
  /// </summary>
  private static string F(float a_fValue) {
    return a_fValue.ToString("0.###", CultureInfo.InvariantCulture);
  }
}

/// <summary>
/// Marks a mistyped command or value. Run prints its message after "error:" and goes on to the next
/// line.
/// </summary>
public class CommandException : Exception {
  public CommandException(string a_sMessage) : base(a_sMessage) {
  }
}
