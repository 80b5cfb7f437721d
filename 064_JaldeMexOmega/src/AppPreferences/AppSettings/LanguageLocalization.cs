/*
 * Languages numbered by position from French as zero, so reordering them changes every value after
 * the move.
 */
using System.Collections.Generic;

namespace JaldeMex.Omega.AppPreferences.AppSettings
{
  /// <summary>
  /// List of the supported languages.
  /// </summary>
  public enum LanguageLocalization
  {
    French,
    English,
    Italian,
    German,
    Russian,
    Danish,
    Finnish,
    Norwegian,
    Portuguese,
    Spanish,
    Swedish,
    Dutch,
    Polish
  }
}
