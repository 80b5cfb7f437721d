/*
 * Exposes one shared teacher-mode flag that notifies bindings on every set, and detects the key
 * sequence T, E, S, T typed one key per IsCompletedBy call.
 */
using JaldeMex.Omega.Common.Toolkit;
using System.Collections.Generic;
using System.Windows.Input;

namespace JaldeMex.Omega.AppPreferences.AppSettings
{
  /// <summary>
  /// Singleton object to allow the Teacher Mode
  /// </summary>
  public class TeacherMode : NotifyPropertyChangedBase
  {
    private static readonly TeacherMode instance = new TeacherMode();
    private readonly List<Key> Konami = new List<Key> { Key.T, Key.E, Key.S, Key.T };

    public static TeacherMode Instance { get { return instance; } }

    private int myIndex { get; set; } = -1;

    private bool isTeacher;
    public bool IsTeacher
    {
      get => isTeacher;
      set
      {
        isTeacher = value;
        OnPropertyChanged(nameof(IsTeacher));
      }
    }

    /// <summary>
    /// Check if the given key is the next key to complete the Konami code
    /// </summary>
    /// <param name="myKey"></param>
    /// <returns></returns>
    public bool IsCompletedBy(Key myKey)
    {
      // myIndex is the last matched position, -1 for none, and is reset on completion so the
      // lookup never runs past the end; a wrong key restarts at 0 if it is T, so T, T, E, S, T
      // still completes on the final T.
      if (Konami[myIndex + 1] == myKey)
        myIndex++;
      else if (myIndex != 1 || myKey != Key.Up)
      {
        if (Konami[0] == myKey)
          myIndex = 0;
        else
          myIndex = -1;
      }

      if (myIndex == Konami.Count - 1)
      {
        myIndex = -1;
        return true;
      }
      else
        return false;
    }

  }
}
