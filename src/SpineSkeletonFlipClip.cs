/*
 * Timeline clip asset whose playables are built from its template's flip flags.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[Serializable]
[TrackClipType(typeof(SpineSkeletonFlipBehaviour))]
public class SpineSkeletonFlipClip : PlayableAsset, ITimelineClipAsset
{
    // Flipping is Not blendable, so we only have a clipCaps of None here
    public ClipCaps clipCaps { get { return ClipCaps.None; } }
    /// <summary>
    /// Flip values edited on the clip; every playable this clip creates is built from this
    /// instance.
    /// </summary>
    public SpineSkeletonFlipBehaviour template = new SpineSkeletonFlipBehaviour();

    public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
    {
        #pragma warning disable CS0618 // Mark members as obsolete
        // Zero input ports, so the playable takes no inputs from other playables.
        return ScriptPlayable<SpineSkeletonFlipBehaviour>.Create(graph, template, 0);
        #pragma warning restore CS0618 // Mark members as obsolete
    }
}
