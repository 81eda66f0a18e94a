// Stand-in for Unity's animation module: the Animator records the state it was told to play and the IK
// goals it was given; no clips are evaluated and state machine behaviours get no messages. Scripts beside
// an enabled Animator get OnAnimatorIK each frame, as in Unity's IK pass.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AvatarIKGoal
    {
        LeftFoot,
        RightFoot,
        LeftHand,
        RightHand
    }

    public enum AvatarIKHint
    {
        LeftKnee,
        RightKnee,
        LeftElbow,
        RightElbow
    }

    public struct AnimatorStateInfo
    {
        internal string name;

        public bool IsName(string name) { return this.name == name; }
    }

    public class AnimationClip : Object
    {
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<AvatarIKGoal, float> positionWeights = new Dictionary<AvatarIKGoal, float>();
        readonly Dictionary<AvatarIKGoal, float> rotationWeights = new Dictionary<AvatarIKGoal, float>();
        readonly Dictionary<AvatarIKGoal, Vector3> positions = new Dictionary<AvatarIKGoal, Vector3>();
        readonly Dictionary<AvatarIKGoal, Quaternion> rotations = new Dictionary<AvatarIKGoal, Quaternion>();
        readonly Dictionary<AvatarIKHint, float> hintWeights = new Dictionary<AvatarIKHint, float>();
        readonly Dictionary<AvatarIKHint, Vector3> hintPositions = new Dictionary<AvatarIKHint, Vector3>();

        public float speed { get; set; } = 1f;

        // The state last played or faded to, and the normalized time it started from.
        internal string stateName;
        internal float stateTime;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            this.stateName = stateName;
            stateTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            Play(stateName);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { name = stateName }; }

        public float GetIKPositionWeight(AvatarIKGoal goal) { float value; return positionWeights.TryGetValue(goal, out value) ? value : 0f; }
        public Vector3 GetIKPosition(AvatarIKGoal goal) { Vector3 value; return positions.TryGetValue(goal, out value) ? value : Vector3.zero; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { positionWeights[goal] = value; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { rotationWeights[goal] = value; }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { positions[goal] = goalPosition; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { rotations[goal] = goalRotation; }
        public void SetIKHintPositionWeight(AvatarIKHint hint, float value) { hintWeights[hint] = value; }
        public void SetIKHintPosition(AvatarIKHint hint, Vector3 hintPosition) { hintPositions[hint] = hintPosition; }
    }
}
