using UnityEngine;
using System;
using UnityEngine.UI;


/*-----------------------------------------------------------------------------
 * PlayerStates
 * 
 * Enum containing all player states
-----------------------------------------------------------------------------*/
public enum PlayerStates {
    /// <summary>
    /// Members number from zero in declaration order, so reordering shifts any stored integer
    /// values.
    /// </summary>
    Idle,
    Alive,
    Dead,
    Succeeded,
    None,
}

/*-----------------------------------------------------------------------------
 * scorecardstates
 * 
 * Enum containing all score card states
-----------------------------------------------------------------------------*/
public enum scorecardstates {
    show_stars,
    show_currency,
    show_buttons,
    None,
}
