/*
 * Plays looping result poses on a Spine SkeletonGraphic. Awake caches its animation state and
 * skeleton, and each public call replaces the animation on track 0 with the lose pose or the pose
 * for a star count.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

namespace lanbevo.Animation {
    public class PigAnimationController : MonoBehaviour {
        [SpineAnimation] public string oneStarAnimation;
        [SpineAnimation] public string twoStarAnimation;
        [SpineAnimation] public string threeStarAnimation;
        [SpineAnimation] public string loseAnimation;
        [SpineAnimation] public string think, thinkLoop;

        SkeletonGraphic skeletonAnimation;
        public Spine.AnimationState spineAnimationState;
        public Spine.Skeleton skeleton;

        /// <summary>
        /// This must run before SetLosePose or SetWinPose, which both use the cached animation
        /// state.
        /// </summary>
        private void Awake() {
            skeletonAnimation = GetComponent<SkeletonGraphic>();
            spineAnimationState = skeletonAnimation.AnimationState;
            skeleton = skeletonAnimation.Skeleton;
        }

        private void Update() {
        }

        public void SetLosePose() {
            spineAnimationState.SetAnimation(0, loseAnimation, true);
        }
        /// <summary>
        /// Star counts other than 1, 2 or 3 leave the current animation playing.
        /// </summary>
        public void SetWinPose(int stars) {
            if (stars == 1)
                spineAnimationState.SetAnimation(0, oneStarAnimation, true);

            if (stars == 2)
                spineAnimationState.SetAnimation(0, twoStarAnimation, true);

            if (stars == 3)
                spineAnimationState.SetAnimation(0, threeStarAnimation, true);
        }

        void OnEndAnimation() {

        }
    }
}
