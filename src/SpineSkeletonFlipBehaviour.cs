/*
 * Flip flags that a flip clip carries for its timeline span.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;

[Serializable]
public class SpineSkeletonFlipBehaviour : PlayableBehaviour
{
    public bool flipX;
    public bool flipY;
}
