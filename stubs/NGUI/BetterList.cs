// Stand-in for NGUI's BetterList<T>, a growable list; the game only names the type.
using System.Collections.Generic;

public class BetterList<T> : List<T>
{
}
