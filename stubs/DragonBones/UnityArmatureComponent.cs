// Stand-in for DragonBones' Unity armature component: logs which animation plays and when a played armature hides; nothing is drawn.
using UnityEngine;

namespace DragonBones
{
    public class UnityArmatureComponent : MonoBehaviour
    {
        Animation _animation;

        public Animation animation { get { return _animation ?? (_animation = new Animation(name)); } }

        void OnDisable()
        {
            if (_animation != null && _animation.lastAnimationName != null) Debug.Log("Armature " + name + " hidden");
        }
    }

    public class Animation
    {
        readonly string armature;
        internal string lastAnimationName;

        internal Animation(string armature)
        {
            this.armature = armature;
        }

        public void Play(string animationName = null, int playTimes = -1)
        {
            lastAnimationName = animationName;
            Debug.Log("Armature " + armature + " plays " + animationName + " x" + playTimes);
        }
    }
}
