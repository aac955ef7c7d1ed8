// Stand-in for DragonBones' Unity armature component: records which animation plays; nothing is drawn.
using UnityEngine;

namespace DragonBones
{
    public class UnityArmatureComponent : MonoBehaviour
    {
        Animation _animation;

        public Animation animation { get { return _animation ?? (_animation = new Animation()); } }
    }

    public class Animation
    {
        public string lastAnimationName;
        public int playTimes;

        public void Play(string animationName = null, int playTimes = -1)
        {
            lastAnimationName = animationName;
            this.playTimes = playTimes;
        }
    }
}
