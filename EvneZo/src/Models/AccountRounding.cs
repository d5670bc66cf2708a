/*
 * Rounds a decimal, to two places by default, with halves going away from zero: 2.345 gives 2.35.
 */
using System;

namespace EvneZo.Models;

public static class AccountRounding {
  public static decimal Round(decimal d, int decimalPlaces = 2) {
    return decimal.Round(d, decimalPlaces, MidpointRounding.AwayFromZero);
  }
}
