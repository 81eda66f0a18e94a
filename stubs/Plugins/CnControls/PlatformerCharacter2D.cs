// Stand-in for the standard-assets 2D platformer character: walks and jumps by moving its transform (no physics simulation).
using UnityEngine;

namespace UnityStandardAssets.Copy._2D
{
    /// <summary>
    /// Move walks at move * m_MaxSpeed along x; a jump from the ground rises at m_JumpSpeed, falls
    /// back under m_Gravity and lands at the height it left from.
    /// </summary>
    public class PlatformerCharacter2D : MonoBehaviour
    {
        [SerializeField] private float m_MaxSpeed = 10f;
        [SerializeField] private float m_JumpSpeed = 10f;
        [SerializeField] private float m_Gravity = 20f;

        private bool m_Grounded = true;
        private float m_GroundY;
        private float m_VerticalSpeed;

        public void Move(float move, bool jump)
        {
            float step = Time.fixedDeltaTime;
            Vector3 position = transform.position;
            if (m_Grounded && jump)
            {
                m_Grounded = false;
                m_GroundY = position.y;
                m_VerticalSpeed = m_JumpSpeed;
            }
            if (!m_Grounded)
            {
                m_VerticalSpeed -= m_Gravity * step;
                position.y += m_VerticalSpeed * step;
                if (position.y <= m_GroundY)
                {
                    position.y = m_GroundY;
                    m_Grounded = true;
                }
            }
            position.x += Mathf.Clamp(move, -1f, 1f) * m_MaxSpeed * step;
            transform.position = position;
        }
    }
}
