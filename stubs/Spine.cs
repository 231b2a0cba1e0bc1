// Stand-in for the Spine runtime's Unity components: the skeleton keeps its skin, animation, loop
// and time scale; nothing is drawn.
namespace Spine.Unity
{
    public class SkeletonRenderer : UnityEngine.MonoBehaviour
    {
        public string initialSkinName;

        internal string skin;

        /// <summary>
        /// Rebuilds the skeleton with the initial skin.
        /// </summary>
        public virtual void Initialize(bool overwrite)
        {
            if (overwrite || skin == null)
            {
                skin = initialSkinName;
            }
        }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        private string animationName;

        public bool loop;
        public float timeScale = 1f;

        /// <summary>
        /// The animation on track 0; setting it starts that animation.
        /// </summary>
        public string AnimationName
        {
            get { return animationName; }
            set { animationName = value; }
        }
    }
}
