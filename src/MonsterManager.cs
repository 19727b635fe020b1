/*
 * Adds nothing to CharactersManager and uses its movement, blood and dialog helpers unchanged.
 */
#region using

using UnityEngine;

#endregion

public class MonsterManager : CharactersManager
{
    
}
