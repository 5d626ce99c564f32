/*
 * Declares the two loop modes, loop and pingPong.
 */
using UnityEngine;

public enum LoopType      { loop, pingPong, }
