// Stand-in for Spine's Unity runtime: an animation state that remembers the animation set on each
// track, and the SkeletonGraphic component that holds it. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class AnimationState
    {
        internal readonly Dictionary<int, (string animation, bool loop)> tracks = new Dictionary<int, (string, bool)>();
        public void SetAnimation(int trackIndex, string animationName, bool loop) => tracks[trackIndex] = (animationName, loop);
    }

    public class Skeleton { }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : MonoBehaviour
    {
        [NonSerialized] AnimationState state = new AnimationState();
        [NonSerialized] Skeleton skeleton = new Skeleton();
        public AnimationState AnimationState => state;
        public Skeleton Skeleton => skeleton;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimationAttribute : Attribute { }
}
