/*
 * Holds gp, a static string-to-int dictionary that stays null until assigned.
 */
using System.Collections.Generic;

class f
{
     internal static Dictionary<string, int> gp;
}
