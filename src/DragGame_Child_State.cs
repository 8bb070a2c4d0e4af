/*
 * One state enum for a draggable item: idle, dragging, dropped correctly or wrongly.
 */
using UnityEngine;

#pragma warning disable 0414 // Variable assigned but not used
public enum DragGame_Child_State { defaultState, dropCorrect, drag, dropWrong }
#pragma warning restore 0414 // Variable assigned but not used
